/*
 * Runs the same exit and control-enable steps as CarEventCatcher against a ControlSwitcher, with
 * identical method bodies.
 */
using UnityEngine;

/// <summary>
/// --------->>> НЕ ИСПОЛЬЗОВАТЬ <<< ----------
/// ---------- ДЕПРЕКЕЙТЕД ------------
/// ВЫПОЛЯЕТ ТУ ЖЕ ФУНКЦИЮ, ЧТО И CarEventCatcher
/// </summary>
public class CarExitReciever : MonoBehaviour
{
    public ControlSwitcher switcher;

    private void Start()
    {
    }


    public void ExitCar()
    {
        switcher.character.gameObject.SetActive(true);
        switcher.characterModel.SetActive(false);
        switcher.character.transform.position = switcher.spawner.position;
        switcher.character.transform.rotation = switcher.spawner.rotation;
        switcher.flcam.SetTarget(switcher.character.transform);
        switcher.GetComponent<CarUserControl>().enabled = false;
        switcher.transform.FindChild("_Marker").gameObject.SetActive(false);
    }

    public void EnableControls()
    {
        // An inactive walking character means the player is seated in the car, the only case where
        // car input is re-enabled.
        if (!switcher.character.gameObject.activeSelf)
        {
            switcher.GetComponent<CarUserControl>().enabled = true;
        }
    }
}
