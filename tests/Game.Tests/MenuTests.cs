/*
 * Menu tests open the Menu scene, drive MainMenu through the same messages its buttons send, and
 * check the labels, views, panels and saved preferences that result. TutorialsDone is called first
 * in most tests, and the tests that skip it check tutorial behaviour. A few tests check the Back
 * key, which closes popups before it steps back through the views and quits only from START.
 */
using UnityEngine;
using Xunit;
using View = MainMenu.View;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithSavedSettingsProgressAndLeaderboard()
    {
        TutorialsDone();
        PreferenceManager.setSoundStatus(false);
        PlayerPrefs.SetInt(Constants.XpKey, 150);
        ServerPreference.AddGold(5);
        PreferenceManager.HasLogIn = true;
        Constants.ShouldShowLevelUp = true;
        Constants.CachedServerData_GangBO.killPoints = 40;
        // The saved values above are set before the scene loads, so they show what the menu reads
        // at start-up.
        MainMenu menu = OpenMenu();
        Assert.Equal("Sounds / Off", menu.soundLabel.text);
        Assert.Equal("Music / On", menu.musicLabel.text);
        Assert.True(menu.BG.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("2", menu.levelNumber.text);
        Assert.Equal(0.25f, menu.levelBar.localScale.x);
        // Gold starts at 20 for a fresh player, so AddGold(5) shows as 25.
        Assert.Equal("25", menu.coinCurrency.text);
        Assert.Equal("1000", menu.cashCurrency.text);
        Assert.Equal("40", menu.killCount.text);
        Assert.True(OnScreen(menu.LevelUp));
        Assert.Equal("1%", menu.position.text);
        Assert.False(menu.SigIn_Btn.activeSelf);
    }

    [Fact]
    public void OptionsToggleAndSaveSoundMusicAndNotification()
    {
        TutorialsDone();
        MainMenu menu = OpenMenu();
        Send(menu, "OnOptionsPressed");
        Assert.Equal(View.OPTIONS, menu.currentView);
        Assert.True(OnScreen(menu.OptionsMenu));
        Assert.False(menu.fire[0].emit);
        // With 0 seconds no frames run, so each toggle is checked straight from the message it
        // handles.
        Send(menu, "OnSoundsPressed", 0);
        Send(menu, "OnMusicPressed", 0);
        Send(menu, "OnNotificationPressed", 0);
        Assert.Equal("Sounds / Off", menu.soundLabel.text);
        Assert.Equal("Notification / Off", menu.notificationLabel.text);
        Assert.False(PreferenceManager.getSoundStatus() || PreferenceManager.getMusicStatus() || PreferenceManager.getNotificationStatus());
        Assert.False(menu.BG.GetComponent<AudioSource>().isPlaying);
        // A second press turns music back on, so the label is checked after a full off-and-on
        // cycle.
        Send(menu, "OnMusicPressed", 0);
        Assert.Equal("Music / On", menu.musicLabel.text);
        Back();
        Assert.Equal(View.START, menu.currentView);
        Assert.False(OnScreen(menu.OptionsMenu));
        Assert.True(menu.fire[0].emit);
    }

    [Fact]
    public void BackKeyIsIgnoredBeforeThePrePlayTutorialAndWhileDisabledThenQuitsAtStart()
    {
        // TutorialsDone is not called, so at first the pre-play tutorial is not done and Back has
        // no effect.
        OpenMenu();
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(0);
        Back();
        Assert.False(Engine.QuitRequested);
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Constants.isBackButtonDisabled = true;
        Back();
        Assert.False(Engine.QuitRequested);
        Constants.isBackButtonDisabled = false;
        Back();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackKeyClosesPopupsFirstThenStepsBackThroughTheViews()
    {
        TutorialsDone();
        MainMenu menu = OpenMenu();
        var popups = new[] { ("OnEnergyPressed", menu.Energy), ("OnHealthPressed", menu.Health), ("OnLeaderboardPressed", menu.Leaderboard), ("OnOffersPressed", menu.IAPScreen) };
        foreach (var (message, panel) in popups)
        {
            // An Escape pressed 0.1 seconds after a popup opens leaves it on screen; only the next
            // Back closes it, and the view stays START.
            Send(menu, message, 0.1f);
            Engine.Press(KeyCode.Escape);
            Engine.Run(1);
            Assert.True(OnScreen(panel));
            Back();
            Assert.False(OnScreen(panel));
            Assert.Equal(View.START, menu.currentView);
        }
        Assert.False(menu.isIAPView);
        // The first Play moves START to START2 and the second moves to LEVELSSERIAL, so the two
        // Back presses then undo those steps in reverse order.
        Send(menu, "OnPlayButtonPressed");
        Send(menu, "OnPlayButtonPressed");
        Assert.Equal(View.LEVELSSERIAL, menu.currentView);
        Back();
        Assert.Equal(View.START2, menu.currentView);
        Back();
        Assert.Equal(View.START, menu.currentView);
        Assert.False(Engine.QuitRequested);
        Back();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelUpContinueFillsEnergyGivesGoldAndAsksForRatingPastLevelFive()
    {
        TutorialsDone();
        // With 1500 XP the menu shows level 6, which is past five, so Continue opens RateUs; the
        // refill tops up the one energy used, and gold goes from the starting 20 to 21.
        PlayerPrefs.SetInt(Constants.XpKey, 1500);
        EnergyManager.UseEnergy();
        Constants.ShouldShowLevelUp = true;
        MainMenu menu = OpenMenu();
        Assert.True(OnScreen(menu.LevelUp));
        Assert.Equal("6", menu.levelUpScreenVal.text);
        Send(menu, "OnLevelUpContinuePressed");
        Assert.False(OnScreen(menu.LevelUp));
        Assert.True(OnScreen(menu.RateUs));
        Assert.Equal(EnergyManager.MaxEnergy, EnergyManager.EnergyValue);
        Assert.Equal("21", menu.coinCurrency.text);
    }

    [Fact]
    public void SignInIsSavedAndHidesTheButton()
    {
        TutorialsDone();
        MainMenu menu = OpenMenu();
        Assert.True(menu.SigIn_Btn.activeSelf);
        Send(menu, "OnLoginPressed");
        Assert.True(PreferenceManager.HasLogIn);
        Assert.False(menu.SigIn_Btn.activeSelf);
    }

    [Fact]
    public void PrePlayTutorialSendsTheFirstPlayStraightToTheFirstMission()
    {
        // With no tutorials done, the first Play goes to the pre-play tutorial, which goes
        // straight to ShipLevel1 and costs one energy; the 4 seconds leave time for the server
        // round trip and the scene load.
        MainMenu menu = OpenMenu();
        Assert.True(Find("prePlayTutorial").activeSelf);
        Assert.True(Tank3DBeforePlayTutorial.GoToGameplay);
        Send(menu, "OnPlayButtonPressed", 4);
        Assert.Equal("ShipLevel1", Engine.Scene);
        Assert.Equal(EnergyManager.MaxEnergy - 1, EnergyManager.EnergyValue);
    }

    [Fact]
    public void PostPlayTutorialOpensTheMissionListOnceAndTypesItsPrompt()
    {
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
        Constants.isComingFromGameplay = true;
        MainMenu menu = OpenMenu();
        Assert.True(Find("postPlayTutorial").activeSelf);
        Assert.True(Tank3DMenuTutorialManager.IsPostPlayTutorialDone());
        Assert.Equal(View.LEVELSSERIAL, menu.currentView);
        Assert.True(Constants.isBackButtonDisabled);
        // Six seconds give the prompt time to finish typing, and each line is wrapped to 30
        // characters.
        Engine.Run(6);
        string prompt = Find("Prompt").GetComponent<TextMesh>().text;
        Assert.StartsWith("Well done Captain!", prompt);
        Assert.All(prompt.Split('\n'), line => Assert.True(line.Length <= 30));
        // A second opening shows the tutorial is marked done and is not shown again.
        OpenMenu();
        Assert.False(Find("postPlayTutorial").activeSelf);
    }

    [Fact]
    public void ResolveTextSizeBreaksAtSpacesAndKeepsItsOwnLineBreaks()
    {
        // At width 7, "one two" is exactly 7 and stays on one line, "three" breaks, the existing
        // "\n" is kept before "four", and "extraordinary" is longer than 7 yet stays whole on its
        // own line.
        Assert.Equal("one two\nthree\nfour\nextraordinary", Constants.ResolveTextSize("one two three\nfour extraordinary", 7));
    }
}
