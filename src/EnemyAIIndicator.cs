/*
 * Colours the enemy's light by the state of the EnemyAI on the hierarchy root: white in Idle or
 * Patrol, red in SeekForPlayer or Shoot, and switched off on Die. LateUpdate shows the state after
 * this frame's updates.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class EnemyAIIndicator : MonoBehaviour 
{
	
	EnemyAI AI;
	
	Light light;
	void Start ()
	{
		AI = transform.root.GetComponent<EnemyAI>();
		
		light = GetComponent<Light>();
	}
	
	void LateUpdate ()
	{
		switch(AI.currentState)
		{
			case EnemyAI.EnemyAIState.Idle:
				light.color = Color.white;
				break;
			
			case EnemyAI.EnemyAIState.Patrol:
				light.color = Color.white;
				break;
				
			case EnemyAI.EnemyAIState.SeekForPlayer:
				light.color = Color.red;
				break;
				
			case EnemyAI.EnemyAIState.Shoot:
				light.color = Color.red;
				break;
				
			case EnemyAI.EnemyAIState.Die:
				light.enabled = false;
				break;
		}
	}
}
