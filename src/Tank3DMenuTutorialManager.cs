/*
 * Saves tutorial completion in PlayerPrefs, with 1 meaning done, and on Start activates at most
 * one menu tutorial.
 */
using UnityEngine;

public class Tank3DMenuTutorialManager : MonoBehaviour
{
    const string PrePlayKey = "PrePlayTutorialDone";
    const string PostPlayKey = "PostPlayTutorialDone";
    const string AirstrikeKey = "AirstrikeTutorialDone";

    public Tank3DBeforePlayTutorial prePlayTutorial;
    public Tank3DAfterFirstLevelPlayTutorial postPlayTutorial;

    /// <summary>
    /// Any value other than 1, including an unset key's 0, reads as not done.
    /// </summary>
    public static bool IsPrePlayTutorialDone() { return PlayerPrefs.GetInt(PrePlayKey) == 1; }
    public static bool IsPostPlayTutorialDone() { return PlayerPrefs.GetInt(PostPlayKey) == 1; }
    public static bool IsAirstrikeTutorialDone() { return PlayerPrefs.GetInt(AirstrikeKey) == 1; }
    public static void SetPrePlayTutorialDone(int done) { PlayerPrefs.SetInt(PrePlayKey, done); }
    public static void SetPostPlayTutorialDone(int done) { PlayerPrefs.SetInt(PostPlayKey, done); }
    public static void SetAirstrikeTutorialDone(int done) { PlayerPrefs.SetInt(AirstrikeKey, done); }

    void Start()
    {
        // The pre-play tutorial comes first; until it is done, the post-play one never shows.
        if (!IsPrePlayTutorialDone())
        {
            prePlayTutorial.gameObject.SetActive(true);
        }
        else if (Constants.isComingFromGameplay && !IsPostPlayTutorialDone())
        {
            // The flag is saved before the tutorial is shown, so it appears only once even if it
            // is left unfinished.
            SetPostPlayTutorialDone(1);
            postPlayTutorial.gameObject.SetActive(true);
        }
    }
}
