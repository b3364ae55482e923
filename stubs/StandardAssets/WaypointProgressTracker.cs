// Stand-in for Unity's sample assets (WaypointProgressTracker): not the real package.
using UnityEngine;

public class WaypointProgressTracker : MonoBehaviour
{
	public Transform[] waypoints;
	public Transform target;
	public float reachDistance = 1;
	int index;

	void Update()
	{
		if (waypoints == null || waypoints.Length == 0)
		{
			return;
		}
		target = waypoints[index];
		if (Vector3.Distance(transform.position, target.position) <= reachDistance)
		{
			index = (index + 1) % waypoints.Length;
			target = waypoints[index];
		}
	}
}
