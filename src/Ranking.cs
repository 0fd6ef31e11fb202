/*
 * Shows the player's race position out of seven riders. Start keeps only the bike picked in
 * PlayerPrefs active, and Update compares its rankCount with six AI bikes while the two lap
 * counters differ, then writes the position and its suffix to two labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ranking : MonoBehaviour
{
    public Transform[] playerBike1;
    public Transform[] AIBike;
    public RMCRealisticMotorcycleController playerBike;
    public int Rank;
    public Text rank;
    public Text TotalRank;
    public int selectBike;

    void Start()
    {
        selectBike = PlayerPrefs.GetInt("SelectBike");
        for(int i = 0; i < playerBike1.Length; i++)
        {
            // SelectBike counts from 1, so a stored 2 keeps playerBike1[1]; with no match,
            // playerBike keeps its Inspector value.
            if(i == selectBike-1)
            {
                playerBike = playerBike1[i].gameObject.GetComponent<RMCRealisticMotorcycleController>();
            }
            else
            {
                playerBike1[i].gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        if(CarCheckPoint.totalLap != CarCheckPoint.currentLap)
        {
            int ahead = 0;
            int behind = 0;
            // AIBike needs at least six entries.
            for(int i = 0; i < 6; i++)
            {
                var aiRankCount = AIBike[i].GetComponent<EnemyRMCRealisticMotorcycleController>().rankCount;
                if(playerBike.rankCount > aiRankCount)
                {
                    ahead++;
                }
                else if(playerBike.rankCount < aiRankCount)
                {
                    behind++;
                }
            }
            // Any tie keeps the previous Rank; for example, ahead 4 and behind 2 give Rank 3.
            if(ahead + behind == 6)
            {
                Rank = 7 - ahead;
            }
        }
        rank.text = Rank.ToString();
        // A Rank outside 1 to 7, such as the initial 0, leaves TotalRank unchanged.
        if(Rank == 1){TotalRank.text = "st\n/7";}
        else if(Rank == 2){TotalRank.text = "nd\n/7";}
        else if(Rank == 3){TotalRank.text = "rd\n/7";}
        else if(Rank == 4){TotalRank.text = "th\n/7";}
        else if(Rank == 5){TotalRank.text = "th\n/7";}
        else if(Rank == 6){TotalRank.text = "th\n/7";}
        else if(Rank == 7){TotalRank.text = "th\n/7";}
    }
}
