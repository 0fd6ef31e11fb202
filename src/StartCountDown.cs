/*
 * Counts down 3, 2, 1 on a GUIText, then shows GO, raises the static start flag, and sets the
 * player's and each AI car's lap counters to -1.
 */
using UnityEngine;
using System.Collections;

public class StartCountDown : MonoBehaviour {
	
	public GUIText countDown;
	/// <summary>
	/// Start resets it to false, because a static keeps its value across scene loads.
	/// </summary>
	public static bool start = false;
	public Transform[] AI;
	
	// Use this for initialization
	void Start () {
		start = false;
		countDown.enabled = true;
		StartCoroutine (GameStart ());
		// Laps are held at totalLap during the countdown and set to -1 at GO.
		CarCheckPoint.currentLap = CarCheckPoint.totalLap;
		for (int i=0; i<AI.Length; i++)
		{
			AI[i].GetComponent<AICheckPoint>().currentLap = CarCheckPoint.totalLap;
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	IEnumerator GameStart()
	{
		for (int i =3; i > 0; i--)
		{
			countDown.text = i.ToString();
			yield return new WaitForSeconds (1);
		}
		countDown.text = "GO";
		start = true;
		CarCheckPoint.currentLap = -1;
		for (int i=0; i<AI.Length; i++)
		{
			AI[i].GetComponent<AICheckPoint>().currentLap = -1;
		}
		yield return new WaitForSeconds(2);
		countDown.enabled = false;
	}
}
