/*
 * Holds this marker 25 units above its target, which defaults to its parent, and turns it to match
 * only the target's heading each physics step.
 */
using UnityEngine;

/// <summary>
/// Отображает текущего игрока на тактической карте
/// </summary>
public class MiniMap_Marker : MonoBehaviour
{
    private float height = 25f;

    public Transform target;

    private void Start()
    {
        if (!target)
        {
            if (transform.parent)
            {
                target = transform.parent;
            }
            else
            {
                Debug.LogError("Marker without target");
            }
        }
    }

    private void FixedUpdate()
    {
        transform.position = target.position + Vector3.up*height;
        Vector3 rot = Quaternion.LookRotation(target.forward).eulerAngles;
        // Zeroing pitch and roll keeps the marker flat however the target tilts.
        rot.x = 0;
        rot.z = 0;
        transform.rotation = Quaternion.Euler(rot);
    }
}
