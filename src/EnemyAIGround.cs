/*
 * Ground enemy moved by a NavMeshAgent. Each frame the base state machine runs, animation follows
 * the agent's velocity, and when a target exists the agent is steered toward it. The base class's
 * canMove becomes the agent's speed, and death switches off animation and the agent so the
 * released rigidbodies fall freely.
 */
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class EnemyAIGround : EnemyAI
{
	
	private Animator animator;
	private Animation anim;
	public AnimationClip idle;
	public AnimationClip run;
	public AnimationClip[] shoot;
	
	private NavMeshAgent agent;
	
	protected override float speed
	{
		get
		{
			return agent.velocity.magnitude;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		if(usingMechanim)
		{
			animator = GetComponentInChildren<Animator>();
		}
		else
		{
			anim = GetComponentInChildren<Animation>();
		}
		agent = GetComponent<NavMeshAgent>();
		
		defaultSpeed = agent.speed;
	}
	
	protected override void Shoot()
	{
		base.Shoot();
		
		// Integer Random.Range excludes the upper bound, so the index is 0, 1 or 2 and the legacy
		// path needs at least three shoot clips.
		int shootIndex = Random.Range(0, 3);
		if(usingMechanim)
		{
			animator.SetInteger("Shoot", shootIndex);
		}
		else
		{
			anim.Play(shoot[shootIndex].name);
		}
	}
	
	protected override void Die()
	{
		currentState = EnemyAI.EnemyAIState.Die;
		
		if(usingMechanim)
		{
			animator.enabled = false;
		}
		else
		{
			anim.enabled = false;
		}
		
		canShoot = false;
		agent.enabled = false;
		
		ToggleRigsKinematic(false);
		
		Destroy(gameObject, 5.0f);
	}
	
	private float GetShotTimeForHardCodedAnimations(int shootIndex)
	{
		switch(shootIndex)
		{
			case 0:
				return 0.3f;
		}
		return 0.3f;
	}
	
	protected override void Update ()
	{
		base.Update();
		
		UpdateAnimation();
		
		if(target)
		{
			UpdateAgent();
		}
	}
	
	void UpdateAgent()
	{
		if(agent.enabled)
		{
			if(canMove)
			{
				agent.speed = defaultSpeed;
			}
			else
			{
				// Zeroing speed instead of disabling the agent keeps the destination current, so
				// movement resumes as soon as canMove returns.
				agent.speed = 0.0f;
			}
			
			agent.destination = target.transform.position;
			
			if(currentState == EnemyAI.EnemyAIState.Patrol)
			{
				agent.stoppingDistance = patrolStopingDistance;
			}
			else if(currentState == EnemyAI.EnemyAIState.SeekForPlayer)
			{
				agent.stoppingDistance = combatStopingDistance;
			}
			
			
		}
		
		// When nearly stopped while seeking, the enemy turns toward the player. The Lerp factor is
		// clamped to 1, so with angularSpeed 120 at 60 fps (about 2) it faces the player at once.
		if(speed <= 0.1f)
		{
			if(currentState == EnemyAI.EnemyAIState.SeekForPlayer)
			{
				Quaternion rot = Quaternion.LookRotation(playerTransform.position - transform.position);
				transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * agent.angularSpeed);
			}
		}
	}
	
	void UpdateAnimation()
	{
		//Idle animations
		if(	currentState == EnemyAI.EnemyAIState.Idle || 
			currentState == EnemyAI.EnemyAIState.Patrol || 
			currentState == EnemyAI.EnemyAIState.SeekForPlayer)
		{
			if(usingMechanim)
			{
				animator.SetFloat("Speed", agent.velocity.magnitude);
			}
			else
			{
				anim.Blend(idle.name, 0.5f);
				anim.Blend(run.name, agent.velocity.magnitude);
			}
		}
	}
}
