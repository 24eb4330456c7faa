/*
 * Play tests go from the menu to a mission. A player reaches the mission list with two Play
 * presses, then picks a level button. Other tests cover an empty energy store, a failed server
 * call and the retry after it, episode and random-hunt selection, and level buttons that unlock by
 * XP.
 */
using UnityEngine;
using Xunit;
using View = MainMenu.View;

public class PlayTests : GameTest
{
    static MainMenu OpenMissionList()
    {
        TutorialsDone();
        MainMenu menu = OpenMenu();
        Send(menu, "OnPlayButtonPressed");
        Assert.Equal(View.START2, menu.currentView);
        Send(menu, "OnPlayButtonPressed");
        Assert.Equal(View.LEVELSSERIAL, menu.currentView);
        return menu;
    }

    [Fact]
    public void PlayingAMissionSendsUpgradesSyncsSpendsEnergyAndLoadsItsShipLevel()
    {
        PlayerPrefs.SetInt(Constants.XpKey, 150);
        MainMenu menu = OpenMissionList();
        menu.StorePrefab.SendMessage("upgradeDamage");
        // Three seconds are not enough for the ShipLevel2 scene to load, so the menu is still the
        // current scene. One more second loads the level, with one energy spent.
        Send(Find("2").GetComponent<LevelButtonController>(), "OnSerialHuntPressed", 3);
        Assert.Equal(Scenes.Menu, Engine.Scene);
        Engine.Run(1);
        Assert.Equal("ShipLevel2", Engine.Scene);
        Assert.Equal(EnergyManager.MaxEnergy - 1, EnergyManager.EnergyValue);
    }

    [Fact]
    public void WithoutEnergyTheEnergyPopupOpensInsteadOfTheMission()
    {
        // Emptying energy on the client means the menu opens the Energy popup itself.
        for (int i = 0; i < EnergyManager.MaxEnergy; i++) EnergyManager.UseEnergy();
        MainMenu menu = OpenMissionList();
        Send(Find("1").GetComponent<LevelButtonController>(), "OnSerialHuntPressed", 4);
        Assert.True(OnScreen(menu.Energy));
        Assert.Equal(Scenes.Menu, Engine.Scene);
    }

    [Fact]
    public void TheServersNotEnoughEnergyAnswerOpensTheEnergyPopup()
    {
        for (int i = 0; i < EnergyManager.MaxEnergy; i++) EnergyManager.UseEnergy();
        MainMenu menu = OpenMenu();
        // Here the pre-play tutorial is not done, so Play goes straight to a mission. With no
        // energy the server answers that there is not enough, and the popup opens from that
        // answer.
        Send(menu, "OnPlayButtonPressed", 4);
        Assert.True(OnScreen(menu.Energy));
        Assert.Equal(Scenes.Menu, Engine.Scene);
    }

    [Fact]
    public void AServerErrorShowsTheErrorScreenWhoseRetryPlaysOnceTheServerIsBack()
    {
        MainMenu menu = OpenMissionList();
        ServerCallHandler.ServerURL = DeadUrl;
        Send(Find("1").GetComponent<LevelButtonController>(), "OnSerialHuntPressed");
        Assert.True(menu.errorScreen.gameObject.activeSelf);
        Assert.Equal(ServerConstants.Responce_NoInternetError, menu.errorScreen.message.text);
        ServerCallHandler.ServerURL = Url;
        // The retry repeats the failed play call against the live server, so it closes the error
        // screen and loads ShipLevel1.
        Send(menu.errorScreen, "OnRetryPressed", 4);
        Assert.False(menu.errorScreen.gameObject.activeSelf);
        Assert.Equal("ShipLevel1", Engine.Scene);
    }

    [Fact]
    public void EpisodesAndRandomHuntSelectWhatTheMissionListPlays()
    {
        MainMenu menu = OpenMissionList();
        Back();
        // OnSerialHuntPressed3 selects episode 3 and opens the mission list.
        Send(menu, "OnSerialHuntPressed3");
        Assert.Equal(3, Constants.CURRENT_EPISODE);
        Assert.Equal(View.LEVELSSERIAL, menu.currentView);
        Send(Find("2").GetComponent<LevelButtonController>(), "OnSerialHuntPressed", 0);
        Assert.Equal(2, Constants.Selected_Level);
        // Button "2" of episode 3 sets Selected_Level to 2 and loads the data returned by
        // getLevelData(3, 1).
        Assert.Same(LevelDataLoader.Instance.getLevelData(3, 1), LMC.currentLevelData);
        Send(menu, "OnRandomHuntPressed");
        Assert.Equal(-1, Constants.Selected_Level);
        Assert.Equal(View.START2, menu.currentView);
    }

    [Fact]
    public void LevelButtonsUnlockByXpShowKillPointsAndScrollToAButton()
    {
        PlayerPrefs.SetInt(Constants.XpKey, 150);
        OpenMenu();
        foreach (string name in new[] { "1", "2", "3" })
        {
            Transform button = Find(name).transform;
            // At 150 XP, buttons 1 and 2 show SerialCurrent and button 3 shows SerialNew, so
            // MaxUnlockedLevel is 2.
            Assert.Equal(name != "3", button.FindChild("SerialCurrent").gameObject.activeSelf);
            Assert.Equal(name == "3", button.FindChild("SerialNew").gameObject.activeSelf);
        }
        Assert.Equal(2, LevelButtonController.MaxUnlockedLevel);
        LevelButtonController third = Find("3").GetComponent<LevelButtonController>();
        Assert.Equal(LMC.calculateKp(LevelDataLoader.Instance.getLevelData(1, 2)), third.kp);
        LevelButtonsInitializer buttons = Find("LevelButtons").GetComponent<LevelButtonsInitializer>();
        buttons.setScrollPos(third);
        // Scrolling to the third button sets the scroll value to 0.6, checked to 3 decimal places.
        Assert.Equal(0.6f, buttons.scroll.Value, 3);
    }

    [Fact]
    public void KillPointsOfALevelCountItsShipsAndHelicopters()
    {
        LevelData data = LevelDataLoader.Instance.getLevelData(4, 4);
        // A ship is worth 10 kill points and a helicopter 15.
        Assert.Equal(data.ships * 10 + data.helicopters * 15, LMC.calculateKp(data));
        Assert.NotSame(data, LevelDataLoader.Instance.getLevelData(1, 4));
    }
}
