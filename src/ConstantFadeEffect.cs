/*
 * Makes the linked fade effect blink. After an initial fade-in, the timer counts down to 0 and
 * triggers a fade to transparent over MaxTime. It then counts back up to MaxTime and fades in
 * again, repeating until disableFading asks for a final fade-out.
 */
using UnityEngine;

public class ConstantFadeEffect : MonoBehaviour
{
    public ColorFadeEffect colorFadeEffect;

    private float timer = 2;
    private float MaxTime = 1f;
    private bool FadeInOut;

    private bool spawned = false;

    public bool disableFading;
    public bool disabledEffect;

    private void Start()
    {
        colorFadeEffect.TriggerFading(0, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (disabledEffect)
        {
            return;
        }


        if (timer > 2 && !spawned)
        {
            timer -= Time.deltaTime;
            if (timer <= 1)
            {
                spawned = true;
            }

            return;
        }

        if (disableFading && !disabledEffect)
        {
            // Fades out at speed 3, using the current timer value as the starting alpha. Setting
            // disabledEffect then makes every later Update return at once.
            colorFadeEffect.TriggerFading(timer, 0, 3);
            disabledEffect = true;
        }

        if (timer > 0 && !FadeInOut)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                FadeInOut = true;
                colorFadeEffect.TriggerFading(1, 0, MaxTime);
            }
        }


        // from 0 - 1 so then again it fades in
        if (timer < MaxTime && FadeInOut)
        {
            timer += Time.deltaTime;

            if (timer >= MaxTime)
            {
                FadeInOut = false;
                colorFadeEffect.TriggerFading(0, 1, MaxTime);
            }
        }
    }
}
