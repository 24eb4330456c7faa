/*
 * Ship level tests load ShipLevel1 directly and step the engine frame by frame or by seconds. They
 * check the intro camera's timed sequence, the anti-air tutorial that runs once, and the turret's
 * launchers.
 */
using UnityEngine;
using Xunit;

public class ShipLevelTests : GameTest
{
    /// <summary>
    /// The first object of type T in the scene, found through FindObjectOfType.
    /// </summary>
    static T Get<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    [Fact]
    public void IntroCameraMovesTypesFadesThenHandsBackFollowCameraControlsAndBackKey()
    {
        TutorialsDone();
        Engine.Load("ShipLevel1");
        // The joystick is set before the intro, and the assertion at the end shows it has been
        // reset to zero once the intro is over.
        Get<SingleJoyStickController>().direction = Vector2.one;
        Engine.Frame();
        CameraIntroAnimationController intro = Get<CameraIntroAnimationController>();
        Assert.False(Find("HUD").activeSelf);
        Assert.False(intro.GetComponent<SmoothFollow>().enabled);
        Assert.True(Constants.isBackButtonDisabled);
        Engine.Run(1);
        // While typing is under way, the shown text is a prefix of the first message, and it is
        // not empty.
        Assert.StartsWith(intro.textmesh.text, intro.animationData[0].message);
        Assert.NotEqual("", intro.textmesh.text);
        Engine.Run(5.5f);
        Assert.Equal(new Vector3(0, 30, -100).ToString(), intro.transform.localPosition.ToString());
        Assert.Equal(90f, intro.transform.localRotation.eulerAngles.y, 2);
        Assert.False(Find("HUD").activeSelf);
        // After 3 more seconds the intro hands back the HUD, the follow camera and the back key; 2
        // seconds after that the fade has reached full transparency.
        Engine.Run(3);
        Assert.True(Find("HUD").activeSelf);
        Assert.True(intro.GetComponent<SmoothFollow>().enabled);
        Assert.False(Constants.isBackButtonDisabled);
        Assert.Equal(Vector2.zero.ToString(), Get<SingleJoyStickController>().direction.ToString());
        Engine.Run(2);
        Assert.Equal(0f, intro.GetComponent<CameraFade>().fadeColor.a);
    }

    [Fact]
    public void AntiAirTutorialShowsOnceAndStepsWithGuidedFire()
    {
        Engine.Load("ShipLevel1");
        Engine.Frame();
        GameObject tutorial = Find("AntiAirTutorial"), arrow = Find("ZoomArrow"), weapons = Find("WeaponButtons");
        Assert.True(arrow.activeSelf);
        Assert.False(weapons.activeSelf);
        Assert.True(Tank3DMenuTutorialManager.IsAirstrikeTutorialDone());
        // The first guided-fire press hides the zoom arrow and brings up the weapon buttons; the
        // second, once the text has typed in 4 seconds, closes the tutorial.
        tempEvent.GuidedFirePressed();
        Assert.False(arrow.activeSelf);
        Assert.True(weapons.activeSelf);
        Engine.Run(4);
        Assert.Equal(Constants.ResolveTextSize("Anti-Air Missles can damage ships as well but are not very effective", 28), Find("TutorialText").GetComponent<TextMesh>().text);
        tempEvent.GuidedFirePressed();
        Assert.False(tutorial.activeSelf);
        // Reloading the level shows the tutorial is marked done: it stays hidden and the weapons
        // show at once.
        Engine.Load("ShipLevel1");
        Engine.Frame();
        Assert.False(Find("AntiAirTutorial").activeSelf);
        Assert.True(Find("WeaponButtons").activeSelf);
    }

    [Fact]
    public void TurretArmsItsLaunchersFiresThemAllAndTurns()
    {
        TutorialsDone();
        Engine.Load("ShipLevel1");
        Engine.Frame();
        TurretController turret = Get<TurretController>();
        Assert.Equal(turret.turretDamage, turret.rocketController_03.damage);
        Constants.Bullet_Fired = 0;
        turret.fire();
        // A single fire() launches all three launchers, so Bullet_Fired counts 3.
        Assert.Equal(3, Constants.Bullet_Fired);
        turret.turnTurret(30);
        turret.turnTurret(30);
        // Turns add up: two turns of 30 give 60 degrees around y.
        Assert.Equal(60f, turret.transform.localRotation.eulerAngles.y, 2);
    }
}
