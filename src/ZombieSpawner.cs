/*
 * When the trigger reports contact, activates every zombie and unparents it, so destroying this
 * spawner afterwards leaves them alive.
 */
using UnityEngine;

public class ZombieSpawner : MonoBehaviour 
{
	bool spawned;
	public GameObject[] zombies;
	public CollisionTrigger trigger;
	
	void Start ()
	{
		
	}
	
	void FixedUpdate () 
	{
		if(!spawned && trigger.check)
		{
			foreach(GameObject obj in zombies)
			{
				obj.SetActive(true);
				obj.transform.parent = null;
			}
			Destroy(gameObject);
		}
	}
}
