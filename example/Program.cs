// The host's part that Unity plays with a scene: builds a small level in code and runs its frames.
using System;
using System.Collections.Generic;
using UnityEngine;

// Clears every object, script, routine and pending destroy, resets time and timeScale to 0 and 1,
// and empties input, so the loop starts from a blank scene.
Engine.Reset();
// Seeds UnityEngine.Random so each run draws the same numbers and prints the same story.
UnityEngine.Random.seed = 1;
int enemy = LayerMask.NameToLayer("Enemy");

GameObject Make(string name, float x, float y, float z, Transform parent = null)
{
	var g = new GameObject(name);
	g.transform.parent = parent;
	g.transform.position = new Vector3(x, y, z);
	return g;
}

SphereCollider Sphere(GameObject g, float radius, bool trigger)
{
	var c = g.AddComponent<SphereCollider>();
	c.radius = radius;
	c.isTrigger = trigger;
	return c;
}

// Menus and HUD
var menu = Make("Menu", 0, 0, 0).AddComponent<NGameMenu>();
// Both panels start hidden. NGameMenu shows one and sets timeScale to 0, which ends the loop below
// and picks the closing message.
menu.lostPanel = Make("Lost", 0, 0, 0).AddComponent<UIWidget>();
menu.wonPanel = Make("Won", 0, 0, 0).AddComponent<UIWidget>();
menu.lostPanel.gameObject.SetActive(false);
menu.wonPanel.gameObject.SetActive(false);
var advice = Make("Advice", 0, 0, 0).AddComponent<TutorialMac>();
advice.adviserText = advice.gameObject.AddComponent<GUIText>();
advice.adviserTexture = advice.gameObject.AddComponent<GUITexture>();
var fuel = Make("Fuel", 0, 0, 0).AddComponent<FuelStats>();
fuel.text = fuel.gameObject.AddComponent<GUIText>();
fuel.maxFuelCount = 1;
var hpBar = Make("HP bar", 0, 0, 0);
hpBar.AddComponent<UITexture>();
var hp = hpBar.AddComponent<UIHPBar>();
hp.itex = new Texture2D(8, 1);
hp.otex = new Texture2D(8, 1);

// The player, with the main camera on its shoulder
var player = Make("Player", 0, 0, 0);
player.tag = "Player";
Sphere(player, 0.5f, false);
var camera = Make("Main Camera", 0, 1, 0, player.transform).AddComponent<Camera>();
// Camera.main finds this camera by its tag, and SoundPlayer plays clips at its position.
camera.tag = "MainCamera";
var shooter = player.AddComponent<ShootController>();
shooter.enableCrosshair = true;
// A mask with only the enemy layer's bit set; were that layer 8, the mask would be 1 << 8 = 256.
shooter.shootingLayers = 1 << enemy;
shooter.crosshairTexture = new Texture2D(1, 1) { name = "crosshair" };
shooter.barrelEndDE = Make("Barrel", 0.3f, 1, 0.5f, player.transform).transform;
shooter.barrelEndAK = shooter.barrelEndDE;
var sparks = Make("Sparks", 0, 0, 0);
// Template objects stay inactive, so Engine.All and the frame loop pass over them.
sparks.SetActive(false);
shooter.sparksPrefab = sparks;
var flash = Make("Flash", 0, 0, 0);
flash.SetActive(false);
shooter.firingPrefab = flash;
player.AddComponent<ShootingUserControl>();
var weapons = player.AddComponent<WeaponController>();
weapons.shootController = shooter;
weapons.buttonAK = Make("Button AK", 0, 0, 0).AddComponent<Button>();
weapons.buttonAK.gameObject.AddComponent<GUITexture>();
weapons.buttonDE = Make("Button DE", 0, 0, 0).AddComponent<Button>();
weapons.buttonDE.gameObject.AddComponent<GUITexture>();
weapons.transformAK = Make("AK", 0, 0, 0, player.transform).transform;
weapons.transformDE = Make("DE", 0, 0, 0, player.transform).transform;
weapons.bodyHandleDE = Make("Holster", 0, 0.9f, 0, player.transform).transform;
weapons.armHandleDE = Make("Hand", 0.3f, 1, 0.3f, player.transform).transform;
Animator playerAnimator = player.GetComponent<Animator>();

