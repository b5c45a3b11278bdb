/*
 * Each test builds effect scripts on fresh objects, runs simulated time through the host's frames,
 * and checks the alpha, position, angle or view rectangle the effect leaves behind. The host's
 * screen is fixed at 1080 by 1920, which the sliding and screen-point checks depend on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : SceneTest
{
    [Fact]
    public void ColorFadeFadesATextOrElseAnImage()
    {
        ColorFadeEffect text = TextFade();
        ColorFadeEffect image = Add<Image>().gameObject.AddComponent<ColorFadeEffect>();
        // The text falls from 1 at 2 per unit of the third argument's rate: 0.5 after 0.25 s and 0
        // by 0.85 s; the image rises 0.8 at 1 per second, so it reaches 1 by 0.85 s as well.
        text.TriggerFading(1, 0, 2);
        image.TriggerFading(0.2f, 1, 1);
        Assert.Equal((1f, 0.2f), (Alpha(text), image.GetComponent<Image>().color.a));
        Run(0.25f);
        Assert.Equal(0.5f, Alpha(text), 3);
        Run(0.6f);
        Assert.Equal((0f, 1f), (Alpha(text), image.GetComponent<Image>().color.a));

        // Once the fade has finished, a colour set from outside is left alone by the next frame.
        text.GetComponent<Text>().color = new Color(1, 1, 1, 0.7f);
        EngineHost.Frame();
        Assert.Equal(0.7f, Alpha(text));
    }

    [Fact]
    public void ConstantFadeBlinksUntilItFadesOutForGood()
    {
        ColorFadeEffect fade = TextFade();
        var blink = fade.gameObject.AddComponent<ConstantFadeEffect>();
        blink.colorFadeEffect = fade;
        // The blink holds full alpha through the first 1.5 s, is low 1.25 s later and back up a
        // second after that.
        Run(1.5f);
        Assert.Equal(1, Alpha(fade));
        Run(1.25f);
        Assert.InRange(Alpha(fade), 0.1f, 0.4f);
        Run(1);
        Assert.InRange(Alpha(fade), 0.6f, 0.9f);

        // After disableFading the text reaches 0 within a second and stays there.
        blink.disableFading = true;
        Run(1);
        Assert.True(blink.disabledEffect);
        Assert.Equal(0, Alpha(fade));
        Run(3);
        Assert.Equal(0, Alpha(fade));
    }

    [Fact]
    public void FadeGroupFadesEveryChildFade()
    {
        var group = new GameObject("Group");
        ColorFadeEffect first = TextFade(), second = TextFade();
        first.transform.parent = group.transform;
        second.transform.parent = first.transform;
        group.AddComponent<FadeGroupEffect>().FadeAllElements(1, 0, 1);
        Run(1.1f);
        Assert.Equal((0f, 0f), (Alpha(first), Alpha(second)));
    }

    [Fact]
    public void SpawnFromAboveSlidesInAndOutAlongYOrInFromTheLeft()
    {
        var above = Add<SpawnFromAboveEffect>();
        var left = Add<SpawnFromAboveEffect>();
        left.SpawnPosition = 1;
        above.transform.position = left.transform.position = new Vector3(10, 5, 0);
        EngineHost.Frame();
        // Above starts 60 units higher, at 65; the left one starts a full screen width (1080) to
        // the left; both reach the placed position within 0.6 s.
        Assert.Equal(new Vector3(10, 65, 0), above.transform.position);
        Assert.Equal(new Vector3(10 - Screen.width, 5, 0), left.transform.position);
        Run(0.6f);
        Assert.Equal(new Vector3(10, 5, 0), above.transform.position);
        Assert.Equal(new Vector3(10, 5, 0), left.transform.position);

        // OutIn sends the first one back up to 65, passing through between after 0.3 s.
        above.OutIn = true;
        Run(0.3f);
        Assert.InRange(above.transform.position.y, 6, 64);
        Run(0.3f);
        Assert.Equal(65, above.transform.position.y);
    }

    [Fact]
    public void SpecialPointTextShowsAtTheScreenPointThenRisesAndFades()
    {
        Add<Camera>();
        ColorFadeEffect fade = TextFade();
        var effect = fade.gameObject.AddComponent<SpecialPointTextEffect>();
        effect.specialPoint_FadeFX = fade;
        EngineHost.Frame();
        Assert.Equal(0, Alpha(fade));

        effect.TriggerSpecialEffect(new Vector3(1, 2, 10));
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(1, 2, 10));
        Assert.Equal((screen.x, screen.y, 1f), (effect.transform.position.x, effect.transform.position.y, Alpha(fade)));
        Run(0.5f);
        // In 0.5 s the text rises 25 units, 50 per second, while alpha drops from 1 to 0.6, 0.8
        // per second.
        Near(new Vector3(screen.x, screen.y + 25, 0), effect.transform.position);
        Assert.Equal(0.6f, Alpha(fade), 3);
    }

    [Fact]
    public void RotatingBallTurnsAboutXAtItsSpeed()
    {
        var ball = Add<RotatingBallEffect>();
        Run(0.5f);
        // 150 degrees in 0.5 s is a turn of 300 degrees per second about X.
        Near(new Vector3(150, 0, 0), ball.transform.eulerAngles);
    }

    [Fact]
    public void SelfDestroyRemovesItsObjectAfterTheTimer()
    {
        Add<SelfDestroy>();
        // The object is still there at 2.9 s and gone by 3.1 s; Destroy takes effect at the end of
        // the frame.
        Run(2.9f);
        Assert.NotNull(Object.FindObjectOfType<SelfDestroy>());
        Run(0.2f);
        Assert.Null(Object.FindObjectOfType<SelfDestroy>());
    }

    [Fact]
    public void ViewPortFollowsTheParentsX()
    {
        var movement = Add<Camera>().gameObject.AddComponent<ViewPortMovement>();
        movement.parentReference = new GameObject("Parent").transform;
        movement.parentReference.position = new Vector3(100.25f, 7, 0);
        EngineHost.Frame();
        Rect rect = movement.GetComponent<Camera>().rect;
        // A parent x of 100.25 gives a view rectangle x of 0.25, with the full width and height
        // kept.
        Assert.Equal((0.25f, 0f, 1f, 1f), (rect.x, rect.y, rect.width, rect.height));
    }

    [Fact]
    public void CameraSwitchSlidesToTheMenuAndBackThenResetsTheMenu()
    {
        var events = Add<GameEventsManager>();
        events.ActiveMenu = 2;
        var placed = new GameObject("Menu camera");
        placed.transform.position = new Vector3(5, 0, 0);
        var view = placed.AddComponent<CameraSwitchMenuView>();
        EngineHost.Frame();
        Assert.Equal(5, view.transform.position.x);
        Assert.Equal(2, events.ActiveMenu);

        view.switchMenu = true;
        // The camera slides from x 5 to -20 within 0.6 s.
        Run(0.6f);
        Assert.Equal(-20, view.transform.position.x);

        view.switchMenu = false;
        Run(0.25f);
        Assert.InRange(view.transform.position.x, -19, 4);
        // ActiveMenu stays 2 while the camera is still sliding back and becomes 0 only once it is
        // home at x 5.
        Assert.Equal(2, events.ActiveMenu);
        Run(0.3f);
        Assert.Equal(5, view.transform.position.x);
        Assert.Equal(0, events.ActiveMenu);
    }
}
