/*
 * Checks the score handler and the light manager together. Points raise the score and, every so
 * many points, change the light's target colour and play a sound that shows up as console text.
 * Special points and purchases are saved to PlayerPrefs, where a new ScoreHandler reads them back.
 * The second test follows the ambient light as it eases toward each target while the outline
 * colour changes at once, then the reset to the first colour, and a D key press that sets the
 * saved high score to 0.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScoreLightTests : SceneTest
{
    [Fact]
    public void PointsChangeTheLightAndTheSavedScoresLoadInANewHandler()
    {
        LightManager light = Light();
        var score = Add<ScoreHandler>();
        score.lightManager = light;
        // With a value of 2, two points leave the target on the first colour and the third point
        // changes it, as the asserts below show.
        score.SetChangeColorXValues(2);
        EngineHost.Frame();
        var speaker = new StringWriter();
        // Standard output is redirected so the played clip can be checked as text.
        Console.SetOut(speaker);

        score.AssignPoint();
        score.AssignPoint();
        Assert.Equal((Color)light.ColorLists[0], light.targetColor);
        Assert.Equal("", speaker.ToString());
        score.AssignPoint();
        Assert.NotEqual((Color)light.ColorLists[0], light.targetColor);
        Assert.Contains("plays ColorFade", speaker.ToString());

        score.AssignSpecialPoint(2);
        // Three points plus a special point worth 2 give a score of 5, so a special point adds to
        // both counters, and SpecialScore is saved at once.
        Assert.Equal((5, 2, 2), (score.Score, score.SpecialScore, PlayerPrefs.GetInt("SpecialScore")));
        EngineHost.Frame();
        // The high score is written on a frame, not by AssignSpecialPoint, and lowering Score to 4
        // later leaves the saved 5 in place.
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
        score.Score = 4;
        EngineHost.Frame();
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
        score.GamesPlayed_AddScore();
        score.BuyItem(1, 4);

        var next = Add<ScoreHandler>();
        // The new handler reads what was saved: BuyItem(1, 4) took the special score from 2 to 1
        // and appended ball 4 to "0,".
        Assert.Equal((5, 1, 1, "0,4,"), (next.HighScore, next.SpecialScore, next.GamesPlayed, next.Balls_Unlocked));
    }

    [Fact]
    public void TheAmbientLightEasesToTheTargetWhileTheOutlineSwitchesAtOnce()
    {
        LightManager light = Light();
        EngineHost.Frame();
        Color start = light.ColorLists[0];
        Assert.Equal(start, RenderSettings.ambientLight);

        // The second fade starts over, as the first one ended on its target.
        for (int fade = 0; fade < 2; fade++)
        {
            Color from = RenderSettings.ambientLight;
            light.ChangeTargetColor();
            Color target = light.targetColor;
            // The outline gets the target in the same call, while the ambient light has to ease
            // toward it over frames.
            Assert.Equal(target, light.platformMaterial.GetColor("_OutlineColor"));
            // Each frame lerps from the current light, so a quarter second covers most of the way.
            Run(0.25f);
            Assert.InRange((RenderSettings.ambientLight.r - from.r) / (target.r - from.r), 0.55f, 0.75f);
            Run(1.85f);
            // After 0.25 + 1.85 seconds, or 126 frames, the light must equal the target exactly,
            // not just come near it.
            Assert.Equal(target, RenderSettings.ambientLight);
        }

        light.ChangeTargetColor();
        light.ResetColorToOriginal();
        // ResetColorToOriginal works mid-fade and puts the light, the target and the outline back
        // on the first colour in one call.
        Assert.Equal((start, start, start), (RenderSettings.ambientLight, light.targetColor, light.platformMaterial.GetColor("_OutlineColor")));

        PlayerPrefs.SetInt("HighScore", 9);
        EngineHost.Frame();
        Assert.Equal(9, PlayerPrefs.GetInt("HighScore"));
        EngineHost.PressKey(KeyCode.D);
        EngineHost.Frame();
        // A frame alone leaves the saved 9, and the frame after D is pressed sets HighScore to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
    }
}
