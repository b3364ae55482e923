// Stand-in for the Unity engine's assets, sound, coroutine waits and script attributes: not the real engine.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>
		/// The file Resources/path.* beside the running assembly: .xml or .txt gives a TextAsset, .wav an AudioClip.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			foreach (string text in new[] { ".xml", ".txt" })
			{
				if (File.Exists(file + text))
				{
					return new TextAsset { name = name, text = File.ReadAllText(file + text) };
				}
			}
			return File.Exists(file + ".wav") ? new AudioClip { name = name } : null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var g = new GameObject("One shot audio");
			g.transform.position = position;
			AudioSource source = g.AddComponent<AudioSource>();
			source.clip = clip;
			source.isPlaying = true;
			// Destroyed at once here, where Unity keeps the one-shot object until the clip has
			// played.
			Object.Destroy(g);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// min and max are dropped here; Unity's attribute keeps them for the Inspector.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}
}
