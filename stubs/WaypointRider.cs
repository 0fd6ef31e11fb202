// Plain stand-in: the waypoint following that the two bike stand-ins share, in place of the
// motorcycle physics asset, which is not rebuilt.
using UnityEngine;

public class WaypointRider : MonoBehaviour
{
	public Transform[] waypoints;
	public int currentWaypoint;
	// The waypoints passed in this race.
	public int rankCount;

	protected void Ride(float distance)
	{
		while (distance > 0) {
			Vector3 way = waypoints[currentWaypoint].position - transform.position;
			if (way.magnitude > distance) {
				transform.position += way * (distance / way.magnitude);
				return;
			}
			transform.position = waypoints[currentWaypoint].position;
			distance -= way.magnitude;
			currentWaypoint = (currentWaypoint + 1) % waypoints.Length;
			rankCount++;
		}
	}
}
