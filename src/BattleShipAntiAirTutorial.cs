/*
 * Runs a one-time anti-air tutorial. Start either shows it or hides itself at once if it has
 * already been seen. OnEnable subscribes FirePressed to the guided-fire event, and each fire press
 * advances the tutorial. The first press swaps the arrow prompt for a second message and restores
 * the hidden UI. The next press deactivates the object, which unsubscribes it through OnDisable.
 * SetText and AnimateText type each message out one character at a time.
 */
using System.Collections;
using UnityEngine;
public class BattleShipAntiAirTutorial : MonoBehaviour
{
    public TextMesh TutorialText;
    public Transform ZoomArrow;
    public GameObject[] uiToDisable;
    /// <summary>
    /// Holds the running typing coroutine so SetText can stop it before starting a new one;
    /// otherwise two messages would write into the same TextMesh at once.
    /// </summary>
    IEnumerator routine = null;

    void OnEnable()
    {
        tempEvent.OnGuidedFire += FirePressed;
        Constants.isBackButtonDisabled = true;
    }
    void OnDisable()
    {
        tempEvent.OnGuidedFire -= FirePressed;
        Constants.isBackButtonDisabled = false;
    }

    void Start()
    {
        // The tutorial is marked done before it is shown, so leaving partway through still skips
        // it next time.
        if (!Tank3DMenuTutorialManager.IsAirstrikeTutorialDone())
        {
            Tank3DMenuTutorialManager.SetAirstrikeTutorialDone(1);
            ZoomArrow.gameObject.SetActive(true);
            foreach (var item in uiToDisable)
            {
                item.SetActive(false);
            }
            Constants.isBackButtonDisabled = true;

        }
        else
        {
            Constants.isBackButtonDisabled = false;
            gameObject.SetActive(false);
            return;
        }
        SetText("Use Anti-Air Missles to take down the helicopter");
        // Pulses the arrow between its current scale and 0.7 every half second, repeating until it
        // is deactivated.
        LeanTween.scale(ZoomArrow.gameObject, Vector2.one * 0.7f, .5f).setLoopPingPong();
        Constants.isBackButtonDisabled = true;
    }
    void FirePressed()
    {
        // An active arrow means this is the first press; any later press closes the tutorial.
        if (ZoomArrow.gameObject.activeSelf)
        {
            ZoomArrow.gameObject.SetActive(false);
            SetText("Anti-Air Missles can damage ships as well but are not very effective");
            foreach (var item in uiToDisable)
            {
                item.SetActive(true);
            }
        }
        else
            gameObject.SetActive(false);
        // The back button is re-enabled after either press.
        Constants.isBackButtonDisabled = false;
    }
    void Update()
    {

    }
    void SetText(string text)
    {
        if (routine != null)
            StopCoroutine(routine);
        // Text is first passed through ResolveTextSize with 28. The same 28 then sets the typing
        // speed.
        routine = AnimateText(Constants.ResolveTextSize(text, 28), 28);
        StartCoroutine(routine);
    }
    IEnumerator AnimateText(string text, int speed)
    {
        // At speed 28 each character waits 1/28 ≈ 0.036 s, so a 50-character message finishes in
        // about 1.8 s.
        for (int i = 1; i <= text.Length; i++)
        {
            TutorialText.text = text.Substring(0, i);
            yield return new WaitForSeconds(1f / speed);
        }
    }
}
