/*
 * Blends the scene's ambient light toward a target colour from ColorLists and copies the target
 * onto the platform material's outline colour. Update steps the blend each frame until the ambient
 * light equals the target. ChangeTargetColor picks a new random target, and ResetColorToOriginal
 * snaps back to the first entry.
 */
using System;
using UnityEngine;

public class LightManager : MonoBehaviour
{
    public SoundsManager soundManager;
    public Material platformMaterial;
    
    public Color32[] ColorLists = new Color32[6];
    Color currentLightColor;
    Color outLinePlatformMaterialColor;
    public Color targetColor;
    public float ColorFadeTime = 2;
    float lerpValue;
    
    void Start()
    {
        RenderSettings.ambientLight = ColorLists[0];
        targetColor = ColorLists[0];
        currentLightColor = RenderSettings.ambientLight;
        platformMaterial.SetColor("_OutlineColor", targetColor);
    }

    // Update is called once per frame
    void Update()
    {
        currentLightColor = RenderSettings.ambientLight;
        if (targetColor != currentLightColor)
        {
            ShiftColor(targetColor);
        }
        else
        {
            lerpValue = 0;
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    void ShiftColor(Color targetCol)
    {
        // The start colour is reread every frame, so each step blends from the already blended
        // colour. Because lerpValue also rises, the approach speeds up toward the end.
        lerpValue += Time.deltaTime / ColorFadeTime;
        RenderSettings.ambientLight = Color.Lerp(currentLightColor, targetCol, lerpValue);
    }

    public void ChangeTargetColor()
    {
        // Rerolls until the pick differs from the current ambient colour, so ColorLists needs at
        // least two distinct colours for this loop to finish.
        while (targetColor == currentLightColor)
        {
            targetColor = ColorLists[UnityEngine.Random.Range(0, ColorLists.Length)];
        }
        platformMaterial.SetColor("_OutlineColor", targetColor);
        soundManager.ColorFade_Sound();
    }

    public void ResetColorToOriginal()
    {
        targetColor = ColorLists[0];

        RenderSettings.ambientLight = targetColor;
        currentLightColor = RenderSettings.ambientLight;

        platformMaterial.SetColor("_OutlineColor", targetColor);
    }

}
