using System.Collections.Generic;

using UnityEngine;

public class CollisionTrigger : MonoBehaviour
{
    public bool check;

    public List<Transform> criteria;

    private void OnTriggerStay(Collider col)
    {
        // A collider that is not listed clears the flag, so the last collider reported decides it.
        if (criteria.Contains(col.transform))
        {
            check = true;
        }
        else
            check = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (criteria.Contains(col.transform))
        {
            check = true;
        }
        else
            check = false;
    }

    private void OnTriggerExit(Collider col)
    {
        // Only a listed transform leaving clears the flag.
        if (criteria.Contains(col.transform))
        {
            check = false;
        }
    }
}
