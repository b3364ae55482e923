/*
 * Tests the enemy AI and its helper scripts in stub scenes. Enemy<T> builds an enemy with a bullet
 * prefab, a zone that already sees the player, a child limb body, and a player 10 units away along
 * -z. It fills every field while the objects are inactive and activates the enemy last.
 */
using UnityEngine;
using Xunit;
using S = EnemyAI.EnemyAIState;

public class EnemyTests : SceneTest
{
	Transform player;

	T Enemy<T>(float y = 0) where T : EnemyAI
	{
		GameObject g = Scene.Make("enemy", 0, y), b = Scene.Make("bullet");
		// Both objects stay inactive while fields are set; the bullet is handed over as
		// bulletPrefab.
		g.SetActive(false);
		b.SetActive(false);
		b.AddComponent<Rigidbody>().useGravity = false;
		b.AddComponent<TPBullet>().speed = 9;
		g.AddComponent<Animation>();
		g.AddComponent<WaypointProgressTracker>();
		Scene.Make("zone", 0, y, 0, g.transform).AddComponent<EnemyAIVisibleZone>().canSeePlayer = true;
		// The first test expects this limb to be kinematic while the enemy lives and not once it
		// dies.
		Scene.Make("limb", 0, y, 0, g.transform).AddComponent<Rigidbody>();
		T e = g.AddComponent<T>();
		e.playerTransform = player = Scene.Make("player", 0, y, -10).transform;
		e.bulletPrefab = b;
		e.bulletSpawnPosition = g.transform;
		e.accuracy = 0.5f;
		e.combatStopingDistance = 3;
		AnimationClip C(string n) => new AnimationClip { name = n };
		if (e is EnemyFlyingAI f)
		{
			f.flySpeed = 5;
			f.lookSpeed = 50;
			f.rigidbody.useGravity = false;
		}
		// Only subclasses get clips, set through dynamic; the ground test expects one of the three
		// shoot clips to be playing.
		if (typeof(T) != typeof(EnemyAI))
		{
			dynamic d = e;
			d.idle = C("idle");
			d.run = C("run");
			d.shoot = new[] { C("s0"), C("s1"), C("s2") };
		}
		g.SetActive(true);
		return e;
	}

	[Fact]
	public void EnemyShootsAtTheSeenPlayerAndDiesAtZeroHealth()
	{
		EnemyAI e = Enemy<EnemyAI>();
		e.canShoot = true;
		Rigidbody limb = e.GetComponentsInChildren<Rigidbody>()[0];
		// Health starts at 100: 30 damage leaves 70, and setting 500 later reads back 100, so the
		// setter caps it.
		Engine.Run(2.1f);
		e.DealDamage(30);
		Assert.Equal(70, e.health);
		Assert.Equal(S.SeekForPlayer, e.currentState);
		Engine.Frame();
		Assert.Equal(S.Shoot, e.currentState);
		// Facing -z means facing the player at z = -10.
		Assert.True(e.transform.forward == -Vector3.forward);
		Engine.Run(0.34f);
		TPBullet b = Object.FindObjectOfType<TPBullet>();
		// At accuracy 0.5 the shot lands within 0.87 of a point one unit above the player's
		// position.
		Assert.InRange((b.target - player.position - Vector3.up).magnitude, 0, 0.87f);
		Assert.Equal(S.SeekForPlayer, e.currentState);
		while (e.currentState != S.Shoot)
		{
			Engine.Frame();
		}
		e.health = 500;
		Assert.Equal(100, e.health);
		Assert.True(limb.isKinematic);
		e.DealDamage(200);
		Assert.Equal(0, e.health);
		Assert.False(limb.isKinematic);
		Engine.Run(0.4f);
		Assert.Equal(S.Die, e.currentState);
		Engine.Run(4.6f);
		Assert.True(e == null);
	}

	[Fact]
	public void GroundEnemyPatrolsThenWalksUpAndShoots()
	{
		EnemyAIGround e = Enemy<EnemyAIGround>();
		e.canShoot = true;
		e.patrolStopingDistance = 1;
		Transform wp = Scene.Make("wp", 0, 0, 20).transform;
		e.GetComponent<WaypointProgressTracker>().waypoints = new[] { wp };
		NavMeshAgent a = e.GetComponent<NavMeshAgent>();
		Animation an = e.GetComponent<Animation>();
		// The enemy stands still for about three seconds, then walks toward the waypoint at z = 20
		// with the patrol stopping distance.
		Engine.Run(2.9f);
		Assert.Equal(0, e.transform.position.z);
		Engine.Run(0.2f);
		Assert.True(e.transform.position.z > 0 && a.destination == wp.position && a.stoppingDistance == 1);
		Assert.Equal(3.5f, an["run"].weight, 3);
		Assert.Equal(0.5f, an["idle"].weight);
		e.DealDamage(1);
		// The 200-frame limit turns a chase that never reaches Shoot into a failed assert rather
		// than a hang.
		for (int i = 0; i < 200 && e.currentState != S.Shoot; i++)
		{
			Engine.Frame();
		}
		// It stops at combatStopingDistance, 3 units from the player.
		Assert.Equal(3, Vector3.Distance(e.transform.position, player.position), 3);
		Assert.Equal(0, a.speed);
		Assert.Contains(e.shoot, c => an.IsPlaying(c.name));
		e.DealDamage(100);
		Assert.False(an.enabled || a.enabled);
	}

