using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    /// <summary>
    /// These fields are set by OpenShop and read by the helpers. xUnit makes a new instance for
    /// each test, so no state carries over between tests.
    /// </summary>
    Camera camera;
    ScoreHandler score;
    ShopManager shopManager;
    GameShop shop;
    GameObject firstPlatform;

    // Ten balls priced 0, 5, 10, ...; the first item is a platform holding a ball.
    void OpenShop(int specialScore, string unlocked = "0,", int usingBall = 0)
    {
        PlayerPrefs.SetInt("SpecialScore", specialScore);
        PlayerPrefs.SetString("Balls_Unlocked", unlocked);
        PlayerPrefs.SetInt("UsingBall", usingBall);
        camera = Add<Camera>();
        // A height of 0.8 is the camera's start, which the scroll test expects it to return to at
        // the top.
        camera.transform.position = new Vector3(1.25f, 0.8f, -6);
        score = Add<ScoreHandler>();
        shopManager = Add<ShopManager>();
        shopManager.ballTextures = Enumerable.Range(0, 10).Select(i => new Texture2D(1, 1)).ToArray();
        shopManager.ballPrice = Enumerable.Range(0, 10).Select(i => i * 5).ToArray();
        firstPlatform = new GameObject("ShopPlatform");
        var ball = new GameObject("Ball");
        ball.transform.position = new Vector3(0, 0.5f, 0);
        ball.transform.parent = firstPlatform.transform;
        ball.AddComponent<ShopItem>();
        ball.AddComponent<MeshRenderer>();
        ball.AddComponent<BoxCollider>();
        shop = Add<GameShop>();
        shop.firstPlatform = firstPlatform;
        shop.shopManager = shopManager;
        shop.scoreHandler = score;
        shop.cameraView = camera.transform;
        shop.buyScript = Add<Buy>();
        // Two frames let the components start, and the shop stays disabled until a test enables
        // it.
        Run(2 / 60f);
    }

    /// <summary>
    /// Items are found by ItemID under either the first platform or the shop, and Single fails if
    /// an ID is missing or repeated.
    /// </summary>
    ShopItem Item(int id) => firstPlatform.transform.GetComponentsInChildren<ShopItem>()
        .Concat(shop.GetComponentsInChildren<ShopItem>()).Single(item => item.ItemID == id);

    // A short drag: held four frames, moving on three of them.
    static void Drag(Vector3 from, float dy)
    {
        EngineHost.pointer = from;
        EngineHost.pointerHeld = true;
        for (int f = 0; f < 3; f++)
        {
            EngineHost.Frame();
            // The pointer moves after each of the first three frames, holds still for the fourth,
            // and is released on the fifth.
            EngineHost.pointer.y += dy / 3;
        }
        EngineHost.Frame();
        EngineHost.pointerHeld = false;
        EngineHost.Frame();
    }

    Vector3 ScreenPoint(int id) => camera.WorldToScreenPoint(Item(id).transform.position);

    /// <summary>
    /// Press and release at one point over two frames, with no movement in between.
    /// </summary>
    static void Tap(Vector3 screenPoint)
    {
        EngineHost.pointer = screenPoint;
        EngineHost.pointerHeld = true;
        EngineHost.Frame();
        EngineHost.pointerHeld = false;
        EngineHost.Frame();
    }

    [Fact]
    public void StartLaysTheGridInTwoColumnsAndMarksBoughtAndUsedBalls()
    {
        OpenShop(0, "0,3,", 3);

        Assert.False(shop.enabled);
        for (int id = 0; id < 10; id++)
        {
            ShopItem item = Item(id);
            // For example, item 5 is column 1, row 2: x = 2.5, y = 0.5 - 2 × 1.55 = -2.6, z = -1,
            // so each row steps down 1.55 and 0.5 toward the camera.
            Near(new Vector3(id % 2 * 2.5f, 0.5f - id / 2 * 1.55f, -id / 2 * 0.5f), item.transform.position);
            Assert.Same(shopManager.ballTextures[id], item.GetComponent<MeshRenderer>().material.mainTexture);
            Assert.Equal(id * 5, item.Price);
            Assert.Equal(id == 0 || id == 3, item.AlreadyBought);
            Assert.Equal(id == 3, item.InUse);
        }
    }

    [Fact]
    public void OnceEnabledADragScrollsBetweenTheFirstRowAndTheScrollEnd()
    {
        OpenShop(0);
        var middle = new Vector3(540, 1000, 0);
        Drag(middle, -600);
        // While the shop is disabled, a drag leaves the camera at its start height.
        Assert.Equal(0.8f, camera.transform.position.y);

        shop.enabled = true;
        Drag(middle, -120);
        Assert.InRange(camera.transform.position.y, -2.2f, 0.7f);
        Drag(middle, -3000);
        // A long drag stops at item 5's parent plus camOffsetY, and a long drag back stops at 0.8.
        Assert.Equal(Item(5).transform.parent.position.y + shop.camOffsetY, camera.transform.position.y);
        Drag(middle, 3000);
        Assert.Equal(0.8f, camera.transform.position.y);
    }

    [Fact]
    public void ATapBuysWithEnoughPointsAndChoosesABoughtBall()
    {
        OpenShop(10);
        shop.enabled = true;

        // A drag that starts on item 1, and a tap at the screen's top-left corner, buy nothing.
        Drag(ScreenPoint(1), -30);
        Tap(new Vector3(0, Screen.height, 0));
        Assert.Equal((10, "0,"), (score.SpecialScore, score.Balls_Unlocked));

        Tap(ScreenPoint(2));
        // Item 2 costs 10 against a score of 10, so it is bought: 10 - 10 = 0, and 2 is appended
        // to the saved list.
        Assert.Equal((0, "0,2,"), (score.SpecialScore, PlayerPrefs.GetString("Balls_Unlocked")));
        Assert.True(Item(2).AlreadyBought);
        Tap(ScreenPoint(1));
        Assert.Equal((0, "0,2,"), (PlayerPrefs.GetInt("SpecialScore"), score.Balls_Unlocked));
        // Item 1 costs 5, more than the 0 that is left, so neither the score nor the list changes.
        Assert.False(Item(1).AlreadyBought);

        Assert.True(Item(0).InUse);
        Tap(ScreenPoint(2));
        Assert.Equal(2, PlayerPrefs.GetInt("UsingBall"));
        // Tapping a bought item saves it as UsingBall and takes InUse from item 0, so only one
        // item is in use.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(id => Item(id).InUse));
    }
}
