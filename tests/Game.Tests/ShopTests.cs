/*
 * Shop tests cover the menu's gold refills, the IAP screen, the leaderboard band in the top bar,
 * purchases made through Prime31.GoogleIAB, and cash upgrades. Each money step is checked both in
 * the saved values and in the labels, including what happens when the player has too little money
 * or the server is unreachable.
 */
using UnityEngine;
using Xunit;
using View = MainMenu.View;

public class ShopTests : GameTest
{
    [Fact]
    public void RefillsCostTenGoldThroughTheServerAndDoNothingWhenFull()
    {
        TutorialsDone();
        EnergyManager.UseEnergy();
        MainMenu menu = OpenMenu();
        // An energy refill costs 10 gold, so 20 becomes 10. A second refill at full energy, and a
        // health refill, leave the 10 unchanged.
        Send(menu, "OnEnergyRefillPressed");
        Assert.Equal(EnergyManager.MaxEnergy, EnergyManager.EnergyValue);
        Assert.Equal("10", menu.coinCurrency.text);
        Send(menu, "OnEnergyRefillPressed");
        Send(menu, "OnHealthRefillPressed");
        Assert.Equal(10, Constants.getPlayerCoins());
    }

    [Fact]
    public void TooLittleGoldOpensTheCoinsPanelAndAServerErrorOffersARetry()
    {
        TutorialsDone();
        EnergyManager.UseEnergy();
        // 20 - 15 leaves 5 gold, below the refill price of 10, so the IAP screen opens on its
        // coins panel.
        ServerPreference.AddGold(-15);
        MainMenu menu = OpenMenu();
        Send(menu, "OnEnergyRefillPressed");
        Assert.True(OnScreen(menu.IAPScreen));
        Assert.True(menu.isIAPView);
        Assert.True(Find("CoinsPanel").activeSelf);
        Assert.False(Find("CashPanel").activeSelf);
        Back();
        // Gold is now 15. The dead server fails the refill and no gold is taken; the retry against
        // the live server takes 10, leaving 5.
        ServerPreference.AddGold(10);
        ServerCallHandler.ServerURL = DeadUrl;
        Send(menu, "OnEnergyRefillPressed");
        Assert.True(menu.errorScreen.gameObject.activeSelf);
        Assert.Equal(15, Constants.getPlayerCoins());
        ServerCallHandler.ServerURL = Url;
        Send(menu.errorScreen, "OnRetryPressed");
        Assert.Equal(EnergyManager.MaxEnergy, EnergyManager.EnergyValue);
        Assert.Equal(5, Constants.getPlayerCoins());
    }

    [Theory]
    [InlineData(100, "1%")]
    [InlineData(60, "5%")]
    [InlineData(20, "20%")]
    [InlineData(15, "50%")]
    [InlineData(5, "100%")]
    [InlineData(0, "100%")]
    public void TopBarShowsTheBestLeaderboardBandReached(int count, string expected)
    {
        MainMenu menu = new GameObject("menu").AddComponent<MainMenu>();
        menu.position = new GameObject("position").AddComponent<TextMesh>();
        menu.SetupTopBarLeaderboardPosition(new LeaderBoard { count = count, Top1Percent = 100, Top5Percent = 50, Top20Percent = 20, Top50Percent = 10 });
        Assert.Equal(expected, menu.position.text);
    }

    [Fact]
    public void AFailedLeaderboardLoadClosesTheConnectingScreenAndShowsTheMonthlyBoardWhenOpened()
    {
        TutorialsDone();
        ServerCallHandler.ServerURL = DeadUrl;
        // With no run time and a dead server, the leaderboard load fails, and the reward text
        // stays empty until a later open against the live server fills it with 100.
        MainMenu menu = OpenMenu(0);
        Send(menu, "OnLeaderboardPressed");
        Assert.False(OnScreen(menu.ConnectingScreen));
        Back();
        Assert.False(OnScreen(menu.Leaderboard));
        LeaderboardViewHandler view = menu.Leaderboard.GetComponent<LeaderboardViewHandler>();
        Assert.Equal("", view.rewardText.text);
        ServerCallHandler.ServerURL = Url;
        Send(menu, "OnLeaderboardPressed");
        Assert.True(OnScreen(menu.Leaderboard));
        Assert.Equal("100", view.rewardText.text);
        Back();
        Assert.False(OnScreen(menu.Leaderboard));
    }

