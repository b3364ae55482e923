/*
 * Checks once a second whether the trail has lost its parent. Once it has, it waits persistTime,
 * fades the material's alpha to zero over fadeDuration and then destroys itself.
 */
using System.Collections;

using UnityEngine;

public class SkidTrail : MonoBehaviour
{
    [SerializeField] private float persistTime;

    [SerializeField] private float fadeDuration;

    private float startAlpha;

    private IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (transform.parent == null)
            {
                Color startCol = renderer.material.color;
                yield return new WaitForSeconds(persistTime);
                float t = Time.time;
                while (Time.time < t + fadeDuration)
                {
                    float i = Mathf.InverseLerp(t, t + fadeDuration, Time.time);
                    // Multiplying by (1, 1, 1, 1 - i) keeps the colour and scales alpha; halfway
                    // through the fade, alpha is half its starting value.
                    renderer.material.color = startCol * new Color(1, 1, 1, 1 - i);
                    yield return null;
                }
                Destroy(gameObject);
            }
        }
    }
}
