/*
 * Exercises the car scripts in the stub engine: each test builds a small scene with Scene helpers,
 * advances time with Engine.Frame or Engine.Run, feeds Input, and asserts on component state. Car
 * wires the ControlSwitcher rig used by the first two tests. Engine state is static and shared,
 * and the assembly runs tests one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CarTests : SceneTest
{
	/// <summary>
	/// One frame after the press lets the scripts handle it before the caller asserts.
	/// </summary>
	static void Use()
	{
		Input.PressButton("Use");
		Engine.Frame();
	}

	static ControlSwitcher Car(bool animator)
	{
		// Make takes x, y, z: the man starts at x = 9, far outside the radius-1 spawn trigger at z
		// = 3.
		GameObject car = Scene.Make("car"), man = Scene.Make("man", 9), sp = Scene.Make("spawn", 0, 0, 3);
		man.Sphere();
		sp.Sphere(1, true);
		sp.AddComponent<CollisionTrigger>().criteria = new List<Transform> { man.transform };
		car.AddComponent<Rigidbody>();
		car.AddComponent<CarController>();
		car.AddComponent<CarUserControl>().enabled = false;
		// The tests expect this hidden child to be shown while someone drives and hidden again
		// after ExitCar.
		Scene.Make("_Marker", 0, 0, 0, car.transform).SetActive(false);
		CarSwitchUserControl u = Scene.Add<CarSwitchUserControl>();
		ControlSwitcher s = car.AddComponent<ControlSwitcher>();
		s.carSwitchUserControl = u;
		s.spawner = sp.transform;
		s.character = man.AddComponent<ThirdPersonCharacter>();
		s.characterModel = Scene.Make("model");
		s.characterModel.SetActive(false);
		s.buttonUSE = Scene.Add<Button>();
		s.buttonUSE.gameObject.AddComponent<GUITexture>();
		s.flcam = Scene.Add<FreeLookCam>();
		// Chooses the switcher's animation route: an Animator with a Switch flag, or two Animation
		// components sharing one clip.
		if (animator)
		{
			s.anim = car.AddComponent<Animator>();
		}
		else
		{
			s.carAnimation = car.AddComponent<Animation>();
			s.playerAnimation = s.characterModel.AddComponent<Animation>();
			s.carClip = s.playerClip = new AnimationClip { name = "in" };
		}
		return s;
	}

	[Fact]
	public void UseGetsInAndOutNextToTheCarOnly()
	{
		ControlSwitcher s = Car(false);
		Scene.Make("prop", 0, 0, 3).Sphere();
		CarUserControl d = s.GetComponent<CarUserControl>();
		GameObject man = s.character.gameObject;
		// Only the prop stands in the spawn trigger here, so this press must change nothing.
		Use();
		Assert.True(man.activeSelf && !d.enabled && !s.buttonUSE.enabled);
		man.transform.position = s.spawner.position;
		Engine.Frame();
		Assert.True(s.buttonUSE.enabled);
		Use();
		Assert.True(!man.activeSelf && s.characterModel.activeSelf && d.enabled && s.flcam.Target == s.transform);
		Assert.True(s.transform.FindChild("_Marker").gameObject.activeSelf && s.carAnimation.IsPlaying("in"));
		Engine.Frame();
		Assert.True(s.buttonUSE.GetComponent<GUITexture>().enabled);
		Use();
		// Leaving plays the shared clip backwards, at speed -1, on both Animation components.
		Assert.True(!d.enabled && s.carAnimation["in"].speed == -1 && s.playerAnimation["in"].speed == -1);
	}

	[Fact]
	public void ExitEventsPutThePlayerBackAndEnableControlsDrivesOnlyInTheCar()
	{
		ControlSwitcher s = Car(true);
		CarUserControl d = s.GetComponent<CarUserControl>();
		GameObject man = s.character.gameObject, r = Scene.Make("r");
		man.transform.position = s.spawner.position;
		s.gameObject.AddComponent<CarEventCatcher>().switcher = s;
		r.AddComponent<CarExitReciever>().switcher = s;
		// The cycle runs twice, sending the events first to the car's CarEventCatcher and then to
		// the separate CarExitReciever.
		foreach (GameObject g in new[] { s.gameObject, r })
		{
			Engine.Frame();
			Use();
			Assert.True(!man.activeSelf && s.anim.GetBool("Switch") && !d.enabled);
			g.SendMessage("EnableControls");
			Assert.True(d.enabled);
			// From the origin, ExitCar must set the man back on the spawner.
			man.transform.position = Vector3.zero;
			g.SendMessage("ExitCar");
			Assert.True(man.activeSelf && !s.characterModel.activeSelf && s.flcam.Target == man.transform && !d.enabled);
			Assert.True(man.transform.position == s.spawner.position && !s.transform.FindChild("_Marker").gameObject.activeSelf);
			g.SendMessage("EnableControls");
			Assert.False(d.enabled);
		}
	}

	[Fact]
	public void CarStopperBrakesToAStopOnceDrivingIsOff()
	{
		GameObject car = Scene.Make("car");
		Rigidbody b = car.AddComponent<Rigidbody>();
		car.AddComponent<CarController>();
		CarUserControl d = car.AddComponent<CarUserControl>();
		car.AddComponent<CarStopper>().speed = 0.5f;
		b.velocity = b.angularVelocity = Vector3.right;
		// With driving on, nothing slows the car: the stub ground resets y and velocity.y to 0
		// each step, so velocity.x stays 1.
		Engine.Run(1);
		Assert.Equal(1, b.velocity.x);
		d.enabled = false;
		Engine.Run(0.2f);
		Assert.InRange(b.velocity.x, 0.1f, 0.9f);
		Engine.Run(1.8f);
		Assert.True(b.velocity == Vector3.zero && b.angularVelocity == Vector3.zero);
	}

	[Fact]
	public void CarAdviserAdvisesOnceThePlayerIsAtTheCar()
	{
		Scene.Advice();
		GameObject p = Scene.Make("p", 5), a = Scene.Make("a");
		p.Sphere();
		a.Sphere(1, true);
		a.AddComponent<CollisionTrigger>().criteria = new List<Transform> { p.transform };
		a.AddComponent<CarAdviser>();
		// The player at x = 5 is outside the radius-1 trigger; the adviser goes once he stands at
		// the origin.
		Engine.Frame();
		Assert.True(a != null);
		p.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.True(a == null);
	}

	[Fact]
	public void InCarCameraTurnsSlowlyToTheCarsHeading()
	{
		GameObject cam = Scene.Make("cam"), car = Scene.Make("car");
		car.AddComponent<CarController>();
		car.transform.rotation = Quaternion.Euler(20, 90, 0);
		cam.AddComponent<FreeLookCam>().target = car.transform;
		CameraSmoothLookat l = cam.AddComponent<CameraSmoothLookat>();
		l.speed = 50;
		l.delay = 1;
		// The car is pitched 20 degrees and turned 90; the camera has only begun to turn after
		// 0.04 s, and 0.3 s later it matches the heading without the pitch.
		Engine.Run(0.04f);
		Assert.InRange(cam.transform.rotation.eulerAngles.y, 1, 45);
		Engine.Run(0.3f);
		Assert.True(cam.transform.rotation == Quaternion.Euler(0, 90, 0));
	}

	[Fact]
	public void WheelPartsFollowTheSpringTheWheelModelAndTheSteering()
	{
		GameObject car = Scene.Make("car");
		car.AddComponent<Rigidbody>();
		CarController cc = car.AddComponent<CarController>();
		Wheel w = Scene.Add<Wheel>();
		w.car = cc;
		w.wheelModel = Scene.Make("model", 1, 0, 1, car.transform).transform;
		Mudguard m = Scene.Make("m", 1, 1, 1, car.transform).AddComponent<Mudguard>();
		Suspension s = Scene.Make("s", 2, 0, 0, car.transform).AddComponent<Suspension>();
		WheelRotator r = Scene.Make("r", 3, 0, 0, car.transform).AddComponent<WheelRotator>();
		m.wheel = s.wheel = r.wheel = w;
		Engine.Frame();
		cc.Move(1, 0);
		w.suspensionSpringPos = 0.5f;
		// Spring and model both move up 0.5, so the mudguard goes from y = 1 to 1.5 and the other
		// parts from local y = 0 to 0.5; full steer reads as 25 degrees.
		w.wheelModel.position = new Vector3(1, 0.5f, 1);
		Engine.Run(0.04f);
		Quaternion steer = Quaternion.Euler(0, 25, 0);
		Assert.True(m.transform.position == new Vector3(1, 1.5f, 1) && m.transform.localRotation == steer);
		Assert.True(s.transform.localPosition == new Vector3(2, 0.5f, 0) && r.transform.localPosition == new Vector3(3, 0.5f, 0));
		Assert.True(r.transform.localRotation == steer);
	}

	[Fact]
	public void SkidTrailCutLooseStaysThenFadesAndGoes()
	{
		GameObject g = Scene.Make("trail", 0, 0, 0, Scene.Make("car").transform);
		Renderer r = g.AddComponent<Renderer>();
		SkidTrail t = g.AddComponent<SkidTrail>();
		void Set(string f, float v) => typeof(SkidTrail).GetField(f, (System.Reflection.BindingFlags)36).SetValue(t, v);
		Set("persistTime", 1);
		Set("fadeDuration", 2);
		Engine.Run(5);
		g.transform.parent = null;
		// Cut loose at t = 0, the trail keeps alpha 1 through its 1 s persist time, is about half
		// faded at 2 s (one second into its 2 s fade), and is gone by 3.2 s.
		Engine.Run(0.9f);
		Assert.Equal(1, r.material.color.a);
		Engine.Run(1.1f);
		Assert.InRange(r.material.color.a, 0.4f, 0.6f);
		Engine.Run(1.2f);
		Assert.True(g == null);
	}

	[Fact]
	public void BallRollsCameraRelativeAndFlatAndJumps()
	{
		// Yaw 90 turns the camera's flat forward to +x and its right to -z, so both axes at 1 give
		// x equal to -z; that holds only if the 30-degree pitch is flattened out.
		Scene.MainCamera().transform.rotation = Quaternion.Euler(30, 90, 0);
		GameObject g = Scene.Make("ball");
		Rigidbody b = g.AddComponent<Rigidbody>();
		g.AddComponent<Ball>();
		g.AddComponent<BallUserControl>();
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		Assert.True(b.velocity.x > 0);
		Assert.Equal(b.velocity.x, -b.velocity.z, 4);
		Input.PressButton("Jump");
		Engine.Run(0.06f);
		Assert.True(g.transform.position.y > 0);
	}
}
