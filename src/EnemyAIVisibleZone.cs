/*
 * Gives an enemy line of sight. While the player's collider stays in this trigger, a fan of
 * raycasts checks for a clear view, and on success it sets canSeePlayer and reports the sighting
 * to the enemy's AI.
 */
using UnityEngine;
using System.Collections;

public class EnemyAIVisibleZone : MonoBehaviour 
{
	public EnemyAI AI;
	public int multiplyer;
	public float density;
	public Transform target;
	public bool canSeePlayer;
	
	public LayerMask mask;
	
	// Use this for initialization
	void Start () 
	{
		if(!AI)
		{
			AI = transform.root.GetComponent<EnemyAI>();
		}
		
		if(!AI)
		{
			Debug.LogError("Can't find AI script, disabling");
			this.enabled = false;
			return;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnTriggerStay(Collider col)
	{
		if(col.transform.tag == "Player")
		{
			if(MultiplyRaycast(multiplyer, col.transform))
			{
				AI.PlayerSpoted();
			}
		}
	}
	
	IEnumerator DelayedBlind()
	{
		yield return new WaitForSeconds(0.5f);
		
		canSeePlayer = false;
	}
	
	bool MultiplyRaycast(int count, Transform target)
	{
		for(int i=0; i<count; i++)
		{
			// Rays spread vertically around the zone's position; with integer division, 5 rays
			// give offsets -2 to 2 times density and 4 rays give -2 to 1.
			Vector3 dens = new Vector3(0.0f, (i - count/2) * density, 0.0f);
			RaycastHit hit;
			Ray ray = new Ray(transform.position + dens, target.transform.position - transform.position + dens);
			
			if(Physics.Raycast(ray, out hit, 50, mask))
			{
				if(hit.transform == target.transform)
				{
					canSeePlayer = true;
					// Each hit starts a coroutine that clears canSeePlayer 0.5 s later, while a
					// full miss clears it at once.
					StartCoroutine("DelayedBlind");
					return true;
				}
			}
		}
		
		canSeePlayer = false;
		
		return false;
	}
	
	void MultiplyDebug(int count, Transform target)
	{
		for(int i=0; i<count; i++)
		{
			Vector3 dens = new Vector3(0.0f, (i - count/2) * density, 0.0f);
			Debug.DrawRay(transform.position + dens, target.transform.position - transform.position + dens, Color.white);
		}
	}
}
