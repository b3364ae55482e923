/*
 * Caches the object's NavMeshAgent at Start alongside an assigned waypoint tracker and stop
 * distance.
 */
using UnityEngine;

public class EnemyAIPatrol : MonoBehaviour 
{
	public WaypointProgressTracker tracker;
	public float stopDistance;
	NavMeshAgent agent;
	
	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
	}
	
	void Update ()
	{
		
	}
}
