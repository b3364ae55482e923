/*
 * A pickup that polls its CollisionTrigger each physics step. On contact it grants its effect by
 * type: AK unlocks the rifle and notifies the tutorial, DE unlocks the other weapon, and Fuel
 * notifies the tutorial and increments fuel. The object is destroyed whatever its type.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public FuelStats fs;

    public WeaponController wc;

    public ItemType type;

    private CollisionTrigger trigger;

    private void Awake()
    {
        trigger = GetComponent<CollisionTrigger>();
    }

    private void FixedUpdate()
    {
        if (trigger.check)
        {
            switch (type)
            {
                case ItemType.AK:
                    TutorialMac.Instance.GotAK();
                    wc.isAvailableAK = true;
                    break;
                case ItemType.DE:
                    wc.isAvailableDE = true;
                    break;
                case ItemType.Fuel:
                    TutorialMac.Instance.GotFuel();
                    fs.Incremet();
                    break;
                default:
                    break;
            }
            Destroy(gameObject);
        }
    }
}
