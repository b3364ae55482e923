/*
 * Projectile that faces its target point, takes one forward impulse of size speed and plays start
 * particles, then after five seconds plays end particles and destroys itself. Any trigger contact
 * destroys it early, after damaging an EnemyAI on that collider.
 */
using UnityEngine;
using System.Collections;

public class TPBullet : MonoBehaviour
{
	public Vector3 target;
	public Transform owner;
	public float speed;
	public float damage;
	
	public ParticleSystem startParticles;
	public ParticleSystem endParticles;
	
	IEnumerator Start()
	{
		transform.LookAt(target);
		
		rigidbody.AddForce(transform.forward * speed, ForceMode.Impulse);
		
		if(startParticles)
		{
			startParticles.Play();
		}
		
		yield return new WaitForSeconds(5.0f);
		
		if(endParticles)
		{
			endParticles.Play();
		}
		
		Destroy(gameObject);
	}
	void Update ()
	{
		
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.transform.GetComponent<EnemyAI>())
		{
			EnemyAI AI = col.transform.GetComponent<EnemyAI>();
			
			AI.DealDamage(damage);
		}
		
		if(endParticles)
		{
			endParticles.Play();
		}
		
		Destroy(gameObject);
	}
}
