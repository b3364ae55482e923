/*
 * Plays Sounds/name once at the main camera, or at the origin without one; a missing clip only
 * logs a warning.
 */
using UnityEngine;

public static class SoundPlayer
{
	public static void PlaySound(string name)
	{
		AudioClip clip = Resources.Load("Sounds/" + name) as AudioClip;
		if (clip == null)
		{
			Debug.LogWarning("No sound: " + name);
			return;
		}
		AudioSource.PlayClipAtPoint(clip, Camera.main != null ? Camera.main.transform.position : Vector3.zero);
	}
}
