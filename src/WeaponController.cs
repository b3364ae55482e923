/*
 * Switches the player between holstered, AK and DE. Update toggles the requested weapon from the
 * listener flags, clears the other one, disarms ShootController and feeds both states to the
 * animator. The Preequip and Equip methods re-parent the weapon model to hand, arm or body mounts.
 * The equip methods also set ShootController's current weapon and isArmed.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class WeaponController : MonoBehaviour
{
	public Button buttonAK;
	public Button buttonDE;
	public ShootController shootController;
	public bool isAvailableAK;
	public bool isAvailableDE;
	public bool listenerAK;
	public bool listenerDE;

	/// <summary>
	/// Turning on animations for weapons behaviours
	/// </summary>

	protected Animator animator;

	public bool isNewBillyAnimationUsed;
	/*Перемменные для AK*/
	public Transform transformAK;
	public Transform bodyHandleAK;
	public Transform rightHandHandleAK; 
	public Transform leftHandHandleAK; 
	public Transform armHandleAK; 
	
	/*Перемменные для DE*/
	public Transform transformDE;
	public Transform bodyHandleDE;
	public Transform armHandleDE;

	CharacterAction equipAK;
	CharacterAction equipDE;
	
	/*Перемменные для анимации новой модели*/
	public Animation newAKAnim;

	void Start ()
	{
		animator = GetComponent<Animator>();
		equipAK = new CharacterAction();
		equipAK.Activate = false;
		equipAK.ParameterName="EquipAK";
		equipAK.InfoName="Actions.EquipAK";

		equipDE = new CharacterAction ();
		equipDE.Activate =false;
		equipDE.ParameterName ="EquipDE";
		equipDE.InfoName="Actions.EquipDE";		
	}

	void Update ()
	{
		if (listenerAK && isAvailableAK) 
		{
			listenerAK =false;
			// XOR toggles the state: pressing AK while holding AK holsters it. Either press clears
			// the other weapon and disarms until DoEquipAK or DoEquipDE arms again.
			equipAK.Activate ^= true;
			equipDE.Activate =false;
			shootController.isArmed = false;
			SoundPlayer.PlaySound("weaponSwap");
		}
		
		if(listenerDE && isAvailableDE)
		{
			listenerDE =false;
			equipDE.Activate ^= true;
			equipAK.Activate =false;
			shootController.isArmed = false;
			SoundPlayer.PlaySound("weaponSwap");
		}

		// Both Bools are written every frame, not only on change.
		if (animator) 
		{
			animator.SetBool (equipAK.ParameterName,equipAK.Activate);
			animator.SetBool (equipDE.ParameterName,equipDE.Activate);
		}

		// Availability also drives the on-screen button, its texture and the weapon model, so an
		// unavailable weapon is hidden completely.
		buttonAK.enabled = isAvailableAK;
		buttonAK.guiTexture.enabled=isAvailableAK;
		transformAK.gameObject.SetActive(isAvailableAK);
		
		buttonDE.enabled = isAvailableDE;
		buttonDE.guiTexture.enabled = isAvailableDE;
		transformDE.gameObject.SetActive(isAvailableDE);
	}
	
	public void DoPreequipAKRight()
	{
		if (equipAK.Activate) 
		{
			transformAK.parent=rightHandHandleAK;	
		} 
		else 
		{
			transformAK.parent=bodyHandleAK;
		}
		// Zeroing local position and rotation snaps the model onto the new mount's pivot.
		transformAK.localPosition =Vector3.zero;
		transformAK.localEulerAngles = Vector3.zero;
	}

	public void DoPreequipAKLeft()
	{
		if (equipAK.Activate) 
		{
			transformAK.parent=leftHandHandleAK;	
		} 
		else
		{
			transformAK.parent=rightHandHandleAK;
		}
		
		transformAK.localPosition =Vector3.zero;
		transformAK.localEulerAngles = Vector3.zero;
	}
	
	public void DoEquipAK()
	{
		if (equipAK.Activate) 
		{
			transformAK.parent = armHandleAK;
			shootController.currentWeapon = Weapon.AK;
			shootController.isArmed = true;
			SoundPlayer.PlaySound("weaponReload");
		} 
		else
		{
			// When unequipping, this flag chooses the body mount; otherwise the AK goes to the
			// left hand.
			if(isNewBillyAnimationUsed)
			{
				transformAK.parent = bodyHandleAK;	
			}
			else
			{
				transformAK.parent = leftHandHandleAK;
			}
		}
		
		transformAK.localPosition = Vector3.zero;
		transformAK.localEulerAngles = Vector3.zero;

	}
	
	public void DoEquipDE()
	{
		if (equipDE.Activate) 
		{
			transformDE.parent=armHandleDE;
			shootController.currentWeapon = Weapon.DE;
			shootController.isArmed = true;
			SoundPlayer.PlaySound("weaponReload");
		}
		else
		{
			transformDE.parent=bodyHandleDE;
		}
		
		transformDE.localPosition =Vector3.zero;
		transformDE.localEulerAngles = Vector3.zero;
	}
}