// A pistol and a fuel can in the player's way
Item Drop(string name, ItemType type, float z)
{
	var g = Make(name, 0, 0, z);
	Sphere(g, 0.5f, true);
	g.AddComponent<CollisionTrigger>().criteria = new List<Transform> { player.transform };
	var item = g.AddComponent<Item>();
	item.type = type;
	item.wc = weapons;
	item.fs = fuel;
	return item;
}
Item pistol = Drop("Pistol", ItemType.DE, 2);
Drop("Fuel can", ItemType.Fuel, 8);

// One zombie, its ragdoll's limb kinematic until it dies
var zombie = Make("Zombie", 0, 0, 4);
// Inactive while its parts are added, so no Awake runs on them until SetActive(true) below, when
// every component and field, such as wanderingRadius, is in place.
zombie.SetActive(false);
zombie.layer = enemy;
// Turned 180 degrees about Y, its forward (0, 0, 1) becomes (0, 0, -1), facing the player coming
// from z 0.
zombie.transform.rotation = Quaternion.Euler(0, 180, 0);
zombie.AddComponent<Rigidbody>();
Sphere(zombie, 0.4f, false).center = new Vector3(0, 1, 0);
var limb = Make("Arm", 0.4f, 1.2f, 4, zombie.transform);
limb.layer = enemy;
limb.AddComponent<Rigidbody>();
Sphere(limb, 0.1f, false);
Animator zombieAnimator = zombie.AddComponent<Animator>();
var bot = zombie.AddComponent<BotController>();
zombie.AddComponent<Wandering>().wanderingRadius = 2;
zombie.AddComponent<AttackClause>();
zombie.AddComponent<RagdollController>().isRbodyOnRoot = true;
zombie.SetActive(true);

// The frames, with the host's input and the clips' events
bool walking = true, pressed = false, armed = false;
float hitPoints = bot.hitPoints, hpValue = hp.value;
int fuelCount = 0, frame = 0;
// Prefixes game time, five wide with two decimals: after 75 frames of 0.02 s it prints " 1.50s".
void Say(string what) => Console.WriteLine($"{Time.time,5:F2}s  {what}");
// Stops when a panel sets timeScale to 0 or after 3000 counted frames, which is 60 s of game time.
while (Time.timeScale > 0 && frame++ < 3000)
{
	if (walking)
	{
		// 2 units a second is 0.04 a frame, moved before the frame runs, so the pistol at z 2 is
		// some 50 frames off.
		player.transform.position += Vector3.forward * 2 * Time.deltaTime;
	}
	Engine.Frame();
	// A destroyed pistol compares equal to null, as Unity objects do; that is how the loop sees
	// the pickup.
	if (walking && !armed && pistol == null)
	{
		Say("the player picks up the pistol and stops to draw it");
		walking = false;
	}
	if (!walking && !pressed)
	{
		// Never released: GetButtonDown is true through the next frame only, while GetButton stays
		// true for the rest of the run.
		Input.PressButton("1");
		pressed = true;
	}
	// Stands in for the equip clip's event: while EquipDE is set, DoEquipDE goes out every 25
	// frames, 0.5 s, until armed.
	if (playerAnimator.GetBool("EquipDE") && !armed && frame % 25 == 0)
	{
		player.SendMessage("DoEquipDE");
	}
	if (shooter.isArmed && !armed)
	{
		armed = true;
		Say("armed with the " + shooter.currentWeapon);
	}
	// Likewise for firing: DoShoot goes out every 10 frames, 0.2 s, while Shoot stays set.
	if (playerAnimator.GetBool("Shoot") && frame % 10 == 0)
	{
		player.SendMessage("DoShoot");
	}
	if (zombieAnimator.GetBool("Attack") && bot.isAlive && frame % 25 == 0)
	{
		zombie.SendMessage("DoAttackPlayer");
	}
	if (bot.hitPoints != hitPoints)
	{
		hitPoints = bot.hitPoints;
		Say("the zombie is hit: " + hitPoints + " hit points left");
		if (!bot.isAlive)
		{
			walking = true;
			Say("the zombie is dead; the player walks on");
		}
	}
	if (hp.value != hpValue)
	{
		hpValue = hp.value;
		Say("the zombie bites: the HP bar is at " + hpValue.ToString("F1"));
	}
	if (fuel.currentFuelCount != fuelCount)
	{
		fuelCount = fuel.currentFuelCount;
		// One more frame, not counted by the loop, before fuel.text.text is read; the player is
		// not moved during it.
		Engine.Frame();
		Say("the player picks up a fuel can: " + fuel.text.text);
	}
}
Say(menu.wonPanel.gameObject.activeSelf ? "the game is won" : menu.lostPanel.gameObject.activeSelf ? "the game is lost" : "the game goes on");
