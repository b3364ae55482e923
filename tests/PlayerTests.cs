/*
 * Tests the player's pickups, weapon keys and equipping, aimed and tapped shots, bullets, fuel,
 * health and the play-area bound, each in its own scene driven by frames, messages and input
 * shims. Fx makes an inactive object used as a prefab. Rig puts a disabled bot ten units ahead of
 * an armed shooter, with an Enemy-layer sphere to hit. Win and loss are read from the menu panels
 * together with a zero time scale.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	[Fact]
	public void PickUpsUnlockTheWeaponsAndCountTheFuel()
	{
		Scene.Advice();
		var player = Scene.Make("player");
		player.Sphere();
		var wc = player.AddComponent<WeaponController>();
		wc.enabled = false;
		var fs = Scene.Add<FuelStats>();
		fs.text = fs.gameObject.AddComponent<GUIText>();
		Item Drop(ItemType type, float x, float z)
		{
			var g = Scene.Make("i", x, 0, z);
			// Each item's 0.5 trigger sits 0.9 from the player's 0.5 sphere, so the two overlap.
			// The far fuel overlaps only sphere s, which is not in the criteria list, so it stays.
			g.Sphere(0.5f, true);
			g.AddComponent<CollisionTrigger>().criteria = new System.Collections.Generic.List<Transform> { player.transform };
			var item = g.AddComponent<Item>();
			item.type = type;
			item.wc = wc;
			item.fs = fs;
			return item;
		}
		Item[] items = { Drop(ItemType.AK, 0.9f, 0), Drop(ItemType.DE, -0.9f, 0), Drop(ItemType.Fuel, 0, 0.9f) };
		var far = Drop(ItemType.Fuel, 9, 0);
		Scene.Make("s", 9.5f).Sphere();
		Engine.Run(0.1f);
		Assert.True(wc.isAvailableAK && wc.isAvailableDE);
		Assert.Equal(1, fs.currentFuelCount);
		// Collected items are destroyed, and a destroyed Unity object compares equal to null.
		Assert.All(items, i => Assert.True(i == null));
		Assert.True(far != null);
	}

	static GameObject Fx<T>() where T : Component
	{
		var g = Scene.Add<T>().gameObject;
		// The object is kept inactive so the component does nothing on its own and serves only as
		// a template to copy.
		g.SetActive(false);
		return g;
	}

	static ShootController Rig(float radius, out BotController bot)
	{
		Scene.MainCamera();
		bot = Scene.Add<BotController>(0, 0, 10);
		bot.enabled = false;
		// The hit sphere is a child placed at the bot, and its radius sets how wide the target is.
		Scene.Make("z", 0, 0, 10, bot.transform).Sphere(radius).gameObject.layer = LayerMask.NameToLayer("Enemy");
		var sc = Scene.Make("p").AddComponent<ShootController>();
		sc.isArmed = true;
		sc.sparksPrefab = Fx<ParticleSystem>();
		sc.firingPrefab = Fx<Light>();
		sc.barrelEndAK = sc.barrelEndDE = Scene.Make("b").transform;
		return sc;
	}

	[Fact]
	public void WeaponKeysWorkOnlyWhileTimeRuns()
	{
		var wc = Scene.Make("p").AddComponent<WeaponController>();
		wc.enabled = false;
		wc.gameObject.AddComponent<ShootingUserControl>();
		Input.PressButton("1");
		Engine.Frame();
		Assert.True(wc.listenerDE);
		// Key 1 requests the pistol. With the time scale at 0, key 2 is ignored.
		Time.timeScale = 0;
		Input.PressButton("2");
		Engine.Frame();
		Assert.True(wc.listenerDE && !wc.listenerAK);
	}

	[Fact]
	public void EquippingSwapsAndArmsTheWeapon()
	{
		var p = Scene.Make("p");
		var sc = p.AddComponent<ShootController>();
		var ears = p.AddComponent<Ears>();
		var wc = p.AddComponent<WeaponController>();
		Transform T() => Scene.Make("t").transform;
		Button B() => Scene.Add<GUITexture>().gameObject.AddComponent<Button>();
		wc.shootController = sc;
		wc.buttonAK = B();
		wc.buttonDE = B();
		Transform ak = wc.transformAK = T(), de = wc.transformDE = T(), r = wc.rightHandHandleAK = T(),
			l = wc.leftHandHandleAK = T(), armAK = wc.armHandleAK = T(), armDE = wc.armHandleDE = T();
		wc.isAvailableDE = wc.listenerAK = wc.listenerDE = true;
		// With only the pistol available, one frame starts its equip animation, hides the rifle
		// button and model, and plays the swap sound once.
		Engine.Frame();
		var a = p.GetComponent<Animator>();
		Assert.True(a.GetBool("EquipDE") && !a.GetBool("EquipAK"));
		Assert.True(!wc.buttonAK.guiTexture.enabled && !ak.gameObject.activeSelf);
		Assert.Equal(new[] { "weaponSwap" }, ears.heard);
		p.SendMessage("DoEquipDE");
		Assert.True(de.parent == armDE && sc.isArmed && sc.currentWeapon == Weapon.DE);
		Assert.Equal("weaponReload", Scene.Sound());
		// When the rifle becomes available, the animation swaps and the shooter disarms. The
		// pre-equip events then move the rifle from the right hand to the left before DoEquipAK
		// arms it.
		wc.isAvailableAK = wc.listenerAK = true;
		Engine.Frame();
		Assert.True(a.GetBool("EquipAK") && !a.GetBool("EquipDE") && !sc.isArmed);
		p.SendMessage("DoPreequipAKRight");
		Assert.True(ak.parent == r);
		p.SendMessage("DoPreequipAKLeft");
		Assert.True(ak.parent == l);
		p.SendMessage("DoEquipAK");
		Assert.True(ak.parent == armAK && sc.isArmed && sc.currentWeapon == Weapon.AK);
	}

	[Fact]
	public void AimingAtAZombieShootsIt()
	{
		var sc = Rig(0.5f, out BotController bot);
		var a = sc.gameObject.AddComponent<Animator>();
		a.layerCount = 2;
		sc.enableCrosshair = sc.useIKTurningInAimDirection = true;
		sc.shootingLayers = ~0;
		sc.crosshairTexture = new Texture2D(1, 1) { name = "x" };
		sc.lookating = Scene.Make("l").transform;
		// The first frame sets Shoot, draws the crosshair, and puts lookating one unit above the
		// bot.
		Engine.Frame();
		Assert.True(a.GetBool("Shoot"));
		Assert.Contains("DrawTexture 502 374 20 20 x", GUI.Drawn);
		Assert.True(sc.lookating.position == new Vector3(0, 1, 10));
		sc.gameObject.SendMessage("DoShoot");
		Assert.Equal("ak47_shoot", Scene.Sound());
		// Sparks land at z 9.5, the near face of the radius-0.5 sphere centred at z 10.
		Assert.True(Object.FindObjectOfType<ParticleSystem>().transform.position == new Vector3(0, 0, 9.5f));
		Assert.True(Object.FindObjectOfType<Light>().transform.parent == sc.barrelEndAK);
		Assert.Equal(9, bot.hitPoints);
		// With the direction check on, a barrel at x 5 clears Shoot and blocks damage. Moving it
		// back restores Shoot, and disarming clears it again.
		sc.useCheckShootDirection = true;
		sc.barrelEndAK.position = new Vector3(5, 0, 0);
		Engine.Frame();
		sc.DoShoot();
		Assert.True(!a.GetBool("Shoot") && bot.hitPoints == 9);
		sc.barrelEndAK.position = Vector3.zero;
		Engine.Frame();
		Assert.True(a.GetBool("Shoot"));
		sc.isArmed = false;
		Engine.Frame();
		Assert.False(a.GetBool("Shoot"));
	}

	[Fact]
	public void TapInsideTheRectShootsAZombie()
	{
		var sc = Rig(5, out BotController bot);
		sc.currentWeapon = Weapon.DE;
		sc.transform.position = new Vector3(5, 0, 0);
		var v = Scene.Add<VATSControl>();
		v.sc = sc;
		v.mrect = new Rect(600, 400, 150, 150);
		v.distance = 100;
		v.layerMask = ~0;
		// The click leaves 10 hit points, and the touch then costs one.
		Input.Click(new Vector2(512, 600));
		Engine.Frame();
		Assert.Equal(10, bot.hitPoints);
		Input.Touch(new Vector2(512, 384));
		Engine.Frame();
		Assert.Equal(9, bot.hitPoints);
		// The facing matches a hit at (0,0,5), the near face of the radius-5 sphere. From the
		// shooter at (5,0,0) that point lies along (-5,0,5).
		Assert.True(sc.transform.rotation == Quaternion.LookRotation(new Vector3(-1, 0, 1)));
	}

	[Fact]
	public void WeaponModelsSwap()
	{
		var m = Scene.Add<myWeaponController>();
		GameObject G() => new GameObject("m");
		GameObject[] g = { m.AK_Equiped = G(), m.AK_UnEquiped = G(), m.DE_Equiped = G(), m.DE_UnEquiped = G() };
		string S(string ak, string de)
		{
			m.gameObject.SendMessage(ak);
			m.gameObject.SendMessage(de);
			return string.Join("", System.Array.ConvertAll(g, x => x.activeSelf ? 1 : 0));
		}
		// Each digit is one model's active flag, in the order the models appear in g.
		Assert.Equal("1001", S("EquipAK", "UnEquipdDE"));
		Assert.Equal("0110", S("UnEquipAK", "EquipDE"));
	}

	[Fact]
	public void BulletsFlyAndSpark()
	{
		var g = Scene.Make("b", 0, 5);
		var r = g.AddComponent<Rigidbody>();
		r.useGravity = false;
		g.Sphere(0.1f);
		g.AddComponent<LifetimeDestroyer>();
		var b = g.AddComponent<Bullet>();
		b.fireForce = 10;
		b.sparksPrefab = Fx<ParticleSystem>();
		Scene.Make("w", 0, 5, 3).Sphere(0.5f, true);
		Engine.Frame();
		// Gravity is off, yet the bullet gets a downward speed as well as fireForce along z.
		Assert.True(r.velocity.z == 10 && r.velocity.y < 0);
		Engine.Run(0.5f);
		// Sparks appear near z 2.5, the near face of the wall's trigger at z 3. The bullet is gone
		// by 1.5 s.
		Assert.InRange(Object.FindObjectOfType<ParticleSystem>().transform.position.z, 2.4f, 2.7f);
		Assert.True(g != null);
		Engine.Run(1);
		Assert.True(g == null);
	}

	[Fact]
	public void FuelCountsToTheWin()
	{
		var menu = Scene.Menu();
		var fs = Scene.Add<FuelStats>();
		fs.text = fs.gameObject.AddComponent<GUIText>();
		fs.maxFuelCount = 2;
		fs.Incremet();
		Engine.Frame();
		// The label reads current/max. The second increment reaches maxFuelCount 2 and wins
		// without a frame.
		Assert.Equal("1/2", fs.text.text);
		Assert.False(menu.Won());
		fs.Incremet();
		Assert.True(menu.Won());
	}

	[Fact]
	public void HealthBarCutsAndLosesAtZero()
	{
		var menu = Scene.Menu();
		var bar = Scene.Add<UIHPBar>();
		bar.itex = new Texture2D(4, 1);
		bar.otex = new Texture2D(4, 1);
		for (int x = 0; x < 4; x++)
			bar.itex.SetPixel(x, 0, Color.white);
		Engine.Frame();
		string A() => string.Join("", System.Array.ConvertAll(new[] { 0, 1, 2, 3 }, x => bar.otex.GetPixel(x, 0).a));
		bar.value = 0.5f;
		// Value 0.5 leaves three of the four pixels opaque. Value is clamped to the range 0 to 1;
		// at 0 one pixel stays opaque and the game is lost.
		Assert.Equal("1110", A());
		bar.value = 2;
		Assert.Equal(1, bar.value);
		Assert.False(menu.Lost());
		bar.value = -1;
		Assert.Equal(0, bar.value);
		Assert.Equal("1000", A());
		Assert.True(menu.Lost());
	}

	[Fact]
	public void OutOfBoundsCountsDownToTheLoss()
	{
		var menu = Scene.Menu();
		var b = Scene.Add<Bound>();
		b.gameObject.Sphere(5, true);
		b.UItexture = Scene.Add<UITexture>();
		b.UIlabel = Scene.Add<UILabel>();
		var p = Scene.Make("p");
		p.Sphere().tag = "Player";
		Engine.Run(0.5f);
		Assert.Equal(0.05f, b.UItexture.alpha, 3);
		Assert.Equal("5", b.UIlabel.text);
		p.transform.position = new Vector3(20, 0, 0);
		Engine.Frame();
		Assert.True(b.UItexture.alpha == 0 && b.UIlabel.text == "");
		p.transform.position = Vector3.zero;
		// Leaving the trigger clears the overlay and the label. After returning, the game is still
		// on at 4.8 s and lost by 5.1 s.
		Engine.Run(4.8f);
		Assert.False(menu.Lost());
		Engine.Run(0.3f);
		Assert.True(menu.Lost());
	}
}
