/*
 * Tests the flow between scenes: the intro overlay's timed fade, the opening scene clearing the
 * stored name before loading scene 1, and the loading scene reading the UI type before opening
 * playing. It also covers kept singletons surviving a reload exactly once, the more-games restart
 * and the image slicer. Scene cases start either with Engine.Load by build index or with World's
 * LoadPlaying, then advance time with Run and check the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : World
{
    [Fact]
    public void IntroOverlayFadesOutAfterThreeSeconds()
    {
        LoadPlaying();
        GameObject intro = Find("Canvas/Intro");
        // The overlay stays fully opaque until 2.9 s and by 3.6 s has faded to alpha 0 and been
        // hidden.
        Run("wait 2.9");
        Assert.True(intro.activeSelf);
        Assert.Equal(1f, intro.GetComponent<CanvasGroup>().alpha);
        Run("wait 0.7");
        Assert.False(intro.activeSelf);
        Assert.Equal(0f, intro.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void OpeningClearsTheNameThenLoadsSceneOne()
    {
        Engine.Load(0);
        // The name is stored after the load starts; reading it with the default "unset" shows the
        // key was set to the empty string, not removed.
        PlayerPrefs.SetString("Lname", "player");
        // Scene 0 is still Intro at 3.4 s and has become build index 1 by 3.6 s.
        Run("wait 3.4");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Run("wait 0.2");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("", PlayerPrefs.GetString("Lname", "unset"));
    }

    [Fact]
    public void LoadingSceneAsksTheUiTypeThenOpensPlaying()
    {
        Engine.Load(1);
        // UIType is set after the load and is copied into GlobalValue.UITpyeAppear within 0.1 s.
        Camera.main.GetComponent<Service>().UIType = 2;
        Run("wait 0.1");
        Assert.Equal(2, GlobalValue.UITpyeAppear);
        // The loading scene lasts past 3.9 s and gives way to playing by 4.1 s.
        Run("wait 3.8");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Run("wait 0.2");
        Assert.Equal("playing", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("Canvas/HallPage"));
    }

    [Fact]
    public void KeptObjectsStayOnceAcrossASceneLoad()
    {
        LoadPlaying();
        AdsControl_party ads = AdsControl_party.Instance;
        Global global = Global.instance;
        GameInformation information = GameInformation.instance;
        LoadPlaying();
        Run("wait 0.1");
        // After a second load only one of each kept object is found, and each is the first
        // instance.
        Assert.Single(Object.FindObjectsOfType(typeof(AdsControl_party)));
        Assert.Single(Object.FindObjectsOfType(typeof(Global)));
        Assert.Single(Object.FindObjectsOfType(typeof(GameInformation)));
        Assert.True(ads && AdsControl_party.Instance == ads && Global.instance == global && GameInformation.instance == information);

        AdsControl_party.Instance.showAds();
        Assert.Contains("Service: an ad was asked for", output.ToString());
    }

    [Fact]
    public void MoreGamesRestartsFromTheOpening()
    {
        LoadPlaying();
        Run("wait 0.1");
        Global first = Global.instance;
        GameObject ads = AdsControl_party.Instance.gameObject, information = GameInformation.instance.gameObject;
        Run("call Global TurnMoreGame");
        // Destroyed objects compare equal to null, so all three are gone once the call returns,
        // and the screen has turned to landscape.
        Assert.True(ads == null && information == null && first == null);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Run("wait 0.1");
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        // The restart passes through Intro and reaches playing within 8 s with an active Global.
        Run("wait 8");
        Assert.Equal("playing", SceneManager.GetActiveScene().name);
        Assert.True(Global.instance && Global.instance.gameObject.activeInHierarchy);
    }

    [Fact]
    public void SlicerCutsSquareTilesFromTheTop()
    {
        Texture2D image = new Texture2D(300, 200);
        Color[] pixels = new Color[300 * 200];
        // Each pixel's red is its column and its green its row, so a sampled slice colour names
        // the source pixel it came from.
        for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(i % 300, i / 300, 0);
        image.SetPixels(pixels);

        // Slices are squares cut from the top left, and texture rows count up from the bottom.
        // Slice [0, 0] pixel (0, 49) is source (0, 199) on the top edge; slice [1, 1] pixel (10,
        // 40) is source (50 + 10, 100 + 40) = (60, 140).
        Texture2D[,] slices = ImagesSlicer.GetSlices(image, 4, 4);
        Assert.Equal(50, slices[0, 0].width);
        Assert.Equal(50, slices[0, 0].height);
        Assert.Equal(new Color(0, 199, 0), slices[0, 0].GetPixels(0, 49, 1, 1)[0]);
        Assert.Equal(new Color(199, 0, 0), slices[3, 3].GetPixels(49, 0, 1, 1)[0]);
        Assert.Equal(new Color(60, 140, 0), slices[1, 1].GetPixels(10, 40, 1, 1)[0]);

        Texture2D square = new Texture2D(300, 300);
        // On a 300-pixel square, 3 by 4 gives 75-pixel tiles, the smaller of 300 / 3 and 300 / 4.
        slices = ImagesSlicer.GetSlices(square, 3, 4);
        Assert.Equal(75, slices[2, 3].width);
        Assert.Equal(75, slices[2, 3].height);
    }
}
