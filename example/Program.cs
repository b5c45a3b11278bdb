// Plays the Unity engine's part: builds the objects that the game's scenes would hold, fills their
// public fields as the scenes would, and runs frames through the stand-in (stubs/UnityEngine).
using System;
using System.Linq;
using UnityEngine;

// Every frame in this run advances time by this fixed step, so 60 frames make one simulated second
// and the 600-frame loop below covers ten seconds.
const float frame = 1 / 60f;

// The tunnel: a player flying along +Z past the spawner's platforms.
var player = new GameObject("Player");
// The player's camera is the only camera in the tunnel part, so a lookup of the first Camera in
// the scene finds this one.
player.AddComponent<Camera>();
var score = new GameObject("ScoreHandler").AddComponent<ScoreHandler>();
var events = new GameObject("GameEventsManager").AddComponent<GameEventsManager>();
events.playerTransform = player.transform;
events.scoreHandler = score;
events.platformsContainer = new GameObject("Platforms").transform;
var sounds = new GameObject("SoundsManager").AddComponent<SoundsManager>();
// The AudioSource sits on the SoundsManager's own object, so the sound line it prints carries the
// name SoundsManager.
sounds.audioSource = sounds.gameObject.AddComponent<AudioSource>();
sounds.colorFadeClip = new AudioClip { name = "ColorFade" };
var light = new GameObject("LightManager").AddComponent<LightManager>();
light.soundManager = sounds;
light.platformMaterial = new Material();
light.ColorLists = new[]
{
    new Color32(40, 40, 90, 255), new Color32(120, 30, 60, 255), new Color32(30, 110, 70, 255),
    new Color32(150, 120, 20, 255), new Color32(20, 100, 140, 255), new Color32(100, 40, 140, 255)
};
score.lightManager = light;
var spawner = new GameObject("PlatformSpawner").AddComponent<PlatformSpawner>();
spawner.gameEventsManager = events;
spawner.AllPlatforms = new PlatformAI[12];
for (int i = 0; i < spawner.AllPlatforms.Length; i++)
{
    // Slot k lies 3 units from the centre, turned k x 45 degrees about Z along the wall.
    var platform = new GameObject("Platform" + i).AddComponent<PlatformAI>();
    platform.meshRenderer = platform.gameObject.AddComponent<MeshRenderer>();
    // i % 8 repeats the eight angles, so platforms 8 to 11 share the slots of 0 to 3; for i = 2
    // the angle is pi/2, giving position (3, 0, 0) and a Z turn of 90.
    float angle = i % 8 * MathF.PI / 4;
    platform.transform.position = new Vector3(3 * MathF.Sin(angle), -3 * MathF.Cos(angle), 0);
    platform.transform.eulerAngles = new Vector3(0, 0, i % 8 * 45);
    spawner.AllPlatforms[i] = platform;
}

// A new object in slot 0 of AllPlatforms is taken as one platform passed; front remembers the last
// one seen, so each change scores once.
PlatformAI front = spawner.AllPlatforms[0];
int passed = 0;
for (int f = 1; f <= 600; f++)
{
    // The player starts at the origin and moves 20 units per second, a third of a unit per frame,
    // so it reaches about z 200 after 600 frames.
    player.transform.position += new Vector3(0, 0, 20 * frame);
    EngineHost.Frame(frame);
    // The player's moves: a point for each platform passed, a special point for every fifth.
    if (spawner.AllPlatforms[0] != front)
    {
        front = spawner.AllPlatforms[0];
        score.AssignPoint();
        // The pre-increment counts this pass first, so the 5th, 10th, 15th and later multiples of
        // five also give a special point.
        if (++passed % 5 == 0)
        {
            score.AssignSpecialPoint();
        }
    }
    // Prints once per simulated second; f / 60 gives the seconds 1 to 10.
    if (f % 60 == 0)
    {
        Console.WriteLine($"{f / 60,2}s: player z {player.transform.position.z:F1}, front platform z {front.transform.position.z:F1} " +
            $"slot {front.QuadrantValue}, score {score.Score}, special points {score.SpecialScore}, " +
            $"high score {score.HighScore}, ambient {RenderSettings.ambientLight}");
    }
}
score.GamesPlayed_AddScore();

// The shop: a grid of ten balls, scrolled and tapped.
EngineHost.Clear();
var camera = new GameObject("Main Camera").AddComponent<Camera>();
camera.transform.position = new Vector3(1.25f, 0.8f, -6);
// EngineHost.Clear emptied the scene, so this ScoreHandler is the only one left for the
// FindObjectOfType lookups in Buy and ShopItem.
var shopScore = new GameObject("ScoreHandler").AddComponent<ScoreHandler>();
var shopManager = new GameObject("ShopManager").AddComponent<ShopManager>();
shopManager.ballTextures = Enumerable.Range(0, 10).Select(i => new Texture2D(1, 1)).ToArray();
// Ball i costs 5 x i, so ball 0 is free and ball 1, tapped below, costs 5.
shopManager.ballPrice = Enumerable.Range(0, 10).Select(i => i * 5).ToArray();
var item = new GameObject("ShopPlatform");
var ball = new GameObject("Ball");
ball.transform.position = new Vector3(0, 0.5f, 0);
ball.transform.parent = item.transform;
// The ball carries ShopItem, the MeshRenderer that SetTexture paints and the BoxCollider that the
// ray cast in Buy must hit.
ball.AddComponent<ShopItem>();
ball.AddComponent<MeshRenderer>();
ball.AddComponent<BoxCollider>();
var shop = new GameObject("GameShop").AddComponent<GameShop>();
shop.firstPlatform = item;
shop.shopManager = shopManager;
shop.scoreHandler = shopScore;
shop.cameraView = camera.transform;
shop.buyScript = new GameObject("Buy").AddComponent<Buy>();

EngineHost.Frame(frame);
shop.enabled = true;
// Presses at the screen's middle column (540 of 1080) and drags down 60 pixels per frame for six
// frames, 360 pixels in all; the first held frame reads as the press.
EngineHost.pointer = new Vector3(540, 1200, 0);
EngineHost.pointerHeld = true;
for (int f = 0; f < 6; f++)
{
    EngineHost.Frame(frame);
    EngineHost.pointer.y -= 60;
}
// One frame with the pointer released lets the release be read.
EngineHost.pointerHeld = false;
EngineHost.Frame(frame);
Console.WriteLine($"shop camera y after the drag: {camera.transform.position.y:F2}");

ShopItem second = shop.GetComponentsInChildren<ShopItem>().First(s => s.ItemID == 1);
for (int tap = 1; tap <= 2; tap++)
{
    // The pointer goes to the ball's screen point before each tap, then one held and one released
    // frame make the tap; by Buy's rules the first tap buys ball 1 if the special points reach 5,
    // and a tap on a bought ball makes it the ball in use.
    EngineHost.pointer = camera.WorldToScreenPoint(second.transform.position);
    EngineHost.pointerHeld = true;
    EngineHost.Frame(frame);
    EngineHost.pointerHeld = false;
    EngineHost.Frame(frame);
    Console.WriteLine($"tap {tap} on ball 1 (price {second.Price}): special points {shopScore.SpecialScore}, " +
        $"Balls_Unlocked \"{shopScore.Balls_Unlocked}\", ball in use {shopScore.CurrentUsingBallID}");
}
