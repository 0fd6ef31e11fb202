/*
 * Runs on a race checkpoint trigger and tracks laps, finish order and end-of-race rewards. Start
 * picks the player's bike from the saved selection and resets the lap display. OnTriggerEnter
 * counts a lap for the player or one of six tagged AI racers, but only when this trigger is the
 * checkpoint that racer currently expects. It also writes each finisher's name into the next
 * results slot and pays currency for first or second place. Update reads the static CarCheckPoint
 * lap counters and StartCountDown.start to show the scorecard once the player's laps reach the
 * total.
 */
using EasyRoads3D;

using UnityEngine;
using UnityEngine.UI;

public class CheckPoint : MonoBehaviour 
{

	/// <summary>
	/// Candidate bikes; the entry at the saved selection minus one becomes playerTransform.
	/// </summary>
	public Transform[] playerBike;
	public GameObject scoreCard   ;
	public Text[] name;
	public Transform playerTransform;
	public Text Lap,TotalLap1;
	public Transform[] Enemy;
	/// <summary>
	/// Next free results slot, shared by the player and every AI racer, so slots fill in the order
	/// racers finish at this trigger.
	/// </summary>
	int i;
	public int selectBike;
	public EasyButton pause;
	string[] scorename = new string[5];

	 
	void Start(){
		// GetInt returns 0 when the key is missing, so no index matches and playerTransform keeps
		// whatever the inspector assigned.
		selectBike = PlayerPrefs.GetInt("SelectBike");
		for(int j=0;j<playerBike.Length;j++)
		{
			if(j==(selectBike-1))
			{
				playerTransform = playerBike[j];
			}
		}
		scoreCard.SetActive(false);
		// The display starts at "0" with a one-lap total until the player's first crossing writes
		// the real total.
		Lap.text = "0";
		TotalLap1.text = "/1" + "\n" + "Lap";
		pause.enable = true;
	}
	 
