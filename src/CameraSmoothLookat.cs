using UnityEngine;

/// <summary>
/// Класс, который отвечает за поворот камеры внутри машины
/// </summary>
public class CameraSmoothLookat : MonoBehaviour
{
    public float speed;

    public float delay;

    private float currentSpeed;

    private float lastTime;

    private FreeLookCam flc;

    private Transform pivot;

    private Quaternion lastRot;

    /// <summary>
    /// Counts as in the car whenever the camera's target has a CarController.
    /// </summary>
    private bool inCar
    {
        get
        {
            return flc.Target.GetComponent<CarController>() != null;
        }
    }

    private void Start()
    {
        flc = GetComponent<FreeLookCam>();

        pivot = transform.FindChild("Pivot");
    }

    private void LateUpdate()
    {
        if (inCar)
        {
            // A rotation change not made by LookAt, such as the player turning the camera, resets the
            // clock and drops the speed to a tenth.
            if (lastRot != transform.rotation)
            {
                lastRot = transform.rotation;
                lastTime = Time.time;
                currentSpeed = speed*0.1f;
            }
            // After delay seconds without change, the speed eases toward the full speed.
            if (lastTime + delay < Time.time)
            {
                currentSpeed = Mathf.Lerp(currentSpeed, speed, (Time.time - lastTime)*0.025f);
            }
            LookAt();
            lastRot = transform.rotation;
        }
    }

    private void LookAt()
    {
        Quaternion rot = Quaternion.LookRotation(flc.Target.transform.forward*100);
        // Only the yaw of the target's facing is used, so the camera stays level.
        Quaternion targetRotationY = Quaternion.Euler(0, rot.eulerAngles.y, 0);
        // The blend factor grows with the time since the last change.
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotationY, (Time.time - lastTime)*currentSpeed);
    }
}
