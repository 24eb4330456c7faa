/*
 * Runs the main menu scene: it restores saved settings, places panels to match where the player
 * came from, and leads the player through gun selection, level selection and into a gameplay
 * scene. currentView is a small state machine, and OnPlayButtonPressed and OnBackButtonPressed
 * branch on it to decide which AnimateTweenUsingPositionArray panels to slide in or out. Input is
 * blocked through a counted hold (PopUps and ignoreInput) that every overlay takes and releases.
 * Starting a battle is a fixed sequence: an upgrade request, a server mission-start sync, an
 * energy bar animation, and after three seconds the scene load. Update redraws the energy and
 * health bars every frame and closes the topmost overlay on Escape or F1.
 */
using System.Collections;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// selectedLevelType holds one of these values. OnRandomHuntPressed sets RANDOM and the episode
    /// buttons set SERIAL, while SPECIAL is never assigned in this class.
    /// </summary>
    public enum LevelType
    {
        SERIAL,
        RANDOM,
        SPECIAL
    }

    /// <summary>
    /// States of the menu that currentView takes. This class never assigns LEVELSMAIN or
    /// StoreCategory itself, but OnBackButtonPressed still has branches for both.
    /// </summary>
    public enum View
    {
        OPTIONS,
        START,
        START2,
        LEVELSMAIN,
        LEVELSSERIAL,
        UPGRADE,
        STOREMAIN,
        StoreCategory
    }

    /// <summary>
    /// Degrees per second that Update turns environmentCamera around its Y axis while
    /// freezeEnvironmentRotation is false.
    /// </summary>
    public float cameraRotSpeed = 10f;

    public GameObject LevelScroll;
    public GameObject StorePrefab;
    public GameObject SigIn_Btn;

    public GameObject LevelSelectScreen;
    public AnimateTweenUsingPositionArray MainMenuBottomBar;
    public AnimateTweenUsingPositionArray StoreCategoryBottom;
    public Transform environmentCamera;
    public Animator anim;
    public AnimateTweenUsingPositionArray BackButton;
    public AnimateTweenUsingPositionArray OptionsMenu;
    public AnimateTweenUsingPositionArray BG;
    public AnimateTweenUsingPositionArray Main2;

    public AnimateTweenUsingPositionArray Energy;
    public AnimateTweenUsingPositionArray Health;
    public AnimateTweenUsingPositionArray Leaderboard;
    public AnimateTweenUsingPositionArray LevelsMain;
    public AnimateTweenUsingPositionArray RateUs;
    public AnimateTweenUsingPositionArray LevelUp;
    public AnimateTweenUsingPositionArray StoreTitle;
    public AnimateTweenUsingPositionArray OffersButtons;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray CategoryUpgradeSection;
    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray RifleBottomBar;
    public AnimateTweenUsingPositionArray SpecialBottomBar;
    public AnimateTweenUsingPositionArray UpgradeSectionBottomBar;
    public AnimateTweenUsingPositionArray UpgradeSectionUpgradePanel;
    public AnimateTweenUsingPositionArray UpgradeSectionTimer;
    public AnimateTweenUsingPositionArray UpgradeSectionButtons;
    public AnimateTweenUsingPositionArray ButtonsCategorySection;
    public AnimateTweenUsingPositionArray IAPScreen;
    public AnimateTweenUsingPositionArray SniperAlertText;
    public AnimateTweenUsingPositionArray ConnectingScreen;


    public ErrorScreenHandler errorScreen;

    public TextMesh connectingScreenTxt;
    public TextMesh coinCurrency;
    public TextMesh cashCurrency;
    public TextMesh levelNumber;
    public Transform levelBar;
    public TextMesh levelUpScreenVal;
    public TextMesh levelUpScreenReward;
    public TextMesh soundLabel;
    public TextMesh musicLabel;
    public TextMesh notificationLabel;
    public TextMesh energyTime;
    public TextMesh healthTime;

    /// <summary>
    /// One object per energy point. Update activates element i when i + 1 &lt;= EnergyValue, so an
    /// energy value of 3 lights indices 0 to 2. ReduceEnergyWithAnim and MakeEnergyBarDisappear
    /// address the top lit bar as EnergyValue - 1.
    /// </summary>
    public GameObject[] energyBars;
    /// <summary>
    /// Health is shown in tenths. A HealthPercentage of 0.67 gives (int)6.7 = 6, which lights
    /// indices 0 to 5, so any elements past index 9 never light.
    /// </summary>
    public GameObject[] healthBars;
    public GameObject SwapOutBtn;
    public GameObject sparks;
    /// <summary>
    /// Emitters switched as a group by enableFire and disableFire. Every path that covers the main
    /// bottom bar turns them off.
    /// </summary>
    public ParticleEmitter[] fire;


    /// <summary>
    /// Prefix that LoadingAnim writes with one to three trailing dots. ShowConnectingScreen
    /// replaces it.
    /// </summary>
    private string messageToShowOnConnectionScreen = "Connecting";
    public View currentView = View.START;
    /// <summary>
    /// Number of SetIgnoreInput(true) calls that have not yet been matched by a false call. Input
    /// unblocks only when this count returns to zero.
    /// </summary>
    private int PopUps = 0;
    public AnimateTweenUsingPositionArray tutorialFlow1;
    public AnimateTweenUsingPositionArray tutorialFlow2;
    public AnimateTweenUsingPositionArray tutorialFlow4;
    public AnimateTweenUsingPositionArray tutorialFlow5;

    public LevelType selectedLevelType = LevelType.SERIAL;
    /// <summary>
    /// These three view flags, together with isIAPView, tell the Escape handler which overlay to
    /// close. It checks them in a fixed order: energy, health, leaderboard, IAP.
    /// </summary>
    private bool isEnergyView = false;
    private bool isHealthView = false;
    private bool isLeaderboardView = false;
    public bool isIAPView;

    /// <summary>
    /// Local Euler angles of storeCamera, captured in Start. The transitions into START2 tween the
    /// camera back to this pose.
    /// </summary>
    public Vector3 cameraBaseRotation = Vector3.zero;


    public AudioSource energyRefillSound;
    public AudioSource energyConsumedSound;
    public AudioSource levelUpSound;

    public TextMesh position;
    public TextMesh killCount;

    private LevelData data;

    public GameObject storeCamera;
    public GameObject equipButton;
    public GameObject equippedButton;

    /// <summary>
    /// Set in every Start call from Constants.FromNextOrMenu, so its value lasts only until the
    /// menu loads again.
    /// </summary>
    public static bool IsTutorialAllowed = false;

    /// <summary>
    /// Each event starts with an empty delegate, so raising it with no subscribers does not throw.
    /// </summary>
    public static event System.Action OnPlayPressed = delegate() { };
    public static event System.Action OnPlayFromStore = delegate() { };
    public static event System.Action OnLevel1Pressed = delegate() { };
    public static event System.Action OnUpgradePressedEvent = delegate() { };
    public static event System.Action OnBackPressed = delegate() { };
    

    // Use this for initialization
    void Start()
    {
        // Read before any tween rotates storeCamera, so this is the camera's untouched starting
        // pose.
        cameraBaseRotation = storeCamera.transform.localRotation.eulerAngles;
        // Started by name because ReduceEnergyWithAnim stops it with StopCoroutine(string), and
        // Unity only stops a coroutine that way if it was started by string.
        StartCoroutine("UpdateEnergyRoutine");
        if(Constants.FromNextOrMenu) IsTutorialAllowed = true;  
        else IsTutorialAllowed = false;
        string designEvents =
            "SplashStart:LoadingStart:LoadingEnd:MainMenuScreen";
        GAManager.LogDesignEvent(designEvents);
        GAManager.LogDesignEvent("MainMenuScreen");
        Constants.reset();

        data = Methods.loadAndGetLevelData(1, 1);

        // Runs for the life of the menu and keeps the connecting text animated even while that
        // screen is hidden.
        StartCoroutine(LoadingAnim());
        // Starting the request here often lets it finish before the player opens the leaderboard.
        // Its progress is kept in leaderboardStatus.
        LoadLeaderboard();
        StartCoroutine(idle());

        // Brings the labels and the global Methods flags into line with the stored preferences
        // before any toggle is pressed.
        if (PreferenceManager.getSoundStatus())
        {
            soundLabel.text = "Sounds / On";
            Methods.isSoundEnabled = true;
        }
        else
        {
            soundLabel.text = "Sounds / Off";
            Methods.isSoundEnabled = false;
        }
        if (PreferenceManager.getMusicStatus())
        {
            musicLabel.text = "Music / On";
            Methods.isMusicEnabled = true;
            Methods.playMusic(BG.GetComponent<AudioSource>());
        }
        else
        {
            musicLabel.text = "Music / Off";
            Methods.isMusicEnabled = false;
            Methods.stopMusic(BG.GetComponent<AudioSource>());
        }
        if (PreferenceManager.getNotificationStatus())
        {
            notificationLabel.text = "Notification / On";
        }
        else
        {
            notificationLabel.text = "Notification / Off";
        }

        // There are three entry paths: returning from gameplay, arriving from the tutorial, and a
        // normal launch. On the gameplay path, once the bottom bar has arrived, a pending FromNext
        // with a finished post-play tutorial calls OnPlayButtonPressed directly, which moves the
        // view from START to START2.
        if (Constants.isComingFromGameplay)
        {
            MainMenuBottomBar.MoveToPostion(0, false, 0, delegate()
            {
                enableFire();                
                if (Constants.FromNext && Tank3DMenuTutorialManager.IsPostPlayTutorialDone())               
                {                    
                    Constants.FromNext = false;
                    Constants.Current_Scene = Constants.Android_Scene.MENU;
                    OnPlayButtonPressed();                    
                }
                
            }

            );
        }
        else
        if (Constants.isComingFromTutorial)
        {
            Main2.MoveToPostion(0, false, 0);
            GunsModel.MoveToPostion(0, false, 0);
            CategoryUpgradeSection.MoveToPostion(0, false, 0);
            tutorialFlow1.gameObject.SetActive(true);
            tutorialFlow1.MoveToPostion(0, false, 0);
            BG.MoveToPostion(0, false, 0, delegate()
            {
                freezeEnvironmentRotation = true;
            }
            );
            BackButton.MoveToPostion(0, false, 1);
            reloadCash();
            return;
        }

        else
        {
            MainMenuBottomBar.MoveToPostion(0, false, 0, delegate()
            {
                enableFire();
            }
            );
        }
        Constants.Current_Scene = Constants.Android_Scene.MENU;

        // getXP_LEVEL fills current and required by reference, and the bar width is their ratio,
        // so 30 of 120 gives a scale of 0.25.
        int current = 1, required = 1;
        int levelXP = PreferenceManager.getXP_LEVEL(ref current, ref required);
        levelNumber.text = "" + levelXP;
        levelBar.localScale = new Vector3((float)current / required, 1, 1);

        // The flag is cleared before the screen is shown, so the level-up screen appears once per
        // level-up.
        if (Constants.ShouldShowLevelUp)
        {
            Constants.ShouldShowLevelUp = false;
            ShowLevelUpScreen(levelXP);
        }
        InAppHandler.initialize();
        reloadCash();
        AdManager.ShowPHContent("main_menu");
        AdManager.HideAdmobBanner();
        // Sign-in is attempted silently only after an earlier successful login. OnAuthCB hides the
        // sign-in button if it succeeds.
        if (PreferenceManager.HasLogIn)
        {
            Social.localUser.Authenticate(OnAuthCB);
        }

        killCount.text = Constants.CachedServerData_GangBO.killPoints.ToString();
    }

    private int leaderboardStatus = 0;

    /// <summary>
    /// leaderboardStatus is 0 while the request is pending, 1 after success and -1 after any other
    /// response code. Whatever the result, the callback also closes the connecting screen if
    /// OnLeaderboardPressed opened it while waiting.
    /// </summary>
    private void LoadLeaderboard()
    {
        leaderboardStatus = 0;
        ServerCallHandler.LoadLeaderboard(this, ServerConstants.LEADERBOARD_TYPE_MONTHLY, delegate(ServerConstants.ResponceStatusCodes code, string message, LeaderBoard leaderBoard, System.Collections.Generic.List<LeaderBoardNewsBo> news)
        {
            switch (code)
            {
                case ServerConstants.ResponceStatusCodes.Success:
                    ServerCallHandler.PrintMessageInLog("Leaderboard Success: " + message);
                    leaderboardStatus = 1;
                    LoadValuesFromLeaderboard(leaderBoard, news);
                    break;
                default:
                    ServerCallHandler.PrintMessageInLog("Network error: " + message);
                    leaderboardStatus = -1;
                    break;
            }
            if (isShowingConnectingForLeaderboard)
            {
                isShowingConnectingForLeaderboard = false;
                HideConnectingScreen();
            }
        });
    }

    public void LoadValuesFromLeaderboard(LeaderBoard board, System.Collections.Generic.List<LeaderBoardNewsBo> news)
    {
        SetupTopBarLeaderboardPosition(board);
        Leaderboard.GetComponent<LeaderboardViewHandler>().SetupLeaderboard(board, board.MonthlyRemainingSeconds, board.MonthlyRewardLeaderBoard, ServerConstants.LEADERBOARD_TYPE_MONTHLY, news);
    }

    /// <summary>
    /// Compares board.count against the thresholds from Top1Percent down, and the first one it
    /// meets or exceeds gives the label. With count 40, Top1Percent 50 and Top5Percent 30, the
    /// label is "5%". A count of zero or less always shows "100%".
    /// </summary>
    public void SetupTopBarLeaderboardPosition(LeaderBoard board)
    {
        if (board.count > 0)
        {
            if (board.count >= board.Top1Percent)
            {
                position.text = "1%";
            }
            else if (board.count >= board.Top5Percent)
            {
                position.text = "5%";
            }
            else if (board.count >= board.Top20Percent)
            {
                position.text = "20%";
            }
            else if (board.count >= board.Top50Percent)
            {
                position.text = "50%";
            }
            else
            {
                position.text = "100%";
            }
        }
        else
        {
            position.text = "100%";
        }
    }

    /// <summary>
    /// Blocks input for 0.9 seconds while a selection animation plays. The Invoke supplies the
    /// matching release, so each call adds and removes exactly one hold.
    /// </summary>
    public void ItemSelected()
    {
        SetIgnoreInput(true);
        Invoke("SelectionAnimationEnded", 0.9f);
    }

    void SelectionAnimationEnded()
    {
        SetIgnoreInput(false);
    }

    bool ignoreInput = false;
    /// <summary>
    /// Holds are counted. True adds one and blocks input, and false removes one but unblocks only
    /// at zero. For example, the level-up screen takes a hold and ItemSelected adds a second; when
    /// the timer releases one, PopUps is 1 and input stays blocked until Continue is pressed.
    /// </summary>
    public void SetIgnoreInput(bool flag)
    {
        if (flag)
        {
            PopUps++;
            ignoreInput = flag;
        }
        else
        {
            PopUps--;
            if (PopUps == 0)
                ignoreInput = flag;
        }
    }

    bool isOnConnectingScreen = false;

    /// <summary>
    /// Writes one, two and then three dots, one second apart, and repeats. If the text mesh is
    /// missing it waits a single frame per step, so the loop never runs without yielding.
    /// </summary>
    IEnumerator LoadingAnim()
    {
        while (true)
        {
            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + ".";
                yield return new WaitForSeconds(1f);
            }
            else
            {
                yield return null;
            }

            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "..";
                yield return new WaitForSeconds(1f);
            }
            else
            {
                yield return null;
            }

            if (connectingScreenTxt != null)
            {
                connectingScreenTxt.text = messageToShowOnConnectionScreen + "...";
                yield return new WaitForSeconds(1f);
            }
            else
            {
                yield return null;
            }
        }
    }

    bool ignoreInput2 = false;

    public void SetIgnoreInput2(bool flag)
    {

        ignoreInput2 = flag;
    }

    /// <summary>
    /// Besides setting the text prefix, this marks isOnConnectingScreen, which makes the Escape
    /// handler ignore the key until HideConnectingScreen runs.
    /// </summary>
    public void ShowConnectingScreen(string mesage)
    {
        messageToShowOnConnectionScreen = mesage;
        isOnConnectingScreen = true;
        ConnectingScreen.MoveToPostion(0);
    }

    public void HideConnectingScreen()
    {
        isOnConnectingScreen = false;
        ConnectingScreen.MoveToPostion(1, true);
    }

    /// <summary>
    /// Turns on emission for every element of fire. disableFire below is its exact opposite.
    /// </summary>
    void enableFire()
    {
        for (var i = 0; i < fire.Length; ++i)
        {
            fire[i].emit = true;
        }
    }

    public void disableFire()
    {
        for (var i = 0; i < fire.Length; ++i)
        {
            fire[i].emit = false;
        }
    }

    /// <summary>
    /// Subscribes here and unsubscribes in OnDisable, so purchase and ad events reach this menu
    /// only while it is active.
    /// </summary>
    void OnEnable()
    {
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }

    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

    public bool freezeEnvironmentRotation = false;

    /// <summary>
    /// Runs every frame. It turns the environment camera, refreshes the refill timer texts and bar
    /// visibility, and handles the back keys.
    /// </summary>
    void Update()
    {
        if (!freezeEnvironmentRotation)
        {
            environmentCamera.Rotate(0, cameraRotSpeed * Time.deltaTime, 0);
        }

        if (EnergyManager.EnergyPercentage == 1)
        {
            energyTime.text = "is currently full";
        }
        else
        {
            // Rounds minutes up: 125 seconds gives (int)2.08 + 1 = 3. An exact 120 seconds also
            // shows 3.
            energyTime.text = "will increase in " + ((int)(EnergyManager.TimeTillNextEnergy / 60) + 1) + " minutes";
        }

        if (HealthManager.HealthPercentage == 1)
        {
            healthTime.text = "is currently full";
        }
        else
        {
            healthTime.text = "refills automatically in " + ((int)(HealthManager.RemainingSeconds / 60) + 1) + " minutes";
        }


        for (int i = 0; i < energyBars.Length; ++i)
        {
            if (i + 1 <= EnergyManager.EnergyValue)
            {
                energyBars[i].SetActive(true);
            }
            else
            {
                energyBars[i].SetActive(false);
            }
        }

        for (int i = 0; i < healthBars.Length; ++i)
        {
            if (i + 1 <= ((int)(HealthManager.HealthPercentage * 10)))
            {
                healthBars[i].SetActive(true);
            }
            else
            {
                healthBars[i].SetActive(false);
            }
        }

         // The guards run in this order: connecting screen open, input held, pre-play tutorial
         // unfinished, back button disabled globally. After that, the first open overlay is
         // closed, and only when none is open does the key act as OnBackButtonPressed.
         if (Input.GetKeyUp(KeyCode.Escape)  ||  Input.GetKeyUp(KeyCode.F1)  )
          {
            if (isOnConnectingScreen)
                return;

            if (ignoreInput == true)
            {
                return;
            }
            if (!Tank3DMenuTutorialManager.IsPrePlayTutorialDone()) return;
             if (Constants.isBackButtonDisabled)
            {
                return;
            }
            print("isIAp==" + isIAPView);

            if (isEnergyView)
            {
                isEnergyView = false;
                OnEnergyRefillCanceled();
            }
            else if (isHealthView)
            {
                isHealthView = false;
                OnHealthRefillCanceled();
            }
            else if (isLeaderboardView)
            {
                isLeaderboardView = false;
                OnLeaderboardBack();
            }

            else if (isIAPView)
            {
                // The IAP panel closes itself through its onBACK handler. isIAPView is not cleared
                // here.
                IAPScreen.SendMessage("onBACK");
            }
           
            else
            {
                OnBackButtonPressed();
            }
        }

    }

    public void reloadCash()
    {
        coinCurrency.text = "" + Constants.getPlayerCoins(); cashCurrency.text = "" + Constants.getPlayerCash();
    }
    /// <summary>
    /// Only a true status stores the ad removal and hides the banner. A false status is just
    /// logged.
    /// </summary>
    private void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        if (status)
        {
            PreferenceManager.AdsRemoved = true;
            AdManager.hideAdmob();
        }
    }

    private void updateCash(int c)
    {
        print("Coins bought" + c);

        reloadCash();

    }

    /// <summary>
    /// Enters the STOREMAIN view. It hides the main panels and gun model, and brings in the store
    /// category bar, title and offers.
    /// </summary>
    public void OnStoreButtonPressed()
    {
        AdManager.ShowPHContent("store_open");
        SniperAlertText.MoveToPostion(1, false, 0);
        disableFire();
        Main2.MoveToPostion(1);
        GunsModel.MoveToPostion(1);
        CategoryUpgradeSection.MoveToPostion(1);
        currentView = View.STOREMAIN;
        StoreCategoryBottom.MoveToPostion(0);
        StoreTitle.MoveToPostion(0);
        OffersButtons.MoveToPostion(0);
    }

    /// <summary>
    /// Marks the scene as STORE and brings in the upgrade panel, timer and buttons after a 0.5
    /// second delay, so they arrive once the main panels have started to leave.
    /// </summary>
    void OnUpgradePressed()
    {
        GAManager.LogDesignEvent("ShipArea:Upgrades");
        Constants.Current_Scene = Constants.Android_Scene.STORE;
        currentView = View.UPGRADE;
        disableFire();
        Main2.MoveToPostion(1);
        CategoryUpgradeSection.MoveToPostion(1);
        UpgradeSectionBottomBar.MoveToPostion(0);
        UpgradeSectionUpgradePanel.MoveToPostion(0, false, 0.5f);
        UpgradeSectionTimer.MoveToPostion(0, false, 0.5f);
        UpgradeSectionButtons.MoveToPostion(0, false, 0.5f);
    }

    /// <summary>
    /// On success it does the same as OnAuthCB: it saves the login so Start can sign in silently
    /// next time, loads achievements and hides the sign-in button.
    /// </summary>
    public void OnLoginPressed()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Log In successfull with google play games");
                PreferenceManager.HasLogIn = true;
                Social.LoadAchievements(OnLoadAC);
                SigIn_Btn.SetActive(false);
            }
            else
            {
                Debug.Log("Failed to sign in with Google Play Games.");
            }
        });
    }

    public void OnAchievementsPressed()
    {
        PlayServicesManager.ShowAchievement();

    }
    void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
        if (result)
        {
            PreferenceManager.HasLogIn = true;
            Social.LoadAchievements(OnLoadAC);
            SigIn_Btn.SetActive(false);
        }
    }

    public void OnLoadAC(UnityEngine.SocialPlatforms.IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }

    /// <summary>
    /// Waits a random 5 to 10 seconds and then fires one of two idle triggers. A draw above 70 out
    /// of 100 picks GroundIdle1, which happens about 30 percent of the time; otherwise it picks
    /// GroundIdle2.
    /// </summary>
    IEnumerator idle()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
            if (Random.Range(0f, 100f) > 70)
                anim.SetTrigger("GroundIdle1");
            else
                anim.SetTrigger("GroundIdle2");
        }
    }


    void OnMoreGamePressed()
    {
        AdManager.ShowPHContent("more_games");
    }

    /// <summary>
    /// Play moves the view forward: START goes to START2 (the gun view), START2 goes to
    /// LEVELSSERIAL, and LEVELSSERIAL starts a battle. In other views it only takes the short
    /// ItemSelected hold.
    /// </summary>
    public void OnPlayButtonPressed()
    {
        ItemSelected();
       
        if (currentView == View.START)
        {
            // play button
            if (Tank3DBeforePlayTutorial.GoToGameplay)
            {
                Constants.Selected_Level = 1;
                UpgradePanel.SendItemsUpgradeRequest(onStartBattle);
                return;
            }



            Constants.LevelSwitchFromMenu = true;
            disableFire();
            MainMenuBottomBar.MoveToPostion(1);
            BackButton.MoveToPostion(0, false, 1);
            OnPlayPressed();
            currentView = View.START2;
            freezeEnvironmentRotation = true;
            Main2.MoveToPostion(0, false, 0.25f);
            CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
            LevelsMain.MoveToPostion(1, false, 0.5f);
            BG.MoveToPostion(1, false, 0.25f);
            LeanTween.rotateLocal(storeCamera, cameraBaseRotation, 0.5f);
            setIsGunSelected();
            // Selected guns 1 to 4 map to the Rifle1 to Rifle4 messages on the store prefab. Any
            // other value sends no message.
            switch (PreferenceManager.getSelectedGun())
            {
                case 1:
                    StorePrefab.SendMessage("Rifle1");
                    break;
                case 2:
                    StorePrefab.SendMessage("Rifle2");
                    break;
                case 3:
                    StorePrefab.SendMessage("Rifle3");

                    break;
                case 4:
                    StorePrefab.SendMessage("Rifle4");
                    break;
            }
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu");
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea");
        }
        else if (currentView == View.LEVELSSERIAL)
        {
            // loadingEnergy stays true through the three seconds between the energy animation and
            // the scene load, so repeated presses cannot start a second launch.
            if (loadingEnergy)
            {
                return;
            }
            // The first battle started after the tutorial marks the tutorial as shown and unlocks
            // its achievement, and it does this once because the flag is cleared.
            if (Constants.isComingFromTutorial)
            {
                Constants.isComingFromTutorial = false;
                PreferenceManager.setGameTutorialShown();
                PlayServicesManager.UnlockAchievement("ACHIEVEMENT_TUTORIAL_COMPLETE_ID");
            }
           
            OnPlayPressed();

            // This local check only decides whether to try. The server sync in
            // LoadGameAfterAllChecks can still answer NotEnoughEnergy, which opens the energy
            // panel.
            if (EnergyManager.HasEnoughEnergyToPlay())
            {
                UpgradePanel.SendItemsUpgradeRequest(onStartBattle);
            }
            else
            {
                OnEnergyPressed();
            }
        }
        else if (currentView == View.START2)
        {
            //If not, go to Levels Serial Section
            Constants.LevelSwitchFromMenu = true;
            currentView = View.LEVELSSERIAL;
            disableFire();
            MainMenuBottomBar.MoveToPostion(1);
            BackButton.MoveToPostion(0, false, 1);
            LevelsMain.MoveToPostion(0, false, 0.5f);
            BG.MoveToPostion(0, false, 0.25f);
            Main2.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(1);
            // Sends the store camera to position index 4 of its tween array, which is the pose
            // used by the level views.
            storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(4);
            freezeEnvironmentRotation = false;
            StorePrefab.GetComponent<NewStoreScript>().resetUpgradeButtonsPanel();
            OnPlayFromStore();
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:PlayArrow");
            GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:PlayArrow:MissionScreen");
        }
    }


    /// <summary>
    /// Performs the same panel moves as the START2 branch of OnPlayButtonPressed, without setting
    /// LevelSwitchFromMenu or logging analytics.
    /// </summary>
    public void MoveToLevelsSection()
    {
        currentView = View.LEVELSSERIAL;
        disableFire();
        MainMenuBottomBar.MoveToPostion(1);
        BackButton.MoveToPostion(0, false, 1);
        LevelsMain.MoveToPostion(0, false, 0.5f);
        BG.MoveToPostion(0, false, 0.25f);
        Main2.MoveToPostion(1);
        CategoryUpgradeSection.MoveToPostion(1);
        storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(4);
        freezeEnvironmentRotation = false;
        StorePrefab.GetComponent<NewStoreScript>().resetUpgradeButtonsPanel();
        OnPlayFromStore();

    }

    /// <summary>
    /// Jumps straight to the START2 gun view. Once the category panel finishes its tween, it opens
    /// gun upgrades unless this is the tutorial, and sends one upgrade message for id 0 to 3 only
    /// when hasCash is true. It also selects the highest unlocked level and loads its data using
    /// the zero-based index, so a maximum of 5 reads index 4.
    /// </summary>
    public void MoveToUpgradeSection(int id, bool hasCash, bool isTutorial)
    {
        currentView = View.START2;
        MainMenuBottomBar.MoveToPostion(1);
        BackButton.MoveToPostion(0, false, 1);
        freezeEnvironmentRotation = true;
        Main2.MoveToPostion(0, false, 0.25f);
        CategoryUpgradeSection.MoveToPostion(0, false, 0.7f, delegate
        {
            if(!isTutorial)
            {
               StorePrefab.SendMessage("OnSelectedGunUpgrade");
            }
            switch (id)
            {
                case 0:
                    if (hasCash)
                    {
                        StorePrefab.SendMessage("upgradeDamage");
                    }
                    break;
                case 1:
                    if (hasCash)
                    {
                        StorePrefab.SendMessage("upgradeStability");
                    }
                    break;
                case 2:
                    if (hasCash)
                    {
                        StorePrefab.SendMessage("upgradeZoom");
                    }
                    break;
                case 3:

                    if (hasCash)
                    {
                        StorePrefab.SendMessage("upgradeClipSize");
                    }
                    break;
                default:
                    break;
            }
            
        });
        LevelsMain.MoveToPostion(1, false, 0.5f);
        BG.MoveToPostion(1, false, 0.25f);
        LeanTween.rotateLocal(storeCamera, cameraBaseRotation, 0.5f);
        setIsGunSelected();
        switch (PreferenceManager.getSelectedGun())
        {
            case 1:
                StorePrefab.SendMessage("Rifle1");
                break;
            case 2:
                StorePrefab.SendMessage("Rifle2");
                break;
            case 3:
                StorePrefab.SendMessage("Rifle3");

                break;
            case 4:
                StorePrefab.SendMessage("Rifle4");
                break;
        }

        int maxUnlockedLevel = LevelButtonController.MaxUnlockedLevel;
        Constants.Selected_Level = maxUnlockedLevel;
        LevelData levelData = LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE, maxUnlockedLevel - 1);
        LMC.currentLevelData = levelData;
    }

    /// <summary>
    /// gunMoveCounter is zero-based and the selected gun is one-based, so a counter of 2 matches
    /// gun 3 and shows Equipped. For a locked gun both buttons are left as they were.
    /// </summary>
    public void setIsGunSelected()
    {
        
        if (!Constants.getIsGunUnLocked(StorePrefab.GetComponent<NewStoreScript>().gunMoveCounter + 1))
        {
            return;
        }
        if (StorePrefab.GetComponent<NewStoreScript>().gunMoveCounter == PreferenceManager.getSelectedGun() - 1)
        {

            equipButton.SetActive(false);
            equippedButton.SetActive(true);
        }
        else
        {
            equipButton.SetActive(true);
            equippedButton.SetActive(false);
        }
    }

    /// <summary>
    /// SendItemsUpgradeRequest on this panel runs before every battle start and every exit from the
    /// START2 and UPGRADE views, and the given callback continues the flow.
    /// </summary>
    public ItemUpgradePanel UpgradePanel;

    void onStartBattle()
    {
        print("Current Gun" + PreferenceManager.getSelectedGun());

        LoadGameAfterAllChecks();
    }


    /// <summary>
    /// Sends current energy and health to the server with the selected level. Success starts the
    /// launch animation, NotEnoughEnergy opens the energy panel, and any other code shows the error
    /// screen, whose retry calls this method again.
    /// </summary>
    void LoadGameAfterAllChecks()
    {

        ServerCallHandler.SyncMissionStart(this, EnergyManager.EnergyValue, HealthManager.HealthValue, 3f, ServerConstants.SyncMissionStartStatus_DeductEnergy, Constants.Selected_Level,
            delegate(ServerConstants.ResponceStatusCodes code, string msg)
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        AllChecksSuccessfullLoadGameplay();
                        break;
                    case ServerConstants.ResponceStatusCodes.NotEnoughEnergy:
                        OnEnergyPressed();
                        break;
                    default:
                      errorScreen.ShowErrorScreen(msg, delegate { LoadGameAfterAllChecks(); });
                        break;
                }
            });

    }

    /// <summary>
    /// Plays the sound and the bar animation at once and schedules the scene load three seconds
    /// later. loadingEnergy blocks Play until then.
    /// </summary>
    private void AllChecksSuccessfullLoadGameplay()
    {
        Methods.playSound(energyConsumedSound);

        ReduceEnergyWithAnim();
        Invoke("loadGameplayScene", 3f);
        loadingEnergy = true;
    }

    /// <summary>
    /// The periodic refresh is stopped first so it cannot redraw the bar during the animation.
    /// EnergyValue has not been reduced yet (UseEnergy runs in loadGameplayScene), so EnergyValue -
    /// 1 is the top lit bar, whose first child and the sparks are shown for one second.
    /// </summary>
    void ReduceEnergyWithAnim()
    {
        StopCoroutine("UpdateEnergyRoutine");
        mEnergyBar.updateBar(EnergyManager.EnergyValue - 1);
        var go = energyBars[EnergyManager.EnergyValue - 1].transform.GetChild(0).gameObject;
        go.SetActive(true);
        sparks.SetActive(true);
      
        Invoke("MakeEnergyBarDisappear", 1f);
    }
    /// <summary>
    /// Every five seconds, passes the current energy value to EnergyManager.onEnergyUpdate if
    /// anything has subscribed to it.
    /// </summary>
    IEnumerator UpdateEnergyRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);
            if (EnergyManager.onEnergyUpdate != null)
            {
                EnergyManager.onEnergyUpdate(EnergyManager.EnergyValue);
            }
        }
    }
    /// <summary>
    /// Hides the sparks and shrinks the same top energy bar to zero width and height over one
    /// second.
    /// </summary>
    void MakeEnergyBarDisappear()
    {
        sparks.SetActive(false);
        iTween.ScaleTo(energyBars[EnergyManager.EnergyValue - 1], new Vector3(0, 0, 1), 1f);
    }


    bool loadingEnergy = false;
    /// <summary>
    /// Energy is actually spent here, after the animation. The target name is built from the level
    /// number, so level 7 gives "ShipLevel7", and then LoadingScene is loaded.
    /// </summary>
    void loadGameplayScene()
    {
        EnergyManager.UseEnergy();
        loadingEnergy = false;
        print("Selected level is " + Constants.Selected_Level);
        GAManager.LogDesignEvent("MainMenuScreen:PlayButtonMainMenu:ShipArea:PlayArrow:MissionScreen:Mission" + Constants.Selected_Level);
        SwitchScreenScript.Target = "ShipLevel" + Constants.Selected_Level;
        Constants.Bullet_Fired = 0;
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Enters the OPTIONS view. The environment stops turning only after the background tween
    /// completes.
    /// </summary>
    void OnOptionsPressed()
    {
        ItemSelected();
        currentView = View.OPTIONS;
        disableFire();
        MainMenuBottomBar.MoveToPostion(1);
        BackButton.MoveToPostion(0, false, 1);
        OptionsMenu.MoveToPostion(0, false, 0.5f);
        BG.MoveToPostion(0, false, 0.25f, delegate()
        {
            freezeEnvironmentRotation = true;
        }
        );
    }

    /// <summary>
    /// Relies on ItemSelected's fixed 0.9 second hold. The two ad variants below instead hold input
    /// until the IAP panel has arrived and enabled its back button.
    /// </summary>
    void OnOffersPressed()
    {
        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        ItemSelected();
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, delegate()
        {
            IAPScreen.SendMessage("EnableBackBtn");
        });
        AdManager.ShowPHContent("iap_open");
    }
    void OnAdCoinsPressed()
    {
        SetIgnoreInput(true);

        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, delegate()
        {
            IAPScreen.SendMessage("EnableBackBtn");
            SetIgnoreInput(false);
        });
        AdManager.ShowPHContent("iap_open");
    }
    void OnAdCashPressed()
    {
        SetIgnoreInput(true);

        Constants.IAPEventFlowString = "IAPScreen";
        GAManager.LogDesignEvent(Constants.IAPEventFlowString);
        isIAPView = true;
        IAPScreen.MoveToPostion(0, false, 0, delegate()
        {
            IAPScreen.SendMessage("EnableBackBtn");
            SetIgnoreInput(false);
        });
        AdManager.ShowPHContent("iap_open");
    }

    void OnStarterPressed()
    {
    }

    /// <summary>
    /// Reverses one step of the view state machine. From START it quits the application. START2 and
    /// UPGRADE go through the upgrade request before backFromUpgradeMenu runs.
    /// </summary>
    public void OnBackButtonPressed()
    {
        print(currentView.ToString());
        if (ignoreInput == true)
        {
            return;
        }
        if (currentView == View.START)
        {
            Application.Quit();
        }
        else if (currentView == View.OPTIONS)
        {
            ItemSelected();
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f, delegate()
            {
                enableFire();
            }
            );
            BackButton.MoveToPostion(1);
            OptionsMenu.MoveToPostion(1);
            BG.MoveToPostion(1, false, 0.125f);
            freezeEnvironmentRotation = false;
        }
        else if (currentView == View.START2)
        {
            UpgradePanel.SendItemsUpgradeRequest(backFromUpgradeMenu);
        }
        else if (currentView == View.LEVELSMAIN)
        {
            currentView = View.START;
            MainMenuBottomBar.MoveToPostion(0, false, 0.5f, delegate()
            {
                enableFire();
            }
            );
            BackButton.MoveToPostion(1);
            BG.MoveToPostion(1, false, 0.125f);
            freezeEnvironmentRotation = false;
            LevelsMain.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(1);
        }
        else if (currentView == View.LEVELSSERIAL)
        {
            // Returns from level selection to the START2 gun view. It restores the camera pose and
            // shows the currently selected gun again.
            currentView = View.START2;
            Main2.MoveToPostion(0, false, 0.5f);
            LevelsMain.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(0, false, 0.6f);
            freezeEnvironmentRotation = true;
            LeanTween.rotateLocal(storeCamera, cameraBaseRotation, 0.5f);
            BG.MoveToPostion(1, false, 0.125f);
            switch (PreferenceManager.getSelectedGun())
            {
                case 1:
                    StorePrefab.SendMessage("Rifle1");
                    break;
                case 2:
                    StorePrefab.SendMessage("Rifle2");
                    break;
                case 3:
                    StorePrefab.SendMessage("Rifle3");

                    break;
                case 4:
                    StorePrefab.SendMessage("Rifle4");
                    break;
            }
        }
        else if (currentView == View.UPGRADE)
        {
            UpgradePanel.SendItemsUpgradeRequest(backFromUpgradeMenu);
        }
        else if (currentView == View.STOREMAIN)
        {
            // Returns from the store to START2 and switches the model back to the equipped gun, so
            // a gun browsed in the store is not left on display. During the tutorial, panel 4
            // leaves and panel 5 comes in.
            currentView= View.START2;
            StoreCategoryBottom.MoveToPostion(1);
            StoreTitle.MoveToPostion(1);
            OffersButtons.MoveToPostion(1);
            Main2.MoveToPostion(0, false, 0.5f, delegate()
            {
            enableFire();            
            }
            );
            NewStoreScript newStore = StorePrefab.GetComponent<NewStoreScript>();
            newStore.ChangeGun(PreferenceManager.getSelectedGun());
            CategoryUpgradeSection.MoveToPostion(0, false, 0.6f);
                    if (Constants.isComingFromTutorial)
                    {
                        tutorialFlow4.MoveToPostion(1,true,0.5f);
                        tutorialFlow5.gameObject.SetActive(true);
                        tutorialFlow5.MoveToPostion(0, false, 0.9f);
                    }
        }
        else if (currentView == View.StoreCategory)
        {
            // Returns from a store category to START2. It closes the category buttons and bottom
            // bar, restores the equipped gun and resets the upgrade buttons.
            currentView = View.START2;
            ButtonsCategorySection.MoveToPostion(1, false, 0.5f);
            RifleBottomBar.MoveToPostion(1);
            CategoryUpgradeSection.MoveToPostion(1);
            GunsModel.MoveToPostion(1);
            Main2.MoveToPostion(0, false, 0.5f);
            NewStoreScript newStore = StorePrefab.GetComponent<NewStoreScript>();
            newStore.ChangeGun(PreferenceManager.getSelectedGun());
            newStore.resetUpgradeButtonsPanel();
            CategoryUpgradeSection.MoveToPostion(0, false, 0.6f);
        }
    }

    /// <summary>
    /// Sends the pending upgrades with no follow-up callback, so the view stays where it is.
    /// </summary>
    public void UpgradeNow()
    {
        UpgradePanel.SendItemsUpgradeRequest(null);
    }

    /// <summary>
    /// Runs after the upgrade request has completed and brings everything back to the START view.
    /// It hides the gun, level and category panels and returns the store camera to index 4.
    /// </summary>
    void backFromUpgradeMenu()
    {
        ItemSelected();
        currentView = View.START;
        MainMenuBottomBar.MoveToPostion(0, false, 0.5f, delegate()
        {
        }
        );
        LevelsMain.MoveToPostion(1);
        freezeEnvironmentRotation = false;
        storeCamera.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(4);
        BackButton.MoveToPostion(1);
        Main2.MoveToPostion(1);
        BG.MoveToPostion(1, false, 0.25f);
        CategoryUpgradeSection.MoveToPostion(1);
        StorePrefab.GetComponent<NewStoreScript>().resetUpgradeButtonsPanel();

    }

    /// <summary>
    /// Each toggle flips the stored preference, the matching global flag and the label together, so
    /// they stay in step. Music also starts or stops the background source.
    /// </summary>
    void OnSoundsPressed()
    {
        if (PreferenceManager.getSoundStatus() == true)
        {
            PreferenceManager.setSoundStatus(false);
            Methods.isSoundEnabled = false;
            soundLabel.text = "Sounds / Off";
        }
        else
        {
            PreferenceManager.setSoundStatus(true);
            Methods.isSoundEnabled = true;
            soundLabel.text = "Sounds / On";
        }

    }
    void OnMusicPressed()
    {
        if (PreferenceManager.getMusicStatus() == true)
        {
            PreferenceManager.setMusicStatus(false);
            Methods.isMusicEnabled = false;
            musicLabel.text = "Music / Off";
            Methods.stopMusic(BG.GetComponent<AudioSource>());
        }
        else
        {
            PreferenceManager.setMusicStatus(true);
            Methods.isMusicEnabled = true;
            musicLabel.text = "Music / On";
            Methods.playMusic(BG.GetComponent<AudioSource>());
        }

    }
    void OnNotificationPressed()
    {
        if (PreferenceManager.getNotificationStatus() == true)
        {
            PreferenceManager.setNotificationStatus(false);
            notificationLabel.text = "Notification / Off";
        }
        else
        {
            PreferenceManager.setNotificationStatus(true);
            notificationLabel.text = "Notification / On";
        }

    }

    void OnRemoveAdsPressed()
    {
        InAppHandler.Purchase_AdRemoval();
    }

    void OnFBLikePressed()
    {
        Application.OpenURL("https://www.facebook.com/examplegamestudio");
    }

    void OnRestorePressed()
    {
        InAppHandler.RestorePurchases();
    }
    #region Not Reusable


    /// <summary>
    /// Opens the energy panel and sets the flag that lets Escape close it. This is also the
    /// fallback whenever a battle start lacks energy.
    /// </summary>
    void OnEnergyPressed()
    {
        ItemSelected();
        isEnergyView = true;
        Energy.MoveToPostion(0);
    }

    void OnHealthPressed()
    {
        ItemSelected();
        isHealthView = true;
        Health.MoveToPostion(0);
    }

    private bool isShowingConnectingForLeaderboard = false;

    /// <summary>
    /// A pending request shows a Loading screen, which the LoadLeaderboard callback later closes. A
    /// failed request hands over to the view handler's monthly load. After a success the board is
    /// already filled in.
    /// </summary>
    void OnLeaderboardPressed()
    {
        ItemSelected();
        isLeaderboardView = true;
        Leaderboard.MoveToPostion(0);
        if (leaderboardStatus == 0)
        {
            ShowConnectingScreen("Loading");
            isShowingConnectingForLeaderboard = true;
        }
        else if (leaderboardStatus < 0)
        {
            Leaderboard.GetComponent<LeaderboardViewHandler>().OnMonthlyPressed();
        }
    }

    /// <summary>
    /// Energy bar display that is redrawn with the reduced value before the battle animation and
    /// with the full value after a refill.
    /// </summary>
    public EnergyBar mEnergyBar;


    /// <summary>
    /// A refill costs 10 coins and is tried only when energy is below full. Coins are deducted
    /// locally only after the server reports success, and a failure offers a retry of this method.
    /// With fewer than 10 coins the in-app panel opens instead; with enough coins but full energy
    /// nothing happens.
    /// </summary>
    void OnEnergyRefillPressed()
    {
        if (Constants.getPlayerCoins() >= 10 && EnergyManager.EnergyPercentage < 1)
        {
            ServerCallHandler.BuyRefill(this, ServerConstants.REFILL_TYPE_ENERGY, delegate(ServerConstants.ResponceStatusCodes code, string msg, int itemID)
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        EnergyManager.FillEnergy();
                        Constants.decrementPlayerCoins(10);
                        reloadCash();
                        OnEnergyRefillCanceled();
                         Methods.playSound(energyRefillSound);
                         mEnergyBar.updateBar(EnergyManager.EnergyValue);
                        break;
                    default:
                        errorScreen.ShowErrorScreen(msg, delegate { OnEnergyRefillPressed(); });
                        break;
                }
                HideConnectingScreen();
            });
            // Shown after the request is issued; the callback hides it whatever the result.
            ShowConnectingScreen("Refilling");
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnEnergyRefillCanceled();
        }
    }

    /// <summary>
    /// Works like OnEnergyRefillPressed for health: 10 coins, server first, local deduction on
    /// success, and the in-app panel when coins are short.
    /// </summary>
    void OnHealthRefillPressed()
    {
        if (Constants.getPlayerCoins() >= 10 && HealthManager.HealthPercentage < 1)
        {
            ServerCallHandler.BuyRefill(this, ServerConstants.REFILL_TYPE_HEALTH, delegate(ServerConstants.ResponceStatusCodes code, string msg, int itemID)
            {
                switch (code)
                {
                    case ServerConstants.ResponceStatusCodes.Success:
                        HealthManager.FillHealth();
                        Constants.decrementPlayerCoins(10);
                        reloadCash();
                        OnHealthRefillCanceled();
                        break;
                    default:
                        errorScreen.ShowErrorScreen(msg, delegate { OnHealthRefillPressed(); });
                        break;
                }
                HideConnectingScreen();
            });
            ShowConnectingScreen("Refilling");
        }
        else if (Constants.getPlayerCoins() < 10)
        {
            StorePrefab.GetComponent<NewStoreScript>().ShowInAppPanel(true);
            OnHealthRefillCanceled();
        }
    }


    /// <summary>
    /// Both cancel handlers clear their Escape flag and slide their panel out, and the refill
    /// handlers reuse them to close the panel after a purchase.
    /// </summary>
    void OnEnergyRefillCanceled()
    {
        isEnergyView = false;
        Energy.MoveToPostion(1);
    }

    void OnHealthRefillCanceled()
    {
        isHealthView = false;
        Health.MoveToPostion(1);
    }

    void OnLeaderboardBack()
    {
        isLeaderboardView = false;
        Leaderboard.MoveToPostion(1);
    }

    #endregion

    #region orey Not Reusable

    /// <summary>
    /// A Selected_Level of -1 marks a random hunt. The view goes back to START2, showing the gun
    /// model and category panels.
    /// </summary>
    void OnRandomHuntPressed()
    {
        selectedLevelType = LevelType.RANDOM;
        LevelsMain.MoveToPostion(1);
        Constants.Selected_Level = -1;
        currentView = View.START2;
        Main2.MoveToPostion(0, false, 0.25f,delegate()
        {
            enableFire();
        });
        GunsModel.MoveToPostion(0, false, 0.5f);
        CategoryUpgradeSection.MoveToPostion(0, false, 0.7f);
    }

    /// <summary>
    /// Zero-based copy of CURRENT_EPISODE, which is one-based, so episode 3 stores 2.
    /// </summary>
    private int SelectedEpisode = 0;

    #region Button Controller
    /// <summary>
    /// The four episode buttons differ only in the episode number. Each one enters LEVELSSERIAL
    /// with the serial level type and hides the levels panel.
    /// </summary>
    void OnSerialHuntPressed1()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 1;
        SelectedEpisode = 0;
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);               
    }

    void OnSerialHuntPressed2()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 2;
        SelectedEpisode = 1;        
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);
    }

    void OnSerialHuntPressed3()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 3;
        SelectedEpisode = 2;
       
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);        
    }

    void OnSerialHuntPressed4()
    {
        ItemSelected();
        Constants.CURRENT_EPISODE = 4;
        SelectedEpisode = 3;
       
        currentView = View.LEVELSSERIAL;
        selectedLevelType = LevelType.SERIAL;
        LevelsMain.MoveToPostion(1);         
    }
    #endregion
    void OnSpecialHuntPressed()
    {
    }

    #endregion


    /// <summary>
    /// Releases the hold taken by ShowLevelUpScreen. After the panel leaves, players above level 5
    /// who have not rated get the rate prompt, which takes a new hold. The reward is full energy
    /// and one gold, followed by a currency refresh.
    /// </summary>
    void OnLevelUpContinuePressed()
    {
        SetIgnoreInput(false);
        LevelUp.MoveToPostion(1, false, 0,delegate(){
         
            if (!PreferenceManager.HasRatedUs && PreferenceManager.getXP_LEVEL() > 5)
            {
                RateUs.MoveToPostion(0);
                SetIgnoreInput(true);
            }
        
        
        });
        EnergyManager.FillEnergy();
        ServerPreference.AddGold(1);
        reloadCash();
    }

#region level up
    public void ShowLevelUpPublic(int level)
    {
        ShowLevelUpScreen(level);

    }
    /// <summary>
    /// Takes an input hold that only OnLevelUpContinuePressed releases. The reward text shows 1,
    /// which matches the single gold that Continue grants.
    /// </summary>
    private void ShowLevelUpScreen(int level)
    {
        SetIgnoreInput(true);
        levelUpScreenVal.text = "" + level;
        levelUpScreenReward.text = "" + 1;
        coinCurrency.text = "" + Constants.getPlayerCoins();
        LevelUp.MoveToPostion(0);
        Methods.playSound(levelUpSound);
    }
#endregion
}
