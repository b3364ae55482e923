/*
 * Shows a slider panel over the top half of the screen for the scene's Terrain detail, tree and
 * heightmap settings. Each OnGUI pass reads the live terrain values, lets the sliders change them
 * and writes them straight back. SetOptimizedValues pushes a fixed preset through the same
 * SetValues path.
 */
using UnityEngine;

public class TerrainControls : MonoBehaviour
{
	Terrain terrain;

	Vector2 scrollPos;
	//define Terrain properties
	float detailDensity;
	float detailDistance;
	float treeDistance;
	float fadeLength;
	float pixelError;

	void Start ()
	{
		// Takes the first Terrain found; with none in the scene, terrain stays null.
		terrain = FindObjectOfType<Terrain>();
	}

	void GetCurrentValues ()
	{
		detailDensity = terrain.detailObjectDensity;
		detailDistance = terrain.detailObjectDistance;
		treeDistance = terrain.treeDistance;
		fadeLength = terrain.treeCrossFadeLength;
		pixelError = terrain.heightmapPixelError;
	}

	void SetOptimizedValues ()
	{
		/*Значения для Terrain 400x100x400*/
		detailDensity = 0.14f;
		detailDistance = 100;
		treeDistance = 175f;
		fadeLength = 14f;
		pixelError = 200f;

		SetValues ();
		
	}

	void SetValues ()
	{
		terrain.detailObjectDensity = detailDensity;
		terrain.detailObjectDistance = detailDistance;
		terrain.treeDistance = treeDistance;
		terrain.treeCrossFadeLength = fadeLength;
		terrain.heightmapPixelError = pixelError;
	}
    
	void OnGUI ()
	{
		// Reading the terrain first makes it the source of truth, so changes made elsewhere show
		// up in the sliders on the next pass.
		GetCurrentValues ();
		GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height/2));
		scrollPos = GUILayout.BeginScrollView (scrollPos);
		detailDensity = GUILayout.HorizontalSlider (detailDensity, 0, 1.0f);
		detailDistance = GUILayout.HorizontalSlider (detailDistance, 0, 250.0f);
		treeDistance = GUILayout.HorizontalSlider (treeDistance, 0, 400.0f);
		fadeLength = GUILayout.HorizontalSlider (fadeLength, 0, 100.0f);
		pixelError = GUILayout.HorizontalSlider (pixelError, 0, 200.0f);
		// Writes back on every GUI event, whether or not a slider moved.
		SetValues ();

		GUILayout.Box ("dDen: " + detailDensity + " dDist: " + detailDistance + " TreeDist: " + treeDistance + " fadeLen: " + fadeLength +" pixelErr: "+pixelError);
		GUILayout.EndScrollView ();
		GUILayout.EndArea ();
	}
}
