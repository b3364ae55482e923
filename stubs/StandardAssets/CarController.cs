// Stand-in for Unity's sample assets (CarController, CarUserControl, Wheel): not the real package.
using UnityEngine;

public class CarController : MonoBehaviour
{
	public float maxSteerAngle = 25;
	public float torque = 10;

	public float CurrentSteerAngle { get; private set; }

	public void Move(float steer, float accel)
	{
		CurrentSteerAngle = steer * maxSteerAngle;
		// Pushes the body forward directly; the sample asset drives wheel colliders instead.
		rigidbody.AddForce(transform.forward * accel * torque);
	}
}

public class CarUserControl : MonoBehaviour
{
	CarController car;

	void Awake()
	{
		car = GetComponent<CarController>();
	}

	void FixedUpdate()
	{
		car.Move(CrossPlatformInput.GetAxis("Horizontal"), CrossPlatformInput.GetAxis("Vertical"));
	}
}

public class Wheel : MonoBehaviour
{
	public CarController car;
	public Transform wheelModel;
	public float suspensionSpringPos;

	void Update()
	{
		wheelModel.localRotation = Quaternion.Euler(0, car.CurrentSteerAngle, 0);
	}
}
