/*
 * Drives a physics projectile: one forward impulse at start, a small downward push each physics
 * step, and on any trigger contact it spawns sparks and cuts its LifetimeDestroyer lifetime to 1.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public float distance;
	public float fireForce;
	public GameObject sparksPrefab;



	void Start ()
    {
		if (rigidbody)
        {
			rigidbody.AddForce(transform.forward*fireForce, ForceMode.Impulse);
		}
	}

    void FixedUpdate()
    {
        rigidbody.AddForce(-transform.up * Time.deltaTime * 7);
    }


	void OnTriggerEnter(Collider col)
    {
        Instantiate(sparksPrefab, transform.position, Quaternion.identity);
        GetComponent<LifetimeDestroyer>().LifeTime = 1;
	}

   
}
