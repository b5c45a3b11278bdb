using UnityEngine;

/// <summary>
/// Plays the game's sound effects through one AudioSource.
/// </summary>
public class SoundsManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip colorFadeClip;

    // LightManager calls this when the light starts fading to a new colour.
    public void ColorFade_Sound()
    {
        audioSource.PlayOneShot(colorFadeClip);
    }
}
