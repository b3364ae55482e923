using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each test starts from an empty scene, as a level load does.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
	}
}

/// <summary>
/// Builds the least scene a test needs, as the game's scenes join the scripts.
/// </summary>
static class Scene
{
	public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	public static T Add<T>(float x = 0, float y = 0, float z = 0) where T : Component =>
		Make(typeof(T).Name, x, y, z).AddComponent<T>();

	public static SphereCollider Sphere(this GameObject g, float radius = 0.5f, bool trigger = false)
	{
		var c = g.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	public static Camera MainCamera(float x = 0, float y = 0, float z = 0)
	{
		Camera c = Add<Camera>(x, y, z);
		c.tag = "MainCamera";
		return c;
	}

	public static NGameMenu Menu()
	{
		NGameMenu menu = Add<NGameMenu>();
		menu.lostPanel = Add<UIWidget>();
		menu.wonPanel = Add<UIWidget>();
		menu.lostPanel.gameObject.SetActive(false);
		menu.wonPanel.gameObject.SetActive(false);
		return menu;
	}

	public static bool Lost(this NGameMenu menu) => menu.lostPanel.gameObject.activeSelf && Time.timeScale == 0;
	public static bool Won(this NGameMenu menu) => menu.wonPanel.gameObject.activeSelf && Time.timeScale == 0;

	public static TutorialMac Advice()
	{
		TutorialMac advice = Add<TutorialMac>();
		advice.adviserText = advice.gameObject.AddComponent<GUIText>();
		advice.adviserTexture = advice.gameObject.AddComponent<GUITexture>();
		return advice;
	}

	/// <summary>
	/// The clip of a one-shot sound still in the scene.
	/// </summary>
	public static string Sound()
	{
		AudioSource source = Object.FindObjectOfType<AudioSource>();
		return source ? source.clip.name : null;
	}
}

/// <summary>
/// Hears the one-shot sound of each frame, which goes at the frame's end.
/// </summary>
class Ears : MonoBehaviour
{
	public readonly List<string> heard = new List<string>();

	void LateUpdate()
	{
		string sound = Scene.Sound();
		if (sound != null)
		{
			heard.Add(sound);
		}
	}
}
