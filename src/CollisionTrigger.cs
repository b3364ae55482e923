/*
 * Sets check while any listed transform is inside this object's trigger and clears it on exit;
 * other scripts poll check.
 */
using System.Collections.Generic;

using UnityEngine;

public class CollisionTrigger : MonoBehaviour
{
    public bool check;

    public List<Transform> criteria;

    private void OnTriggerStay(Collider col)
    {
        if (criteria.Contains(col.transform))
        {
            check = true;
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (criteria.Contains(col.transform))
        {
            check = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        // One exit clears the flag even if another listed transform is still inside, until that
        // transform's next stay sets it again.
        if (criteria.Contains(col.transform))
        {
            check = false;
        }
    }
}