	void Update()
	{
		// Checked every frame, so once the player's lap count equals the total the scorecard stays
		// shown and pause stays disabled.
		if(StartCountDown.start && CarCheckPoint.currentLap == CarCheckPoint.totalLap)
		{
			scoreCard.SetActive(true);
			pause.enable = false;
		}

	}
	void OnTriggerEnter(Collider collider)  
	{	
		// Only the checkpoint that the player's CarCheckPoint currently expects counts, so passing
		// other checkpoints changes nothing.
		if( collider.gameObject.tag == "Player" && transform == playerTransform.GetComponent<CarCheckPoint>().checkPoint.transform )
		{	
			// A crossing while the controller's currentWaypoint is above 3 does not add a lap.
			if(playerTransform.GetComponent<RMCRealisticMotorcycleController>().currentWaypoint <=3)
			{
				CarCheckPoint.currentLap++;
			}
			// Shows the lap in progress, one more than completed; with 1 of 3 laps done it shows
			// "2", and it stops updating on the final crossing.
			if( CarCheckPoint.totalLap != CarCheckPoint.currentLap)
			{
			Lap.text = (CarCheckPoint.currentLap+1).ToString();
			}
			TotalLap1.text = "/" + CarCheckPoint.totalLap.ToString() + "\n" + "Lap";

		}

		// Each AI tag maps to a fixed Enemy slot (AI1 to Enemy[0] through AI6 to Enemy[5]), and AI
		// laps are kept per racer rather than in a static counter.
		if( collider.gameObject.tag == "AI1" && transform == Enemy[0].GetComponent<AICheckPoint>().checkPoint.transform)
		{	
			Enemy[0].GetComponent<AICheckPoint>().currentLap++;
		}

		if( collider.gameObject.tag == "AI2" && transform == Enemy[1].GetComponent<AICheckPoint>().checkPoint.transform)
		{	
			Enemy[1].GetComponent<AICheckPoint>().currentLap++;
		}

		if( collider.gameObject.tag == "AI3" && transform == Enemy[2].GetComponent<AICheckPoint>().checkPoint.transform)
		{	
			Enemy[2].GetComponent<AICheckPoint>().currentLap++;
		}

		if( collider.gameObject.tag == "AI4" && transform == Enemy[3].GetComponent<AICheckPoint>().checkPoint.transform)
		{	
			Enemy[3].GetComponent<AICheckPoint>().currentLap++;
		}

		if( collider.gameObject.tag == "AI5" && transform == Enemy[4].GetComponent<AICheckPoint>().checkPoint.transform)
		{	
			Enemy[4].GetComponent<AICheckPoint>().currentLap++;
		}

		if( collider.gameObject.tag == "AI6" && transform == Enemy[5].GetComponent<AICheckPoint>().checkPoint.transform)
		{	
			Enemy[5].GetComponent<AICheckPoint>().currentLap++;
		}

		// Score:
		if(CarCheckPoint.totalLap == CarCheckPoint.currentLap && collider.gameObject.tag == "Player" && transform == playerTransform.GetComponent<CarCheckPoint>().checkPoint.transform)
		{
			name[i].text = collider.gameObject.name;
			// After this increment, i is the player's finishing position, which picks the reward
			// below.
			i++;
			if(i==1)
			{
				// First-place reward depends on the loaded scene index; for example, scene 2 adds
				// 10000. Scenes outside 2 to 11 add nothing.
				if(Application.loadedLevel == 2) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 10000);
				}else if(Application.loadedLevel == 3) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 12000);
				}else if(Application.loadedLevel == 4) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 20000);
				}else if(Application.loadedLevel == 5) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 15000);
				}else if(Application.loadedLevel == 6) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 18000);
				}else if(Application.loadedLevel == 7) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 25000);
				}else if(Application.loadedLevel == 8) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 30000);
				}else if(Application.loadedLevel == 9) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 35000);
				}else if(Application.loadedLevel == 10) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 38000);
				}else if(Application.loadedLevel == 11) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 40000);
				}

				// Raises the unlock only when it is not already past this scene, so replaying an
				// earlier level never lowers progress.
				if (PlayerPrefs.GetInt ("LevelUnlock") <= Application.loadedLevel) {
					PlayerPrefs.SetInt ("LevelUnlock", Application.loadedLevel + 1);
				}
			}else if(i==2)
			{
				// Second place pays exactly half the first-place amount for the same scene, for
				// example 10000 instead of 20000 in scene 4. It unlocks the next scene the same
				// way, and later positions get nothing.
				if(Application.loadedLevel == 2) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 5000);
				}else if(Application.loadedLevel == 3) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 6000);
				}else if(Application.loadedLevel == 4) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 10000);
				}else if(Application.loadedLevel == 5) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 7500);
				}else if(Application.loadedLevel == 6) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 9000);
				}else if(Application.loadedLevel == 7) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 12500);
				}else if(Application.loadedLevel == 8) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 15000);
				}else if(Application.loadedLevel == 9) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 17500);
				}else if(Application.loadedLevel == 10) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 19000);
				}else if(Application.loadedLevel == 11) {
					PlayerPrefs.SetInt ("Rupees", PlayerPrefs.GetInt ("Rupees") + 20000);
				}

				if (PlayerPrefs.GetInt ("LevelUnlock") <= Application.loadedLevel) {
					PlayerPrefs.SetInt ("LevelUnlock", Application.loadedLevel + 1);
				}
			}
		}
		// AI finishes take results slots the same way but earn no reward, so each AI that finishes
		// first pushes the player's position, and reward, down.
		if(Enemy[0].GetComponent<AICheckPoint>().currentLap == CarCheckPoint.totalLap && collider.gameObject.tag == "AI1" && transform == Enemy[0].GetComponent<AICheckPoint>().checkPoint.transform)
		{
			name[i].text = collider.gameObject.name;
			i++;

		}
		if(Enemy[1].GetComponent<AICheckPoint>().currentLap == CarCheckPoint.totalLap && collider.gameObject.tag == "AI2" && transform == Enemy[1].GetComponent<AICheckPoint>().checkPoint.transform)
		{
			name[i].text = collider.gameObject.name;
			i++;
		
		}
		if(Enemy[2].GetComponent<AICheckPoint>().currentLap == CarCheckPoint.totalLap && collider.gameObject.tag == "AI3" && transform == Enemy[2].GetComponent<AICheckPoint>().checkPoint.transform)
		{
			name[i].text = collider.gameObject.name;
			i++;
		
		}
		if(Enemy[3].GetComponent<AICheckPoint>().currentLap == CarCheckPoint.totalLap && collider.gameObject.tag == "AI4" && transform == Enemy[3].GetComponent<AICheckPoint>().checkPoint.transform)
		{
			name[i].text = collider.gameObject.name;
			i++;
		
		}
		if(Enemy[4].GetComponent<AICheckPoint>().currentLap == CarCheckPoint.totalLap && collider.gameObject.tag == "AI5" && transform == Enemy[4].GetComponent<AICheckPoint>().checkPoint.transform)
		{
			name[i].text = collider.gameObject.name;
			i++;

		}
		if(Enemy[5].GetComponent<AICheckPoint>().currentLap == CarCheckPoint.totalLap && collider.gameObject.tag == "AI6" && transform == Enemy[5].GetComponent<AICheckPoint>().checkPoint.transform)
		{
			name[i].text = collider.gameObject.name;
			i++;

		}
	}   
	
}