	[Fact]
	public void FlyingEnemyStopsNearThePlayerFliesOnAndDropsWhenDead()
	{
		EnemyFlyingAI f = Enemy<EnemyFlyingAI>(5);
		// The test relies on zero damage alerting it: it comes to rest 2.8 to 3 units from the
		// player, then chases at flySpeed 5 once he moves off.
		f.DealDamage(0);
		Engine.Run(2);
		Assert.True(f.rigidbody.velocity == Vector3.zero);
		Assert.InRange(Vector3.Distance(f.transform.position, player.position), 2.8f, 3);
		player.position += -Vector3.forward * 10;
		Engine.Run(0.04f);
		Assert.Equal(-5, f.rigidbody.velocity.z, 3);
		f.DealDamage(100);
		// Once dead, it falls onto the stub's ground plane at y = 0.
		Engine.Run(2);
		Assert.Equal(0, f.transform.position.y);
	}

	[Fact]
	public void SightSeesAnUnblockedPlayerOnly()
	{
		EnemyAIVisibleZone lone = Scene.Add<EnemyAIVisibleZone>();
		EnemyAI e = Scene.Add<EnemyAI>();
		EnemyAIVisibleZone z = Scene.Make("zone", 0, 0, 0, e.transform).AddComponent<EnemyAIVisibleZone>();
		// Any ray starting inside this radius-10 sphere passes through it in the stub, so only the
		// radius-1 wall at z = 2.5 can hide the player at z = 5.
		z.gameObject.Sphere(10, true);
		z.mask = ~0;
		z.multiplyer = 3;
		z.density = 0.5f;
		z.canSeePlayer = true;
		GameObject p = Scene.Make("player", 0, 0, 5), w = Scene.Make("wall", 0, 0, 2.5f);
		p.tag = "Player";
		p.Sphere();
		w.Sphere(1);
		Engine.Frame();
		// A zone with no enemy as parent is expected to switch itself off.
		Assert.False(lone.enabled || z.canSeePlayer);
		Assert.Equal(S.Idle, e.currentState);
		w.SetActive(false);
		Engine.Frame();
		Assert.True(z.canSeePlayer);
		Assert.Equal(S.SeekForPlayer, e.currentState);
		p.transform.position = -Vector3.forward * 50;
		// Moved out to z = -50, the player stays seen for 0.4 s and is lost by 0.5 s.
		Engine.Run(0.4f);
		Assert.True(z.canSeePlayer);
		Engine.Run(0.1f);
		Assert.False(z.canSeePlayer);
	}

	[Fact]
	public void LampShowsTheEnemyState()
	{
		EnemyAI e = Scene.Add<EnemyAI>();
		Light l = Scene.Make("lamp", 0, 0, 0, e.transform).AddComponent<EnemyAIIndicator>().GetComponent<Light>();
		// Clearing the color shows that the lamp writes white itself while the enemy idles.
		l.color = default;
		Engine.Frame();
		Assert.Equal(Color.white, l.color);
		e.DealDamage(1);
		Engine.Frame();
		Assert.Equal(Color.red, l.color);
		e.DealDamage(100);
		Engine.Frame();
		Assert.False(l.enabled);
	}

	[Fact]
	public void BulletFliesAtItsTargetAndHurtsTheEnemyItHits()
	{
		EnemyAI e = Scene.Add<EnemyAI>();
		e.gameObject.Sphere();
		TPBullet Shot(float x, Vector3 t)
		{
			TPBullet b = Scene.Add<TPBullet>(x, 0, 5);
			b.gameObject.AddComponent<Rigidbody>().useGravity = false;
			b.gameObject.Sphere(0.1f, true);
			b.startParticles = b.gameObject.AddComponent<ParticleSystem>();
			b.target = t;
			b.speed = 10;
			b.damage = 30;
			return b;
		}
		// One bullet starts 5 units in front of the enemy and aims at it, so at speed 10 it hits
		// within the second; the other aims away and is gone within 5 s.
		TPBullet hit = Shot(0, Vector3.zero), miss = Shot(5, Vector3.one * 9);
		Engine.Frame();
		Assert.True(hit.rigidbody.velocity == -Vector3.forward * 10 && hit.transform.forward == -Vector3.forward);
		Assert.True(hit.startParticles.isPlaying);
		Engine.Run(1);
		Assert.Equal(70, e.health);
		Assert.True(hit == null && miss != null);
		Engine.Run(4);
		Assert.True(miss == null);
	}
}
