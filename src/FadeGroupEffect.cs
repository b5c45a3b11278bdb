/*
 * Collects every ColorFadeEffect under this object in Awake and starts the same fade on all of
 * them together.
 */
using UnityEngine;

public class FadeGroupEffect : MonoBehaviour
{
    private ColorFadeEffect[] colorFadeEffects;

    private void Awake()
    {
        colorFadeEffects = GetComponentsInChildren<ColorFadeEffect>();
    }

    public void FadeAllElements(float start, float end, float speed)
    {
        Debug.Log("FadeAllElements_________");
        foreach (ColorFadeEffect cf in colorFadeEffects)
        {
            cf.TriggerFading(start, end, speed);
        }
    }
}
