/*
 * At start, resets the shared static lap state: lap to -1, total laps from the Lap1 preference,
 * and the start position from this object.
 */
using UnityEngine;

public class CarCheckPoint : MonoBehaviour
{
	public Transform checkPoint;
	
	[HideInInspector]
	public static Vector3 startPos;
	
	[HideInInspector]
	public static int currentLap = -1;
	
	[HideInInspector]
	public static int totalLap;
	
    void Start ()
    {
		currentLap = -1;
totalLap = PlayerPrefs.GetInt("Lap1");
		startPos = transform.position;
    }

    void Update ()
    {
		
	}
}
