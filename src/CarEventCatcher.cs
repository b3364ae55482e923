/*
 * Handles leaving the car. ExitCar reactivates the walking character at the spawner, hides the
 * in-car model, points the free-look camera back at the character, and disables car input and the
 * car marker. EnableControls turns car input back on only while the character is inactive, as it
 * is after entering the car.
 */
using UnityEngine;

public class CarEventCatcher : MonoBehaviour
{
    public Animation anim;

    public AnimationClip clip;

    public ControlSwitcher switcher;

    private void Start()
    {
    }

    private void Update()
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
        if (!switcher.character.gameObject.activeSelf)
        {
            switcher.GetComponent<CarUserControl>().enabled = true;
        }
    }
}
