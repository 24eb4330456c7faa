// The host's part that Unity's scene files would hold: the menu, loading and ship level scenes built in code,
// with the objects and inspector values the scripts need.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Program loads the menu by this key, both at start and for the menu command.
    /// </summary>
    public const string Menu = "MainMenu";
    /// <summary>
    /// Every panel's non-zero slots and its starting place use this point.
    /// </summary>
    static readonly Vector3 OffScreen = new Vector3(0, -1000, 0);

    public static void Register()
    {
        Engine.Scenes[Menu] = BuildMenu;
        // The loading scene holds only SwitchScreenScript, which loads whatever scene
        // SwitchScreenScript.Target names.
        Engine.Scenes["LoadingScene"] = () => new GameObject("Loading").AddComponent<SwitchScreenScript>();
        // All five ship levels share one builder: level 3 registers "ShipLevel3".
        for (int level = 1; level <= 5; level++) Engine.Scenes["ShipLevel" + level] = BuildShipLevel;
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Makes count objects named name1 to nameCount, each with an inactive child called Spark:
    /// Bars("energyBar", 5, root) gives energyBar1 to energyBar5.
    /// </summary>
    static GameObject[] Bars(string name, int count, Transform parent)
    {
        return Enumerable.Range(1, count).Select(i =>
        {
            GameObject bar = Make(name + i, parent);
            Make("Spark", bar.transform, false);
            return bar;
        }).ToArray();
    }

    // Fills each unset public field of a scene object with a new object of the field's type, named after it;
    // a panel gets an on-screen position 0 and off-screen others, and starts off-screen.
    static void Fill(Component owner)
    {
        foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that are already set are kept, so values assigned before Fill survive; value
            // types are never null and are always skipped.
            if (f.GetValue(owner) != null) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(owner, Make(f.Name, owner.transform));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                GameObject go = Make(f.Name, owner.transform);
                // A Transform cannot be added as a component, so the new object's own transform is
                // used; any other component type is added through the generic AddComponent called
                // by reflection.
                f.SetValue(owner, f.FieldType == typeof(Transform) ? go.transform
                    : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
            }
            // Only a panel that was just created here is placed, since fields that were already
            // set are skipped above.
            if (f.GetValue(owner) is AnimateTweenUsingPositionArray panel) Place(panel, Vector3.zero);
        }
    }

    static void Place(AnimateTweenUsingPositionArray panel, Vector3 onScreen)
    {
        // Slot 0 is on screen and slots 1 to 4 are off screen, so MoveToPostion(0) brings a panel
        // in and any of 1 to 4 takes it away.
        panel.positions = new[] { onScreen, OffScreen, OffScreen, OffScreen, OffScreen };
        // Every panel starts off screen until something moves it to slot 0.
        panel.transform.localPosition = OffScreen;
    }

    static T Panel<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        // Puts component T and a panel tween on the same object, then fills T's empty fields.
        T c = Add<T>(name, parent, active);
        Place(c.gameObject.AddComponent<AnimateTweenUsingPositionArray>(), Vector3.zero);
        Fill(c);
        return c;
    }

    static void BuildMenu()
    {
        // An InAppHandler is added only when none is found, so loading the menu again does not add
        // a second one.
        if (!UnityEngine.Object.FindObjectOfType<InAppHandler>()) Add<InAppHandler>("InAppHandler");
        MainMenu menu = Add<MainMenu>("MainMenu");
        Transform root = menu.transform;
        menu.anim = Add<Animator>("anim", root);
        menu.fire = new[] { Add<ParticleEmitter>("fire1", root), Add<ParticleEmitter>("fire2", root) };
        // One bar per energy point, so EnergyBar can light the first EnergyValue of them.
        menu.energyBars = Bars("energyBar", EnergyManager.MaxEnergy, root);
        menu.healthBars = Bars("healthBar", 10, root);
        menu.mEnergyBar = Add<EnergyBar>("mEnergyBar", root);
        // The bar script shares the menu's array, so it switches the same objects on and off.
        menu.mEnergyBar.bars = menu.energyBars;
        menu.UpgradePanel = Add<ItemUpgradePanel>("UpgradePanel", root);
        NewStoreScript store = Add<NewStoreScript>("StorePrefab", root);
        // Assigned before Fill so Fill keeps it: store upgrades queue on the menu's own panel
        // rather than on a second one.
        store.upgradePanel = menu.UpgradePanel;
        Fill(store);
        menu.StorePrefab = store.gameObject;
        menu.storeCamera = Make("storeCamera", root);
        Place(menu.storeCamera.AddComponent<AnimateTweenUsingPositionArray>(), Vector3.zero);
        menu.Leaderboard = Panel<LeaderboardViewHandler>("Leaderboard", root).GetComponent<AnimateTweenUsingPositionArray>();
        // Made inactive; MoveToPostion activates it when it is shown.
        InAppScreenHandler iap = Panel<InAppScreenHandler>("IAPScreen", root, false);
        menu.IAPScreen = iap.GetComponent<AnimateTweenUsingPositionArray>();
        // The IAP screen's on-screen point is (0, 20, 0), so show lists it only near there.
        menu.IAPScreen.positions[0] = new Vector3(0, 20, 0);
        menu.errorScreen = Add<ErrorScreenHandler>("errorScreen", root, false);
        Fill(menu.errorScreen);
        // Runs after the explicit assignments so it fills only the gaps; BG, LevelsMain and the
        // other fields used below exist only after this call.
        Fill(menu);
        menu.BG.gameObject.AddComponent<AudioSource>();

        Transform levels = menu.LevelsMain.transform;
        LevelButtonsInitializer buttons = Add<LevelButtonsInitializer>("LevelButtons", levels);
        buttons.scroll = Add<tk2dUIScrollableArea>("scroll", levels);
        buttons.content = buttons.transform;
        for (int i = 1; i <= 5; i++)
        {
            LevelButtonController button = Add<LevelButtonController>(i.ToString(), buttons.transform);
            // Levels are zero-based: button "3" gets level 2, unlockXP 200 and x = 600.
            button.level = i - 1;
            button.unlockXP = (i - 1) * 100;
            button.transform.localPosition = new Vector3(i * 200, 0, 0);
            foreach (string state in new[] { "SerialCurrent", "SerialNew", "SerialOld" }) Make(state, button.transform);
        }
        buttons.scroll.ContentLength = 1000;

        Tank3DMenuTutorialManager tutorials = Add<Tank3DMenuTutorialManager>("Tutorials", root);
        tutorials.prePlayTutorial = Add<Tank3DBeforePlayTutorial>("prePlayTutorial", tutorials.transform, false);
        // The chained assignment stores the tutorial in the manager and in a local variable.
        Tank3DAfterFirstLevelPlayTutorial post = tutorials.postPlayTutorial = Add<Tank3DAfterFirstLevelPlayTutorial>("postPlayTutorial", tutorials.transform, false);
        post.menu = menu;
        // menu is set first so Fill keeps it and fills only the remaining fields, PlayEnforcer
        // among them.
        Fill(post);
        // The prompt text sits under PlayEnforcer, which is then switched off, so the prompt stays
        // hidden until PlayEnforcer is turned on.
        Add<TextMesh>("Prompt", post.PlayEnforcer);
        post.PlayEnforcer.gameObject.SetActive(false);
    }

    static void BuildShipLevel()
    {
        GameObject hud = Make("HUD"), weapons = Make("WeaponButtons");
        Add<SingleJoyStickController>("Joystick", hud.transform);
        TurretController turret = Add<TurretController>("Turret");
        turret.rocketController_01 = Add<RocketController>("Launcher1", turret.transform);
        turret.rocketController_02 = Add<RocketController>("Launcher2", turret.transform);
        turret.rocketController_03 = Add<RocketController>("Launcher3", turret.transform);

        BattleShipAntiAirTutorial antiAir = Add<BattleShipAntiAirTutorial>("AntiAirTutorial");
        antiAir.uiToDisable = new[] { weapons };
        Fill(antiAir);
        // ZoomArrow exists only after Fill above, and it starts hidden.
        antiAir.ZoomArrow.gameObject.SetActive(false);
        CameraIntroAnimationController intro = Add<CameraIntroAnimationController>("Main Camera");
        intro.gameObject.AddComponent<SmoothFollow>();
        intro.gameObject.AddComponent<CameraFade>();
        intro.startingPosition = new Vector3(0, 50, -200);
        intro.UI = new[] { hud };
        // Two intro steps: a move, then a 90-degree turn about y, each lasting 2 seconds with its
        // message after 1 second.
        intro.animationData = new[]
        {
            new AnimationSources { animatePosition = true, localPosition = new Vector3(0, 30, -100), time = 2, delayForText = 1, message = "Captain, enemy ships ahead." },
            new AnimationSources { animateRotation = true, rotataionDelta = new Vector3(0, 90, 0), time = 2, delayForText = 1, message = "Sink them all!" },
        };
        // Runs last, so the intro's explicit values are kept and only the empty fields are filled.
        Fill(intro);

    }
}