    [Fact]
    public void UnpaidPurchasesAreCancelledAndRestoringTwiceWorks()
    {
        TutorialsDone();
        MainMenu menu = OpenMenu();
        bool cancelled = false;
        // While GoogleIAB.paid is false, a purchase raises InAppCanceled and leaves cash and the
        // ads flag unchanged.
        InAppHandler.InAppCanceled += () => cancelled = true;
        Send(menu, "OnOffersPressed");
        Assert.True(menu.isIAPView);
        Send(menu.IAPScreen, "Offer1Selected");
        Send(menu, "OnRemoveAdsPressed");
        Assert.True(cancelled);
        Assert.Equal(1000, Constants.getPlayerCash());
        Assert.False(PreferenceManager.AdsRemoved);
        // Console output is captured so the test can check that two restores in a row log a
        // successful inventory query and no exception.
        var log = new System.IO.StringWriter();
        System.IO.TextWriter stdout = System.Console.Out;
        System.Console.SetOut(log);
        Send(menu, "OnRestorePressed");
        Send(menu, "OnRestorePressed");
        System.Console.SetOut(stdout);
        Assert.Contains("queryInventorySucceededEvent", log.ToString());
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(Constants.InApp_PriceList.ContainsKey(InAppHandler.InAppID_AdRemoval));
        Send(menu.IAPScreen, "OnClosePressed");
        Assert.False(menu.IAPScreen.gameObject.activeSelf);
        Assert.False(menu.isIAPView);
        // ShowInAppPanel(false) switches the store to its cash panel, which shows after one
        // second.
        menu.StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(false);
        Engine.Run(1);
        Assert.True(Find("CashPanel").activeSelf);
    }

    [Fact]
    public void APaidPurchaseIsVerifiedByTheServerAndAddsToSavedAndShownValues()
    {
        TutorialsDone();
        Prime31.GoogleIAB.paid = true;
        MainMenu menu = OpenMenu();
        Send(menu, "OnOffersPressed");
        Send(menu.IAPScreen, "Offer1Selected");
        // The bought cash is added to the saved value and to both currency labels.
        Assert.Equal(1000 + InAppHandler.Cash1, Constants.getPlayerCash());
        Assert.Equal("" + (1000 + InAppHandler.Cash1), menu.cashCurrency.text);
        Assert.Equal("" + (1000 + InAppHandler.Cash1), menu.IAPScreen.GetComponent<InAppScreenHandler>().cashCurrency.text);
        Send(menu, "OnRemoveAdsPressed");
        Assert.True(PreferenceManager.AdsRemoved);
    }

    [Fact]
    public void StoreAndUpgradeViewsOpenAndGoBack()
    {
        TutorialsDone();
        MainMenu menu = OpenMenu();
        Send(menu, "OnPlayButtonPressed");
        Send(menu, "OnStoreButtonPressed");
        Assert.Equal(View.STOREMAIN, menu.currentView);
        Assert.True(OnScreen(menu.StoreTitle) && OnScreen(menu.StoreCategoryBottom) && OnScreen(menu.OffersButtons));
        Back();
        Assert.Equal(View.START2, menu.currentView);
        Assert.False(OnScreen(menu.StoreTitle));
        Back();
        Send(menu, "OnUpgradePressed");
        Assert.Equal(View.UPGRADE, menu.currentView);
        Assert.True(OnScreen(menu.UpgradeSectionUpgradePanel));
        Back();
        Assert.Equal(View.START, menu.currentView);
    }

    [Fact]
    public void MoveToUpgradeSectionBuysOneLevelWithCashOrOpensTheCashPanel()
    {
        TutorialsDone();
        MainMenu menu = OpenMenu();
        // Buying one Gun1Damage level takes 100 cash, so 1000 becomes 900.
        menu.MoveToUpgradeSection(0, true, false);
        Engine.Run(2);
        Assert.Equal(View.START2, menu.currentView);
        Assert.Equal(1, PlayerPrefs.GetInt("Gun1Damage"));
        Assert.Equal("900", menu.cashCurrency.text);
        Assert.True(menu.StorePrefab.GetComponent<NewStoreScript>().upgradeButtons.activeSelf);
        // That leaves 900 - 850 = 50 cash. This is too little for the stability level, which stays
        // at 0, so the IAP cash panel opens instead.
        ServerPreference.AddCash(-850);
        menu.MoveToUpgradeSection(1, true, true);
        Engine.Run(2);
        Assert.Equal(0, PlayerPrefs.GetInt("Gun1Stability"));
        Assert.True(menu.isIAPView);
        Assert.True(Find("CashPanel").activeSelf);
    }
}
