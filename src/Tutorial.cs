/*
 * Steps the player through a tutorial by polling the current stage's condition each frame: equip
 * the DE pistol, kill the zombie, then wait until the shoot controller's object goes inactive.
 * Each On* method runs on success, unlocks joysticks, adjusts the visuals and advances
 * currentStage; reaching Done disables the component.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour 
{
	/// <summary>
	/// True only when both the joystick component and its GUITexture are enabled, and setting
	/// changes both together.
	/// </summary>
	bool canMove
	{
		get
		{
			if(moveJoystick.enabled && moveJoystick.guiTexture.enabled)
			{
				return true;
			}
			return false;
		}
		set
		{
			moveJoystick.enabled = value;
			moveJoystick.guiTexture.enabled = value;
		}
	}
	bool canLook
	{
		get
		{
			if(lookJoystick.enabled && lookJoystick.guiTexture.enabled)
			{
				return true;
			}
			return false;
		}
		set
		{
			lookJoystick.enabled = value;
			lookJoystick.guiTexture.enabled = value;
		}
	}
	
	public TutorialStage currentStage;
	
	public GUITexture arrow;
	private Vector2 defaultArrowPosition;
	
	public Joystick moveJoystick;
	public Joystick lookJoystick;
	public Button ButtonDE;
	public Button ButtonAK;

	public GUITexture background;
	
	public ShootController sc;
	public BotController zombie;

	void Start ()
	{
		defaultArrowPosition = new Vector2(arrow.pixelInset.x, arrow.pixelInset.y);
		
		canMove = false;
		canLook = false;
		
		background.enabled = true;
		
		ButtonDE.guiTexture.color = new Color(1, 1, 1, 1);
		
		currentStage = TutorialStage.WaitingForPistolEquip;
	}
	
	void OnPistolEquiped()
	{
		canMove = false;
		canLook = true;
		background.enabled = false;
		
		// Alpha 45/256, about 0.18, dims the button once it has been used.
		ButtonDE.guiTexture.color = new Color(1, 1, 1, 45f / 256);
		
		arrow.enabled = false;
		
		zombie.enabled = true;
		
		currentStage = TutorialStage.WaitingForKill;
	}
	
	void OnKill()
	{
		canMove = true;
		canLook = true;
		
		currentStage = TutorialStage.WaitingForTransport;
	}
	
	void OnTransportEnter()
	{
		canMove = true;
		canLook = true;
		
		currentStage = TutorialStage.Done;
		
		this.enabled = false;
	}
	
	void Update ()
	{
		switch(currentStage)
		{
			case TutorialStage.WaitingForPistolEquip:
				WaitingForPistolEquip();
				break;
			
			case TutorialStage.WaitingForKill:
				WaitingForKill();
				break;
			
			case TutorialStage.WaitingForTransport:
				WaitingForTransport();
				break;
		}
	}
	
	void WaitingForPistolEquip()
	{
		if(Time.timeSinceLevelLoad > 5.0f)
		{
			// Pulses the arrow between 32 and 64 pixels, centred on its start x. At Time.time 1.6
			// the factor is 16 + 32 = 48, so x shifts 24 left.
			float factor = ((Time.time * 10.0f ) % 32) + 32;
			arrow.pixelInset = new Rect(defaultArrowPosition.x - factor/2, arrow.pixelInset.y, factor, factor);
			
			arrow.enabled = true;
		}
		
		if(sc.isArmed)
		{
			if(sc.currentWeapon == Weapon.DE)
			{
				OnPistolEquiped();
			}
		}
	}
	
	void WaitingForKill()
	{
		if(!zombie.isAlive)
		{
			OnKill();
		}
	}
	
	void WaitingForTransport()
	{
		// Treats the shoot controller's object going inactive as entering the transport.
		if(!sc.gameObject.activeInHierarchy)
			OnTransportEnter();
	}
}
