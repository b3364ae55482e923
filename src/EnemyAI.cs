/*
 * Drives a shooting enemy as a state machine that Update advances each frame: Idle waits, Patrol
 * follows the waypoint tracker's target, SeekForPlayer targets the player and fires, and Shoot and
 * Die do nothing. DealDamage and PlayerSpoted arrive from outside and switch the enemy to seeking.
 * Subclasses supply movement and animation by overriding speed, Awake, Shoot, Die and Update, and
 * they read target and canMove set here. Death releases the child rigidbodies and removes the
 * object after five seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour
{
	public enum EnemyAIState
	{
		Idle,
		Patrol,
		SeekForPlayer,
		Shoot,
		Die
	}
	
	public Transform playerTransform;
	
	private float maxHealth = 100;
	private float _health;
	/// <summary>
	/// Setting clamps to at most maxHealth, and any value at or below zero calls Die and stores 0,
	/// so 30 health minus 50 damage ends at 0 with the enemy dead.
	/// </summary>
	public float health
	{
		get
		{
			return _health;
		}
		set
		{
			if(value <= 0.0f)
			{
				Die();
				_health = 0.0f;
			}
			else if(value > maxHealth)
				_health = maxHealth;
			else
				_health = value;
		}
	}
	
	protected static bool usingMechanim;
	protected static bool usingNavMesh;
	
	public EnemyAIState currentState;
	
	public bool canShoot;
	public bool canMove;
	protected Transform target;
	
	private Rigidbody[] rigs;
	
	//Patrol
	private WaypointProgressTracker tracker;
	private EnemyAIVisibleZone visibleZone;
	
	//Shoot
	public float accuracy;
	public GameObject bulletPrefab;
	public Transform bulletSpawnPosition;
	protected float lastShootTime;
	protected float shootDelay = 2.0f;
	
	//Stop distance
	public float patrolStopingDistance;
	public float combatStopingDistance;
	protected float lastWaitTime;
	protected float waitDelay = 3.0f;
	
	/// <summary>
	/// Reads the rigidbody first, then a NavMeshAgent, else 0; UpdateSeek only shoots below 0.1.
	/// </summary>
	protected virtual float speed
	{
		get
		{
			if(rigidbody)
				return rigidbody.velocity.magnitude;
			else if(GetComponent<NavMeshAgent>())
				return GetComponent<NavMeshAgent>().velocity.magnitude;
			else
				return 0.0f;
		}
	}
	protected float defaultSpeed;
	
	protected virtual void Awake()
	{
		tracker = GetComponent<WaypointProgressTracker> ();
		visibleZone = GetComponentInChildren<EnemyAIVisibleZone>();
		
		// Child rigidbodies stay kinematic while alive and are released in Die, so rigs must be
		// filled before ToggleRigsKinematic runs.
		rigs = GetComponentsInChildren<Rigidbody>();
		ToggleRigsKinematic(true);
		health = maxHealth;
	}
	
	public void DealDamage(float value)
	{
		health -= value;
		// Being hit makes the enemy seek the player even if it never saw them.
		PlayerSpoted();
	}
	
	protected virtual void Die()
	{
		currentState = EnemyAI.EnemyAIState.Die;
		
		canShoot = false;
		
		ToggleRigsKinematic(false);
		
		Destroy(gameObject, 5.0f);
	}

	
	public virtual void PlayerSpoted()
	{
		// Ignored once dead, and during Shoot so the pending bullet's return to seeking is not
		// overridden.
		if(currentState != EnemyAI.EnemyAIState.Die && currentState != EnemyAI.EnemyAIState.Shoot)
		{
			currentState = EnemyAI.EnemyAIState.SeekForPlayer;
			target = playerTransform;
			canMove = true;
		}
	}
	
	public virtual void StartIdle()
	{
		if(currentState == EnemyAI.EnemyAIState.Patrol)
		{
			currentState = EnemyAI.EnemyAIState.Idle;
			lastWaitTime = Time.time;
		}
	}
	
	/// <summary>
	/// Fires after the wind-up delay unless the enemy died meanwhile. The bullet aims one unit
	/// above the player plus up to ±accuracy on each axis, then seeking resumes.
	/// </summary>
	IEnumerator SpawnBullet(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(currentState == EnemyAI.EnemyAIState.Die)
			yield break;
		
		GameObject bulletObj = (GameObject)Instantiate(bulletPrefab, bulletSpawnPosition.position, Quaternion.identity);
		
		TPBullet bullet = bulletObj.GetComponent<TPBullet>();
		bullet.owner = transform;
		bullet.target = playerTransform.position + Vector3.up + GetRandomVector3(accuracy);
		
		
		currentState = EnemyAI.EnemyAIState.SeekForPlayer;
	}
	protected virtual void Shoot()
	{
		currentState = EnemyAI.EnemyAIState.Shoot;
		
		canMove = false;
		
		StartCoroutine("SpawnBullet", 0.3f);
	}
	
	protected virtual void Update()
	{
		UpdateStates();
		
		//Starting die from test keyboard
		if(Application.isEditor)
		{
			if(Input.GetKeyDown(KeyCode.T))
			{
				Die();
			}
		}
	}
	
	void UpdateStates()
	{
		switch(currentState)
		{
			case EnemyAI.EnemyAIState.Idle:
				UpdateIdle ();
				break;
			
			case EnemyAI.EnemyAIState.Patrol:
				UpdatePatrol();
				break;
				
			case EnemyAI.EnemyAIState.SeekForPlayer:
				UpdateSeek();
				break;
				
			case EnemyAI.EnemyAIState.Shoot:
				break;
				
			case EnemyAI.EnemyAIState.Die:
				break;
		}
	}
	
	protected virtual void UpdateIdle()
	{	
		// Holds still until waitDelay (3 s) has passed since StartIdle stamped lastWaitTime.
		if(lastWaitTime + waitDelay < Time.time)
		{
			currentState = EnemyAI.EnemyAIState.Patrol;
			canMove = true;
		}
		else
		{
			canMove = false;
		}
	}
	
	protected virtual void UpdatePatrol()
	{	
		if(tracker)
		{
			if(tracker.target)
			{
				target = tracker.target;
			}
		}
	}
	
	protected virtual void UpdateSeek()
	{
		target = playerTransform;
		
		if(canShoot)
		{
			// All three must hold: the visible zone sees the player, the body is nearly stopped,
			// and shootDelay (2 s) has passed since the last shot.
			if(visibleZone.canSeePlayer && (speed < 0.1f) && lastShootTime + shootDelay < Time.time)
			{
				lastShootTime = Time.time;
				
				transform.LookAt(playerTransform);
				Shoot();
			}
		}
	}
	
	protected Vector3 GetRandomVector3(float range)
	{
		return new Vector3(Random.Range(-range, range), Random.Range(-range, range), Random.Range(-range, range));
	}
	
	protected void ToggleRigsKinematic(bool state)
	{
		for(int i=0; i<rigs.Length; i++)
		{
			rigs[i].isKinematic = state;
		}
	}
}
