// Stand-in for the Unity engine's renderer and GUI: nothing is drawn, each GUI call is recorded in GUI.Drawn. Not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>
		/// One line for each GUI call of the last OnGUI pass.
		/// </summary>
		public static readonly List<string> Drawn = new List<string>();

		public static void DrawTexture(Rect position, Texture image)
		{
			Drawn.Add(string.Join(" ", "DrawTexture", position.x, position.y, position.width, position.height, image.name));
		}
	}

	public static class GUILayout
	{
		static readonly Dictionary<int, float> sliders = new Dictionary<int, float>();
		static int slider;

		/// <summary>
		/// The host moves the pass's slider at index (counted from 0) to value for the next pass.
		/// </summary>
		public static void SetSlider(int index, float value) => sliders[index] = value;

		internal static void EndPass()
		{
			sliders.Clear();
			slider = 0;
		}

		public static void BeginArea(Rect screenRect) => GUI.Drawn.Add("BeginArea");
		public static void EndArea() => GUI.Drawn.Add("EndArea");
		public static void EndScrollView() => GUI.Drawn.Add("EndScrollView");
		public static void Box(string text) => GUI.Drawn.Add("Box " + text);

		/// <summary>
		/// The position comes back unchanged, unlike Unity, where the call returns the position
		/// after the user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition)
		{
			GUI.Drawn.Add("BeginScrollView");
			return scrollPosition;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue)
		{
			if (sliders.TryGetValue(slider++, out float moved))
			{
				value = moved;
			}
			GUI.Drawn.Add("HorizontalSlider " + value);
			return value;
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public class Terrain : Behaviour
	{
		public float detailObjectDensity;
		public float detailObjectDistance;
		public float treeDistance;
		public float treeCrossFadeLength;
		public float heightmapPixelError;
	}

	public class Texture : Object
	{
		public virtual int width { get; }
		public virtual int height { get; }
	}

	public class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public override int width { get; }
		public override int height { get; }

		public Color GetPixel(int x, int y) => pixels[y * width + x];
		public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

		public void Apply()
		{
		}
	}
}
