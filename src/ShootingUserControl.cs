/*
 * While the game is not paused, copies this frame's presses of buttons "1" and "2" into
 * WeaponController's DE and AK listener flags, which WeaponController reads in its own Update.
 */
using UnityEngine;

public class ShootingUserControl : MonoBehaviour {

	ShootController shootController;
    WeaponController weaponController;

	// Use this for initialization
	void Start ()
	{
		shootController = GetComponent<ShootController>();
        weaponController = GetComponent<WeaponController>();
        
	}
	
	// Update is called once per frame
	void Update ()
	{                
        if (Time.timeScale > 0)
        {
	    	weaponController.listenerDE = CrossPlatformInput.GetButtonDown("1");
		    weaponController.listenerAK = CrossPlatformInput.GetButtonDown("2");
	     
        }
	}
}
