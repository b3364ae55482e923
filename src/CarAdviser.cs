using UnityEngine;

/// <summary>
/// The class that holds stuff for the player to know when he's inside the car
/// </summary>
public class CarAdviser : MonoBehaviour
{
    private CollisionTrigger trig;

    // Use this for initialization
    private void Start()
    {
        trig = GetComponent<CollisionTrigger>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Tells the tutorial once, then removes itself so the step cannot fire again.
        if (trig.check)
        {
            TutorialMac.Instance.GettingToCar();
            Destroy(gameObject);
        }
    }
}
