/*
 * Samples the Use button each frame into trigger, which ControlSwitcher reads and clears.
 */
using UnityEngine;

public class CarSwitchUserControl : MonoBehaviour
{
    public bool trigger;

    private void Update()
    {
        trigger = CrossPlatformInput.GetButtonDown("Use");
    }
}
