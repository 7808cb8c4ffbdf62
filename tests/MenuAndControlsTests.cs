/*
 * Checks the menu's mode buttons, the place and laps HUD texts and the held-button controls. Each
 * test builds its few objects on a fresh engine, sets prefs or presses buttons, steps frames by
 * hand and reads results back from PlayerPrefs, Application.loadedLevelName, Text fields and
 * InputManager's values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuAndControlsTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this clears the static scene, prefs and clock
    /// before each one.
    /// </summary>
    public MenuAndControlsTests() => Engine.Reset();

    [Fact]
    public void ModeButtonsStoreTheModeAndBackShowsAnAd()
    {
        AudioSource click = new GameObject("buttonclick").AddComponent<AudioSource>();
        GoogleMobileAdsDemoScript ads = new GameObject("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        ModeSelectionScript menu = new GameObject("Menu").AddComponent<ModeSelectionScript>();

        menu.ArcadeModeClicked();
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedMode"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Assert.True(click.isPlaying);
        menu.FreeModeClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedMode"));
        menu.TimeTrialModeClicked();
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedMode"));

        menu.backbuttonclicked();
        Assert.Equal(1, ads.interstitialsAsked);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PlaceHudShowsThePlaceInArcadeOnlyAndLapsHudTheLaps()
    {
        PlayerPrefs.SetInt("SelectedMode", 3);
        PlayerPrefs.SetInt("laps", 5);
        Text place = new GameObject("Place").AddComponent<Text>();
        Text laps = new GameObject("Laps").AddComponent<Text>();
        new GameObject("Place HUD").AddComponent<PlayerPosition>().lapsText = place;
        new GameObject("Laps HUD").AddComponent<Laps>().lapsText = laps;
        // No frame has run yet, yet adding the HUDs has already written these values.
        Assert.Equal(4, PlayerPrefs.GetInt("myPos"));
        Assert.Equal(0, PlayerPrefs.GetInt("laps"));

        PlayerPrefs.SetInt("myPos", 2);
        PlayerPrefs.SetInt("laps", 2);
        Engine.Step(0.05f);
        Assert.Equal("2/4", place.text);
        Assert.Equal("2/3", laps.text);
        // A negative place still shows as 3 out of 4.
        PlayerPrefs.SetInt("myPos", -3);
        Engine.Step(0.05f);
        Assert.Equal("3/4", place.text);

        PlayerPrefs.SetInt("SelectedMode", 1);
        new GameObject("Free Place HUD").AddComponent<PlayerPosition>().lapsText = place;
        Engine.Step(0.05f);
        Assert.Equal("...", place.text);
    }

    [Fact]
    public void HeldButtonsGrowSteeringAndThrottleAndReleaseResets()
    {
        InputManager input = new GameObject("InputManager").AddComponent<InputManager>();

        input.RightButtonDown();
        Frames.Run(1);
        // Ten frames of 0.1 s with right held bring rotation to about 3, so half a second of left
        // gives about -1.5.
        Assert.Equal(3f, input.rotation, 1);
        input.ResetFlags();
        Assert.Equal(0f, input.rotation);
        input.LeftButtonDown();
        Frames.Run(0.5f);
        Assert.Equal(-1.5f, input.rotation, 1);

        input.AccerlateCar();
        Frames.Run(2);
        Assert.Equal(1f, input.accerlate, 1);
        input.ResetAccerlateCar();
        Frames.Run(0.2f);
        // Two seconds bring throttle to about 1, and 0.2 s after release it has fallen to about
        // 0.4.
        Assert.Equal(0.4f, input.accerlate, 1);
    }
}
