using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene is one static scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and nothing saved, builds what the game's scene would
/// hold, and runs frames through the stand-in.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.Clear();
        PlayerPrefs.DeleteAll();
        PlatformSpawner.NeedPoolingNow = false;
    }

    protected static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            EngineHost.Frame();
        }
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 0.01f);
        Assert.Equal(expected.y, actual.y, 0.01f);
        Assert.Equal(expected.z, actual.z, 0.01f);
    }

    protected static ColorFadeEffect TextFade() => Add<Text>().gameObject.AddComponent<ColorFadeEffect>();

    protected static float Alpha(Component c) => c.GetComponent<Text>().color.a;

    // Slot k lies 3 units from the tunnel's centre: slot 0 below it, slot 2 on the +X side.
    protected static Vector3 Slot(int k) => new Vector3(3 * MathF.Sin(k * MathF.PI / 4), -3 * MathF.Cos(k * MathF.PI / 4), 0);

    /// <summary>Twelve platforms, the first eight in the slots, turned k x 45 degrees about Z.</summary>
    protected static PlatformSpawner Tunnel(out Transform player, int specialPointProbability = 15)
    {
        player = new GameObject("Player").transform;
        var events = Add<GameEventsManager>();
        events.playerTransform = player;
        events.scoreHandler = Add<ScoreHandler>();
        events.platformsContainer = new GameObject("Platforms").transform;
        var spawner = Add<PlatformSpawner>();
        spawner.gameEventsManager = events;
        spawner.specialPointProbability = specialPointProbability;
        spawner.AllPlatforms = new PlatformAI[12];
        for (int i = 0; i < 12; i++)
        {
            var platform = Add<PlatformAI>();
            platform.meshRenderer = platform.gameObject.AddComponent<MeshRenderer>();
            platform.transform.position = Slot(i % 8);
            platform.transform.eulerAngles = new Vector3(0, 0, i % 8 * 45);
            spawner.AllPlatforms[i] = platform;
        }
        return spawner;
    }

    protected static LightManager Light()
    {
        var sounds = Add<SoundsManager>();
        sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
        sounds.colorFadeClip = new AudioClip { name = "ColorFade" };
        var light = Add<LightManager>();
        light.soundManager = sounds;
        light.platformMaterial = new Material();
        for (byte i = 0; i < 6; i++)
        {
            light.ColorLists[i] = new Color32((byte)(40 * i), 100, 200, 255);
        }
        return light;
    }
}
