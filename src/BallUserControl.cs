/*
 * Reads jump and movement input every frame and passes it to the Ball in the physics step; the
 * move and jump fields carry the values from Update to FixedUpdate.
 */
using UnityEngine;

public class BallUserControl : MonoBehaviour
{
    private Ball ball;

    private Vector3 move;

    private Transform cam;

    private Vector3 camForward;

    private bool jump;

    private void Awake()
    {
        ball = GetComponent<Ball>();

        if (Camera.main != null)
        {
            cam = Camera.main.transform;
        }
        else
        {
            Debug.LogWarning(
                "Warning: no main camera found. Ball needs a Camera tagged \"MainCamera\", for camera-relative controls.");
        }
    }


    private void Update()
    {
        jump = CrossPlatformInput.GetButton("Jump");

        float h = CrossPlatformInput.GetAxis("Horizontal");
        float v = CrossPlatformInput.GetAxis("Vertical");
        if (cam != null)
        {
            // Flattening and normalizing the camera's forward keeps a tilted camera from slowing
            // movement; for example, (0, 0.6, 0.8) scales to (0, 0, 0.8) and normalizes to (0, 0,
            // 1).
            camForward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
            // Normalizing makes diagonal input no faster than straight input.
            move = (v*camForward + h*cam.right).normalized;
        }
        else
        {
            move = (v*Vector3.forward + h*Vector3.right).normalized;
        }
    }


    private void FixedUpdate()
    {
        ball.Move(move, jump);
    }
}
