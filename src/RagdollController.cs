/*
 * Switches a character from animated to physical. Awake makes the child rigidbodies kinematic
 * triggers so they follow the animation. DoDie turns off the bot, hands those bodies to physics,
 * and a coroutine moves them to the "VehicleIgnoreCollision" layer one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RagdollController : MonoBehaviour {
	
	
	public BotController ctrl;
	public bool isRbodyOnRoot;
	
	
	
	public List<Rigidbody> rBodies;
	public bool destroyBodies;
	public float destroyTime = 5f;
		
	
	void Awake ()
	{
        if (ctrl == null)
        {
            ctrl = GetComponent<BotController>();
        }

		rBodies = GetComponentsInChildren<Rigidbody>().ToList();
		// The root's own rigidbody comes first in the returned list, so GetRange(1, ...) keeps
		// only the limbs.
		if(isRbodyOnRoot)
			rBodies = rBodies.GetRange(1, rBodies.Count-1);//Crear un subconjunto
		
		foreach (var r in rBodies) {	
			if(r.collider != null)
				r.collider.isTrigger = true;
			r.isKinematic = true;	  
		}
	}
	
		// Update is called once per frame
	void Update ()
	{
	}
	
	public void DoDie ()
	{
			
		//Отключаем ботконтролер
        ctrl.SetEnabled(false);
		ctrl.enabled = false;
	
		foreach (var r in rBodies) {
			if (r.collider != null)
				r.collider.isTrigger = false;
			r.isKinematic = false;
		}
				
		
		// The root body is frozen and its collider turned off, so only the limb bodies react from
		// here on.
		StartCoroutine("DoKinematic");
		rigidbody.isKinematic = true;
		collider.enabled = false;
		
			
		
		if (destroyBodies)
			Destroy(gameObject, destroyTime);	
	}
	
	
	IEnumerator DoKinematic ()
	{
		yield return new WaitForSeconds(1f);
		
		foreach (var r in rBodies) {
			r.gameObject.layer = LayerMask.NameToLayer("VehicleIgnoreCollision");
			}	
	}
}
