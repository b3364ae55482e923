/*
 * Decides when the player character shoots and applies the hit. Each physics step it raycasts from
 * the screen center, or from the active barrel when useCheckShootDirection is set, and drives the
 * animator's "Shoot" Bool when an Enemy-layer object is in line. DoShoot and the per-weapon
 * methods spawn the muzzle flash, play the sound and damage the bot in the stored hit.
 * WeaponController sets isArmed and currentWeapon.
 */
using UnityEngine;


public class ShootController : MonoBehaviour
{
	/// <summary>
	/// Turning on IK turning in aiming direction
	/// </summary>
	public bool useIKTurningInAimDirection;
	/// <summary>
	/// Checking target position if it is in shooting direction of current weapon
	/// </summary>
	public bool useCheckShootDirection;
	
	public bool enableCrosshair;
	public bool isArmed;
	public Weapon currentWeapon;
	public GameObject bulletPrefab;
	public Camera cameraObject;
	public Texture2D crosshairTexture;
	public float crosshairSize=20.0f;
	Rect crosshairRect;
	public float maxShootingDistance=70.0f;
	public GameObject sparksPrefab;
	public GameObject firingPrefab;
	public Transform barrelEndAK;
	public Transform barrelEndDE;
	Vector2 screenCenter;
	
	public LayerMask shootingLayers;

	protected Animator animator;
	CharacterAction shoot;
	/// <summary>
	/// Public so VATSControl can set it before calling DoShoot; Shoot acts on whatever it holds at
	/// that moment.
	/// </summary>
	public RaycastHit hit;
	
	bool ikLookAting;
	public Transform lookating;

	void Awake ()
	{
		if (cameraObject == null)
        {
            if (Camera.main != null)
            {
                cameraObject = Camera.main;
            }
        }
	}
	
	void Start ()
	{
		// Worked out once, so at 1920x1080 with size 20 the crosshair rect is (950, 530, 20, 20)
		// until restart.
		screenCenter = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		crosshairRect = new Rect(screenCenter.x - crosshairSize*0.5f, screenCenter.y - crosshairSize*0.5f,
		                         crosshairSize,crosshairSize);
		
		animator = GetComponent<Animator>();
		shoot = new CharacterAction ();
        shoot.Activate = false;
		shoot.ParameterName = "Shoot";
		Screen.showCursor = false;
	}
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Only on animator layer 1, while armed with the crosshair on. The head looks at a point 10
	/// units along the camera's view from the character, raised by 1, and the lookating transform
	/// is moved to that point.
	/// </summary>
	void OnAnimatorIK( int layerIndex )
	{
		if (useIKTurningInAimDirection && ikLookAting && layerIndex == 1) 
		{
			animator.SetLookAtWeight (1, 1, 1);
			Vector3 v = transform.position + Camera.main.transform.forward * 10;
			v.y += 1;
			animator.SetLookAtPosition (v);
			lookating.transform.position = v;
		}
	}
	
	void FixedUpdate ()
	{
		bool shootInput =false;
		if (enableCrosshair) 
		{
			if(isArmed)
			{
				ikLookAting = true;
				Ray rayScreen = cameraObject.ScreenPointToRay(screenCenter);
				if(Physics.Raycast(rayScreen, out hit, maxShootingDistance,shootingLayers))
				{
					// With useCheckShootDirection on, the crosshair never sets shootInput, and the
					// barrel ray below decides instead.
					if(hit.collider.gameObject.layer == LayerMask.NameToLayer ("Enemy") && !useCheckShootDirection)
					{
						shootInput =true;
					}
				}
			}
			else
			{
				ikLookAting = false;
			}
		}
        
        if (useCheckShootDirection && isArmed)
        {
            shootInput = tryVeaponDir(currentWeapon);
        }
		// SetBool runs only when the wanted state changes, and shoot.Activate keeps the last value
		// sent.
		if (animator && (shootInput != shoot.Activate)) {
			shoot.Activate = shootInput;
			animator.SetBool(shoot.ParameterName,shoot.Activate);
		}
	}
	
	void OnGUI ()
	{
		if (enableCrosshair && isArmed) 
		{
			GUI.DrawTexture(crosshairRect,crosshairTexture);	
		}
	}
	
	public void DoShoot()
	{
        if (currentWeapon == Weapon.AK)
        {
            DoShootAK();
        }
        else if (currentWeapon == Weapon.DE)
        {
            DoShootDE();
        }
	}

    public void DoShootDE()
    {
        if (enabled && isArmed)
        {
            if (useCheckShootDirection && !tryVeaponDir(Weapon.DE))
            {
                return;
            }
                
            Shoot();
            GameObject fire = Instantiate(firingPrefab, barrelEndDE.transform.position, Quaternion.identity) as GameObject;
            fire.transform.parent = barrelEndDE;

            SoundPlayer.PlaySound("DesertEagle_shoot");
        }
    }

    public void DoShootAK()
    {
        if (enabled)
        {

            if (useCheckShootDirection && !tryVeaponDir(Weapon.AK))
            {
                return ;
            }
            
            Shoot();
            GameObject fire = Instantiate(firingPrefab, barrelEndAK.transform.position, Quaternion.identity) as GameObject;
            fire.transform.parent = barrelEndAK;
            SoundPlayer.PlaySound("ak47_shoot");
        }
    }
	
	void Shoot()
	{
		// A stored hit with no collider means nothing is struck, so there are no sparks and no
		// damage.
		if (hit.collider == null)
			return;

		Instantiate(sparksPrefab,hit.point,Quaternion.identity);
		//Проверка попадания в зомби
		if(hit.collider.gameObject.layer == LayerMask.NameToLayer ("Enemy"))
		{
			//Ищем геймобджект с классом BotController
			BotController bot = GetBotController(hit.collider.transform);
			if(bot != null)
			{
				bot.GetDamage();
			}
			
		}
	}

    //Проверка направлений стрельбы на попадания в цель
    bool tryVeaponDir(Weapon type)
    {
        // Casts an unlimited ray along the chosen barrel's forward axis against the default
        // raycast layers and reports whether the first object hit is on the Enemy layer. For any
        // other weapon the default ray has zero origin and zero direction, so the check returns
        // false.
        Ray ray = new Ray();

        if (type == Weapon.AK)
        {
            ray = new Ray(barrelEndAK.position, barrelEndAK.forward);
        }
        else if(type == Weapon.DE)
        {
            ray = new Ray(barrelEndDE.position, barrelEndDE.forward);
        }

        RaycastHit hit;
        if (ray.origin != ray.direction && Physics.Raycast(ray, out hit) && hit.transform.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            return true;
        }

        return false;
    }

	
	BotController GetBotController (Transform t)
	{
		//Ищем геймобджект с компонентом BotController
		//игнорируем дочернии объекты, иди к родителям
		if(t == null)
			return null;
		// Climbs parent by parent from the struck collider until a BotController appears, so limb
		// hits reach the bot on the root. Returns null past the top.
		BotController controller = t.GetComponent<BotController>();
		if(controller == null)
		{
			controller = GetBotController(t.parent);
		}
		return controller;
	}
}
