using UnityEngine;

public class Suspension : MonoBehaviour
{
    public Wheel wheel;

    private Vector3 originalPosition;

    private void Start()
    {
        originalPosition = transform.localPosition;
    }

    private void Update()
    {
        // This is rebuilt from the start position each frame, moved along the parent's up by the
        // wheel's spring position.
        transform.localPosition = originalPosition + wheel.suspensionSpringPos * Vector3.up;
    }
}
