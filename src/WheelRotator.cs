/*
 * Each physics step, shows the wheel's suspension travel as a vertical offset from the starting
 * local position and copies the wheel model's local rotation.
 */
using UnityEngine;

public class WheelRotator : MonoBehaviour
{
	public Wheel wheel;
	Vector3 originalLocalPosition;

	void Start ()
	{
		originalLocalPosition = transform.localPosition;
	}

	void FixedUpdate ()
	{
		transform.localPosition = originalLocalPosition + Vector3.up * wheel.suspensionSpringPos;
		transform.localRotation = wheel.wheelModel.localRotation;
	}
}
