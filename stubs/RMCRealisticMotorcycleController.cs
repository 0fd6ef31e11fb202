// Plain stand-in for the motorcycle physics of the player's bike: from the start of the race its speed
// follows the pedal (Accelaration.v) along the track's waypoints, and it lays skid marks while it slows down.
using System;
using UnityEngine;

public class RMCRealisticMotorcycleController : WaypointRider
{
	public float topSpeed;
	public RMCSkidmarks skidmarks;
	public float speed;
	int lastSkid = -1;

	void Update()
	{
		if (!StartCountDown.start)
			return;
		float before = speed;
		speed = Math.Clamp(speed + (Accelaration.v == 1 ? 1 : -1) * topSpeed / 4 * Time.deltaTime, 0, topSpeed);
		Ride(speed * Time.deltaTime);
		lastSkid = speed < before ? skidmarks.AddSkidMark(transform.position, Vector3.up, speed / topSpeed, lastSkid) : -1;
	}
}
