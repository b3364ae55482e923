/*
 * Counts how long the player stays in this trigger zone, fading in a warning texture and showing a
 * countdown on a label. It reports a loss once the stay exceeds deathDelay, and leaving the zone
 * resets the timer and clears the warning.
 */
using UnityEngine;

/// <summary>
/// Зона, при нахождении в которой игрок умирает
/// </summary>
public class Bound : MonoBehaviour
{
    public UITexture UItexture;

    public UILabel UIlabel;

    private float timer;

    private float minAlpha = 0.0f;

    private float maxAlpha = 0.5f;

    private float currAlpha = 0f;

    public float deathDelay = 5f;

    private void OnTriggerStay(Collider col)
    {
        if (col.transform.CompareTag("Player"))
        {
            Debug.Log("DAMAGE");
            timer += Time.deltaTime;
            if (timer > deathDelay)
            {
                NGameMenu.Instance.OnLost();
            }

            if (timer > 0)
            {
                // Alpha rises linearly toward maxAlpha; with the default 5 second delay and 2.5
                // seconds inside, alpha is 0.25 and the label shows 3.
                currAlpha = maxAlpha*timer/deathDelay;
                UIlabel.text = Mathf.CeilToInt(deathDelay - timer).ToString();
                UItexture.alpha = currAlpha;
                // The texture's horizontal UV offset jitters only while time runs, so the effect
                // holds still when paused.
                if (Time.timeScale > 0)
                {
                    Rect rect = UItexture.uvRect;
                    rect.x = Random.Range(-1.0f, 1.0f);
                    UItexture.uvRect = rect;
                }
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.transform.CompareTag("Player"))
        {
            timer = 0f;
            UIlabel.text = string.Empty;
            UItexture.alpha = minAlpha;
        }
    }
}
