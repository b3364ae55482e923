/*
 * Keeps a mudguard at its starting offset from the wheel model and turns it by the car's current
 * steer angle about its local up axis, relative to its starting rotation.
 */
using UnityEngine;

public class Mudguard : MonoBehaviour
{
    public Wheel wheel;

    private Quaternion originalRotation;

    private Vector3 offset;

    private void Start()
    {
        originalRotation = transform.localRotation;
        offset = transform.position - wheel.wheelModel.transform.position;
    }

    private void Update()
    {
        transform.localRotation = originalRotation * Quaternion.Euler(0, wheel.car.CurrentSteerAngle, 0);
        transform.position = wheel.wheelModel.transform.position + offset;
    }
}
