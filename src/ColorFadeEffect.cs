/*
 * Fades the alpha of a Text, or of an Image when no Text is present, toward a target.
 * TriggerFading sets the start alpha, target and speed and arms the fade. Update then steps the
 * alpha by fadingSpeed per second and stops once it equals the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorFadeEffect : MonoBehaviour
{
    private Color startColor;
    public float transparentValue;
    Text elementText;
    Image elementImage;

    float fadingSpeed = 1f;

    /// <summary>
    /// 0 selects the Text component and 1 the Image. The choice is made once in Awake.
    /// </summary>
    int ElementID = 0;

    private void Awake()
    {
        elementText = GetComponent<Text>();
        if (elementText == null && ElementID == 0)
        {
            elementImage = GetComponent<Image>();
            ElementID = 1;
        }
    }

    private bool fade;

    // Update is called once per frame
    void Update()
    {
        if (fade)
        {
            ShiftColor();
        }
    }

    void ShiftColor()
    {
        Color color = new Color();
        if (ElementID == 0)
        {
            color = elementText.color;
        }

        if (ElementID == 1)
        {
            color = elementImage.color;
        }

        // MoveTowards never overshoots, so the alpha lands exactly on the target and the equality
        // check below can end the fade. For example, speed 1 from alpha 0 to 1 takes one second.
        color.a = Mathf.MoveTowards(color.a, transparentValue, fadingSpeed * Time.deltaTime);
        if (ElementID == 0)
        {
            elementText.color = color;
        }

        if (ElementID == 1)
        {
            elementImage.color = color;
        }

        if (ElementID == 0)
        {
            if (elementText.color.a == transparentValue)
            {
                fade = false;
            }
        }

        if (ElementID == 1)
        {
            if (elementImage.color.a == transparentValue)
            {
                fade = false;
            }
        }
    }

    /// <summary>
    /// Sets the alpha to start at once and keeps the RGB, so every fade begins from a known value.
    /// </summary>
    public void TriggerFading(float start, float target, float fadeSpeed)
    {
        this.transparentValue = target;

        fade = true;

        fadingSpeed = fadeSpeed;

        Color color = new Color();
        if (ElementID == 0)
        {
            color = elementText.color;
        }

        if (ElementID == 1)
        {
            color = elementImage.color;
        }

        color.a = start;
        if (ElementID == 0)
        {
            elementText.color = color;
        }

        if (ElementID == 1)
        {
            elementImage.color = color;
        }
    }
}
