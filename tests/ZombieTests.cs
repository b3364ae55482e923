/*
 * Tests the zombie scripts: wandering and chasing, attacks, the bot's far-clip AI switch and its
 * death, the ragdoll, the spawner and the leaper. Zombie builds an inactive zombie with every
 * component and one limb, then activates it. Results come from component flags, the animator, the
 * sounds left in the scene and the menu's loss state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZombieTests : SceneTest
{
	static GameObject Zombie(Transform target = null)
	{
		GameObject z = Scene.Make("zombie");
		// The zombie stays inactive while it is built, so no component starts before the others
		// and the target exist.
		z.SetActive(false);
		z.AddComponent<Rigidbody>();
		z.Sphere();
		z.AddComponent<Animator>();
		z.AddComponent<Wandering>().target = target;
		z.AddComponent<AttackClause>();
		z.AddComponent<BotController>();
		z.AddComponent<RagdollController>().isRbodyOnRoot = true;
		GameObject limb = Scene.Make("limb", 0, 1, 0, z.transform);
		limb.AddComponent<Rigidbody>();
		limb.Sphere(0.2f);
		z.SetActive(true);
		return z;
	}

	[Fact]
	public void WanderingRoamsNearItsStartAndChasesItsTargetOnlyWhileActive()
	{
		GameObject t = Scene.Make("player", 30);
		Wandering w = Scene.Add<Wandering>(5, 0, 5);
		w.gameObject.AddComponent<Rigidbody>();
		w.target = t.transform;
		w.wanderingRadius = 3;
		// Home allows a margin over wanderingRadius 3 around the start point (5,0,5).
		bool Home() => Vector3.Distance(w.destinationVector, new Vector3(5, 0, 5)) < 4.25f;
		Engine.Run(1);
		Assert.True(Home() && w.transform.position != new Vector3(5, 0, 5));
		w.isAimed = true;
		Engine.Frame();
		Assert.Equal(t.transform.position, w.destinationVector);
		// With the target inactive, the zombie drops the chase and picks points near home again.
		t.SetActive(false);
		Engine.Frame();
		Assert.True(Home());
	}

	[Fact]
	public void ZombieAttacksAndChasesNearItsTargetAndHurtsOnlyWithinReachIn3D()
	{
		Scene.MainCamera();
		UIHPBar bar = Scene.Add<UIHPBar>();
		bar.itex = bar.otex = new Texture2D(1, 1);
		Transform p = Scene.Make("player", 0, 2, 0.3f).transform;
		GameObject z = Zombie(p);
		Engine.Frame();
		Assert.True(z.GetComponent<Animator>().GetBool("Attack") && z.GetComponent<Wandering>().isAimed);
		z.SendMessage("DoAttackPlayer");
		Assert.Equal("blood hit", Scene.Sound());
		Assert.Equal(1, bar.value);
		// The first bite plays its sound but leaves the bar at 1, because the player is 2 units
		// higher. At the same height the bite takes 0.1.
		p.position = new Vector3(0, 0, 0.3f);
		z.SendMessage("DoAttackPlayer");
		Assert.Equal(0.9f, bar.value, 3);
	}

	[Fact]
	public void BotRunsItsAiWithinTheFarClipAndDiesOfHitsOrACar()
	{
		Camera cam = Scene.MainCamera(0, 0, 1001);
		Ears ears = cam.gameObject.AddComponent<Ears>();
		GameObject z = Zombie(), z2 = Zombie();
		BotController bot = z.GetComponent<BotController>();
		bot.hitPoints = 2;
		Engine.Frame();
		// A camera at z 1001 is beyond Unity's default far clip of 1000, so Wandering stays off
		// until the camera moves closer.
		Assert.False(z.GetComponent<Wandering>().enabled);
		cam.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.True(z.GetComponent<Wandering>().enabled);
		bot.GetDamage();
		Assert.True(bot.isAlive);
		bot.GetDamage();
		Assert.False(bot.isAlive);
		// A body on the Vehicle layer that overlaps z2 kills it, and the camera's Ears hear the
		// zombie sound.
		z2.transform.position = new Vector3(9, 0, 0);
		GameObject car = Scene.Make("car", 9, 0, 0.5f);
		car.layer = LayerMask.NameToLayer("Vehicle");
		car.AddComponent<Rigidbody>();
		car.Sphere();
		Engine.Frame();
		Assert.False(z2.GetComponent<BotController>().isAlive);
		Assert.Contains("Zombie", ears.heard);
	}

	[Fact]
	public void RagdollFreesTheLimbsOnDeathAndRemovesTheBody()
	{
		Scene.MainCamera();
		GameObject z = Zombie();
		RagdollController rd = z.GetComponent<RagdollController>();
		rd.destroyBodies = true;
		Rigidbody root = z.GetComponent<Rigidbody>(), limb = z.transform.GetChild(0).rigidbody;
		// Until death the limbs are kinematic triggers, and only the root body is physical.
		Assert.True(limb.isKinematic && limb.collider.isTrigger && !root.isKinematic);
		Engine.Frame();
		rd.DoDie();
		Assert.False(z.GetComponent<BotController>().enabled || z.GetComponent<Wandering>().enabled || limb.isKinematic ||
			limb.collider.isTrigger || root.collider.enabled);
		Assert.True(root.isKinematic);
		// After one second the limbs are on the ignore layer, and by five seconds the body is
		// destroyed.
		Engine.Run(1);
		Assert.True(z != null && limb.gameObject.layer == LayerMask.NameToLayer("VehicleIgnoreCollision"));
		Engine.Run(4);
		Assert.True(z == null);
	}

	[Fact]
	public void SpawnerWakesItsZombiesOnceTriggeredAndGoes()
	{
		Transform p = Scene.Make("player", 0, 0, 9).transform;
		p.gameObject.Sphere();
		ZombieSpawner s = Scene.Add<ZombieSpawner>();
		s.gameObject.Sphere(1, true);
		GameObject z = Scene.Make("zombie", 0, 0, 0, s.transform);
		z.SetActive(false);
		s.zombies = new[] { z };
		s.trigger = s.gameObject.AddComponent<CollisionTrigger>();
		s.trigger.criteria = new List<Transform> { p };
		// At z 9 the player is outside the spawner's unit trigger. Stepping in wakes and detaches
		// the zombie and removes the spawner.
		Engine.Run(0.1f);
		Assert.False(z.activeSelf);
		p.position = Vector3.zero;
		Engine.Run(0.1f);
		Assert.True(z != null && z.activeInHierarchy && z.transform.parent == null && s == null);
	}

	[Fact]
	public void LeaperWarnsByDistanceThenLeapsScreamingAndLoses()
	{
		NGameMenu menu = Scene.Menu();
		Ears ears = Scene.Add<Ears>();
		Transform p = Scene.Make("player").transform;
		GameObject j = Scene.Make("jumper", 0, 0, 15);
		CharacterController cc = j.AddComponent<CharacterController>();
		Animator an = j.AddComponent<Animator>();
		JumpClause jc = j.AddComponent<JumpClause>();
		jc.target = p;
		jc.timeScale = 2;
		jc.stressfulLength = 1;
		// While far away, the leaper sets the time scale to 2 and plays the stressful warning
		// three times in 1.5 s. At 10 units it plays near once.
		Engine.Run(1.5f);
		Assert.Equal(2, Time.timeScale);
		Assert.Equal(new[] { "stressful", "stressful", "stressful" }, ears.heard);
		j.transform.position = new Vector3(0, 0, 10);
		Engine.Run(1);
		Assert.Single(ears.heard, "near");
		j.transform.position = new Vector3(0, 0, 3);
		Engine.Frame();
		// At 3 units the leaper starts the jump and turns off its controller. The jump moves it
		// toward the player, facing -z.
		Assert.True(an.GetBool("Jump") && !cc.enabled);
		an.Play("Jump");
		Engine.Frame();
		Assert.True(j.transform.position.z < 3 && j.transform.forward.z < -0.99f);
		// The scream comes once, and the game is lost.
		Engine.Run(0.5f);
		Assert.Single(ears.heard, "scream");
		Assert.True(menu.Lost());
	}
}
