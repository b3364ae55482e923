// Stand-in for the Unity engine's camera, screen, input devices, application, time and log: not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
		public float fieldOfView = 60;

		/// <summary>
		/// The first active, enabled camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.All<Camera>())
				{
					if (c.enabled && c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = MathF.Tan(fieldOfView * MathF.PI / 360f);
			var direction = new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height,
				(position.y / Screen.height * 2 - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool showCursor;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode
	{
		None,
		T
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>
	/// The device stand-in: the host presses, and what it presses for one frame is cleared at the frame's end.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool clicked;

		public static Vector3 mousePosition { get; private set; }
		public static UnityEngine.Touch[] touches { get; private set; } = new UnityEngine.Touch[0];
		public static int touchCount => touches.Length;

		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// Only button 0 can report a click in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

		public static void PressButton(string buttonName)
		{
			held.Add(buttonName);
			down.Add(buttonName);
		}

		public static void ReleaseButton(string buttonName) => held.Remove(buttonName);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void PressKey(KeyCode key) => keys.Add(key);

		public static void Click(Vector2 position)
		{
			clicked = true;
			mousePosition = position;
		}

		public static void Touch(params Vector2[] positions)
		{
			touches = Array.ConvertAll(positions, p => new UnityEngine.Touch { position = p });
		}

		internal static void EndFrame()
		{
			down.Clear();
			keys.Clear();
			clicked = false;
			touches = new UnityEngine.Touch[0];
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public enum SystemLanguage
	{
		Unknown,
		English,
		Russian
	}

	public static class Application
	{
		/// <summary>
		/// Always false here, unlike Unity, which gives true when run in the Editor.
		/// </summary>
		public static bool isEditor => false;

		/// <summary>
		/// From the process's UI culture; Unknown where SystemLanguage has no such name.
		/// </summary>
		public static SystemLanguage systemLanguage =>
			Enum.TryParse(new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName, out SystemLanguage l)
				? l : SystemLanguage.Unknown;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time => (float)Engine.now;
		public static float timeSinceLevelLoad => time;
		/// <summary>
		/// A fixed 0.02 s scaled by timeScale, where Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);

		/// <summary>
		/// Draws nothing here, where Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}
}
