using UnityEngine;

public class Tank3DBeforePlayTutorial : MonoBehaviour
{
    public static bool GoToGameplay;

    void Start()
    {
        // Saved at once, so the prompt shows at most once even if the game is left early.
        GoToGameplay = true;
        Tank3DMenuTutorialManager.SetPrePlayTutorialDone(1);
    }

    void OnDisable()
    {
        GoToGameplay = false;
    }
}
