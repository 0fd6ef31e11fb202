// Plain stand-in for an AI rider of the motorcycle physics asset: from the start of the race it rides
// the track's waypoints at its own speed.
using UnityEngine;

public class EnemyRMCRealisticMotorcycleController : WaypointRider
{
	public float speed;

	void Update()
	{
		if (StartCountDown.start)
			Ride(speed * Time.deltaTime);
	}
}
