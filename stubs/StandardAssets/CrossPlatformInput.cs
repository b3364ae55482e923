// Stand-in for Unity's sample assets (CrossPlatformInput): not the real package.
using UnityEngine;

public static class CrossPlatformInput
{
	public static bool GetButton(string name)
	{
		return Input.GetButton(name);
	}

	public static bool GetButtonDown(string name)
	{
		return Input.GetButtonDown(name);
	}

	public static float GetAxis(string name)
	{
		return Input.GetAxis(name);
	}
}
