// Stand-in for Unity's sample assets (FreeLookCam, AutoCam): not the real package.
using UnityEngine;

public class FreeLookCam : MonoBehaviour
{
	public Transform target;

	public Transform Target { get { return target; } }

	public void SetTarget(Transform t)
	{
		target = t;
	}

	void LateUpdate()
	{
		if (target)
		{
			transform.position = target.position;
		}
	}
}

public class AutoCam : MonoBehaviour
{
}
