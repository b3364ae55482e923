/*
 * Counts fuel pickups, shows them as current/max every frame, and reports a win once Incremet
 * reaches maxFuelCount, the 7th pickup by default.
 */
using UnityEngine;

public class FuelStats : MonoBehaviour
{
    public int currentFuelCount;

    public int maxFuelCount = 7;

    public GUIText text;

    private void Start()
    {
    }

    private void Update()
    {
        text.text = currentFuelCount + "/" + maxFuelCount;
    }

    public void Incremet()
    {
        currentFuelCount++;
        if (currentFuelCount >= maxFuelCount)
        {
            NGameMenu.Instance.OnWon();
        }
    }
}
