/*
 * Flying enemy moved by its own rigidbody. Each frame the base state machine runs, animation
 * follows the body's speed, and Move turns toward the target and sets velocity directly. On death,
 * animation stops and gravity turns on so the released body drops before removal.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class EnemyFlyingAI : EnemyAI
{
	
	private Animator animator;
	private Animation anim;
	public AnimationClip idle;
	public AnimationClip run;
	public AnimationClip[] shoot;
	
	public float lookSpeed;
	public float flySpeed;
	
	protected override float speed
	{
		get
		{
			return rigidbody.velocity.magnitude;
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
		
		// Base Awake made every rigidbody from GetComponentsInChildren kinematic, including this
		// object's own, so it is released here to let velocity move it.
		rigidbody.isKinematic = false;
		
		defaultSpeed = flySpeed;
	}
	
	protected override void Shoot()
	{
		base.Shoot();
		
		// The index ranges over the clips when any exist, else 0 to 2 for the Animator parameter;
		// legacy playback is skipped without clips.
		int shootIndex = Random.Range(0, shoot.Length > 0 ? shoot.Length : 3);
		if(usingMechanim)
		{
			animator.SetInteger("Shoot", shootIndex);
		}
		else if(shoot.Length > 0)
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
		
		ToggleRigsKinematic (false);
		
		rigidbody.useGravity = true;
		
		Destroy(gameObject, 5.0f);
	}
	
	protected override void Update ()
	{
		base.Update();
		
		UpdateAnimation();
		
		if(target && currentState != EnemyAI.EnemyAIState.Die)
		{
			Move();
		}
	}
	
	void Move()
	{
		if(target)
		{
			Quaternion rot = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * lookSpeed);
			
			if(canMove)
			{
				rigidbody.velocity = transform.forward * defaultSpeed;
				
				if(currentState == EnemyAI.EnemyAIState.SeekForPlayer)
				{
					// Inside combatStopingDistance while seeking, the enemy halts and clears
					// canMove, and the else branch restarts it once the target is farther than
					// that distance again.
					if(Vector3.Distance(transform.position, target.position) < combatStopingDistance)
					{
						rigidbody.velocity = Vector3.zero;
						canMove = false;
					}
				}
			}
			else
			{
				rigidbody.velocity = Vector3.zero;
				
				if(Vector3.Distance(transform.position, target.position) > combatStopingDistance)
				{
					canMove = true;
				}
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
				animator.SetFloat("Speed", speed);
			}
			else
			{
				anim.Blend(idle.name, 0.5f);
				anim.Blend(run.name, speed);
			}
		}
	}
}
