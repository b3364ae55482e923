/*
 * Brakes the car once its user control is disabled by blending linear and angular velocity toward
 * zero each frame. startTime is refreshed while control is enabled, so the blend factor counts
 * time since control was turned off.
 */
using UnityEngine;

/// <summary>
/// Класс для торможения, когда игрок вышел из машины
/// </summary>
public class CarStopper : MonoBehaviour
{
    public float speed;

    private CarUserControl userControl;

    private CarController car;

    private float startTime;

    private void Start()
    {
        car = GetComponent<CarController>();
        userControl = GetComponent<CarUserControl>();
    }

    private void Update()
    {
        if (!userControl.enabled)
        {
            // For example, with speed 0.5 the factor is 0.5 after 1 second, and Lerp clamps it so
            // velocity is fully zeroed from 2 seconds on.
            rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, (Time.time - startTime)*speed);
            rigidbody.angularVelocity = Vector3.Lerp(rigidbody.angularVelocity, Vector3.zero, (Time.time - startTime)*speed);
        }
        else
        {
            startTime = Time.time;
        }
    }
}
