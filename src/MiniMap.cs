/*
 * Keeps this object at its own height above the free-look camera's target. It snaps there in
 * Start, then follows with SmoothDamp each physics step, and draws tex over the top-left quarter
 * of the screen.
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{
    private FreeLookCam flcam;

    public Texture tex;

    private void Start()
    {
        flcam = FindObjectOfType<FreeLookCam>();
        Vector3 pos = flcam.Target.position;
        pos.y = transform.position.y;
        transform.position = pos;
    }

    private Vector3 velocity;

    private void FixedUpdate()
    {
        Follow(flcam.Target);
    }

    private void Follow(Transform target)
    {
        Vector3 pos = target.position;
        pos.y = transform.position.y;
        // velocity holds SmoothDamp's state between calls, and 0.1 is the smoothing time in
        // seconds.
        transform.position = Vector3.SmoothDamp(transform.position, pos, ref velocity, 0.1f);
    }

    private void OnGUI()
    {
        if (tex)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width / 2, Screen.height / 2), tex);
        }
    }
}
