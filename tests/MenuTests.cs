/*
 * Runs the menu, HUD, tutorial and settings scripts in scenes built for each test, stepping frames
 * through Engine and reading components, the GUI call log and AppSettings. Set changes the UI
 * culture, rewrites the Banner flag in the AppSettings.xml beside the test binaries, and reruns
 * AppSettings' static constructor. Tests that call Set end with Set(os) in a finally block,
 * because the culture and the rewritten file outlast the test.
 */
using System.Globalization;
using System.IO;
using System.Reflection.Emit;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static TutorialStage;

public class MenuTests : SceneTest
{
	static readonly string os = CultureInfo.CurrentUICulture.Name;

	// Sets language and Banner, then reruns AppSettings' static constructor.
	static (bool, string, SystemLanguage, float) Set(string culture, bool banner = false)
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		string f = System.AppContext.BaseDirectory + "Resources/AppSettings.xml";
		// The lookbehind replaces only the word after <Banner> and keeps the rest of the XML. The
		// file on disk changes, so callers must restore it.
		File.WriteAllText(f, Regex.Replace(File.ReadAllText(f), "(?<=<Banner>)\\w+", banner ? "true" : "false"));
		// A static constructor normally runs once per type, so a dynamic method owned by
		// AppSettings calls its TypeInitializer to make it read the culture and the file again.
		var d = new DynamicMethod("", null, null, typeof(AppSettings));
		var il = d.GetILGenerator();
		il.Emit(OpCodes.Call, typeof(AppSettings).TypeInitializer);
		il.Emit(OpCodes.Ret);
		d.Invoke(null, null);
		return (AppSettings.Banner, AppSettings.Boundle, AppSettings.Language, AppSettings.ScreenHeight);
	}

	[Fact]
	public void MiniMapFollowsTheCameraTargetSmoothly()
	{
		Transform t = Scene.Make("t", 3, 7, 4).transform;
		Scene.Add<FreeLookCam>().target = t;
		MiniMap m = Scene.Add<MiniMap>(0, 50);
		m.tex = new Texture2D(1, 1) { name = "map" };
		Engine.Frame();
		t.position = new Vector3(13, 7, 4);
		Engine.Frame();
		// The target moves from x 3 to 13, and after one frame the map is only part way there. One
		// more second puts it over the target's x and z at its own height of 50.
		float x = m.transform.position.x;
		Engine.Run(1);
		Assert.True(x > 3 && x < 12);
		Assert.Equal(new Vector3(13, 50, 4), m.transform.position);
		Assert.Contains("DrawTexture 0 0 512 384 map", GUI.Drawn);
	}

	[Fact]
	public void MarkerHoversAboveItsTargetOrParentWithYawOnly()
	{
		Transform car = Scene.Make("car", 1, 2, 3).transform;
		car.rotation = Quaternion.Euler(30, 90, 10);
		// Marker a follows its parent car and marker b follows its target field. Both must sit 25
		// above the car at y 27, keeping the yaw and dropping the 30 pitch and 10 roll.
		var a = Scene.Make("m", parent: car).AddComponent<MiniMap_Marker>();
		var b = Scene.Add<MiniMap_Marker>();
		b.target = car;
		Engine.Frame();
		foreach (var m in new[] { a, b })
		{
			Assert.Equal(new Vector3(1, 27, 3), m.transform.position);
			Assert.Equal(Quaternion.Euler(0, 90, 0), m.transform.rotation);
		}
	}

	[Fact]
	public void SettingsComeFromTheFileAndTheSystemLanguage()
	{
		try
		{
			// Russian culture gives Russian and the full 768 height. With Banner on, a French
			// culture gives English and the height scaled by 0.84.
			Assert.Equal((false, "com.example.zombies", SystemLanguage.Russian, 768f), Set("ru-RU"));
			Assert.Equal((true, "com.example.zombies", SystemLanguage.English, 768 * 0.84f), Set("fr-FR", true));
		}
		finally
		{
			Set(os);
		}
	}

	[Fact]
	public void BannerRaisesTheWidgetsOnlyWithABanner()
	{
		UIWidget menu = Scene.Add<UIWidget>(), banner = Scene.Add<UIWidget>(), user = Scene.Add<UIWidget>();
		(bool, int, int, int) Setup(bool on)
		{
			Set(os, on);
			GameObject g = Scene.Make("b");
			// Unity defers a component's startup on an inactive object, so the four fields are
			// assigned before activation runs BannerSetup.
			g.SetActive(false);
			var b = g.AddComponent<BannerSetup>();
			(b.menuWidget, b.bannerWidget, b.userWidget, b.uiRoot) = (menu, banner, user, Scene.Add<UIRoot>());
			g.SetActive(true);
			return (banner.gameObject.activeSelf, menu.bottomAnchor.absolute, user.bottomAnchor.absolute,
				banner.topAnchor.absolute);
		}
		banner.gameObject.SetActive(false);
		try
		{
			Assert.Equal((true, 115, 115, 115), Setup(true));
			// The first call left these same widgets at 115 and they now read 0, so turning Banner
			// off also resets the anchors.
			Assert.Equal((false, 0, 0, 0), Setup(false));
		}
		finally
		{
			Set(os);
		}
	}

	[Fact]
	public void AdviceIsInTheSettingsLanguageAndStaysHidden()
	{
		const string key = "Collect all fuel!!";
		try
		{
			Set("ru-RU");
			Assert.Equal("Соберите всё топливо!!", Localizator.GetString(key));
			TutorialMac a = Scene.Advice();
			Engine.Frame();
			a.GotFuel();
			Engine.Frame();
			Assert.False(a.adviserText.enabled || a.adviserTexture.enabled);
			Set("en-US");
			Assert.Equal(key, Localizator.GetString(key));
		}
		finally
		{
			Set(os);
		}
	}

	[Fact]
	public void TutorialFreesTheControlsStepByStep()
	{
		Scene.MainCamera();
		// Each control gets an object with a disabled GUITexture. When T is GUITexture that
		// texture is returned; otherwise T is added beside it.
		T G<T>() where T : Component
		{
			GameObject g = Scene.Make("g");
			g.AddComponent<GUITexture>().enabled = false;
			return g.GetComponent<T>() ?? g.AddComponent<T>();
		}
		GameObject p = Scene.Make("p");
		p.AddComponent<Animator>();
		var sc = p.AddComponent<ShootController>();
		var wc = p.AddComponent<WeaponController>();
		(wc.shootController, wc.buttonAK, wc.buttonDE) = (sc, G<Button>(), G<Button>());
		(wc.transformAK, wc.transformDE) = (Scene.Make("ak").transform, Scene.Make("de").transform);
		GameObject z = Scene.Make("z", 50);
		z.AddComponent<Animator>();
		z.AddComponent<Wandering>();
		z.AddComponent<AttackClause>();
		z.AddComponent<Rigidbody>();
		z.Sphere();
		var bot = z.AddComponent<BotController>();
		bot.enabled = false;
		z.AddComponent<RagdollController>();
		Joystick move = G<Joystick>(), look = G<Joystick>();
		var t = Scene.Add<Tutorial>();
		(t.arrow, t.background, t.moveJoystick, t.lookJoystick) = (G<GUITexture>(), G<GUITexture>(), move, look);
		(t.ButtonDE, t.sc, t.zombie) = (wc.buttonDE, sc, bot);
		(TutorialStage, bool, bool, bool, bool, bool) Got() => (t.currentStage, move.enabled || move.guiTexture.enabled,
			look.enabled && look.guiTexture.enabled, t.background.enabled, t.arrow.enabled, bot.enabled);
		// In Got, move counts as on if the joystick or its texture is enabled, and look only if
		// both are. At 4.9 s only the background shows; by 5.1 s the arrow is at least 32 pixels
		// wide.
		Engine.Run(4.9f);
		Assert.Equal((WaitingForPistolEquip, false, false, true, false, false), Got());
		Engine.Run(0.2f);
		Assert.True(t.arrow.enabled && t.arrow.pixelInset.width >= 32);
		wc.isAvailableDE = wc.listenerDE = true;
		Engine.Frame();
		// DoEquipDE is the animation event that completes the pistol equip, which frees the look
		// joystick and wakes the zombie.
		p.SendMessage("DoEquipDE");
		Engine.Frame();
		Assert.Equal((WaitingForKill, false, true, false, false, true), Got());
		Engine.Frame();
		bot.GetKilled();
		Engine.Frame();
		Assert.Equal((WaitingForTransport, true), (t.currentStage, move.enabled));
		p.SetActive(false);
		Engine.Frame();
		// Deactivating the player, after the kill freed movement, ends the tutorial in Done and
		// disables it.
		Assert.False(t.enabled || t.currentStage != Done);
	}

	[Fact]
	public void TerrainSlidersShowAndSetTheTerrain()
	{
		Terrain t = Scene.Add<Terrain>();
		(t.detailObjectDensity, t.detailObjectDistance, t.treeDistance, t.treeCrossFadeLength, t.heightmapPixelError) =
			(1, 2, 3, 4, 5);
		Scene.Add<TerrainControls>();
		Engine.Frame();
		Assert.Contains("Box dDen: 1 dDist: 2 TreeDist: 3 fadeLen: 4 pixelErr: 5", GUI.Drawn);
		// Index 2 is the third slider, the tree distance, and the new value takes effect on the
		// next frame.
		GUILayout.SetSlider(2, 300);
		Engine.Frame();
		Assert.Equal(300, t.treeDistance);
	}

	[Fact]
	public void HierarchyListingNamesEveryObjectBelow()
	{
		Transform r = Scene.Make("r").transform;
		Scene.Make("b", parent: Scene.Make("a", parent: r).transform);
		Scene.Make("c", parent: r);
		var h = r.gameObject.AddComponent<heirarcygetter>();
		Engine.Frame();
		// Names are listed depth-first, each parent before its children and each name followed by
		// a newline.
		Assert.Equal("r\na\nb\nc\n", h.o);
	}

	[Fact]
	public void TaskTimeLeftIsDueTimeLessNow()
	{
		var t = Scene.Add<Task>();
		t.dueTime = 10;
		Engine.Run(4);
		Assert.Equal(6, t.timeLeft, 3);
	}
}
