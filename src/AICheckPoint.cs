/*
 * Records this object's starting position and resets its lap counter to -1 at start.
 */
using UnityEngine;

public class AICheckPoint : MonoBehaviour
{
	public Transform checkPoint;
	
	[HideInInspector]
	public Vector3 startPos;
	
	[HideInInspector]
	public int currentLap = -1;
	
    void Start ()
    {
		currentLap = -1;
		startPos = transform.position;
    }

    void Update ()
    {
		
	}
}
