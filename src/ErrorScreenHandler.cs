/*
 * Shows an error message and keeps one retry action, which OnRetryPressed runs after hiding the
 * screen.
 */
using UnityEngine;

public class ErrorScreenHandler : MonoBehaviour
{
    public TextMesh message;
    private System.Action retry;

    public void ShowErrorScreen(string msg, System.Action retry)
    {
        gameObject.SetActive(true);
        message.text = msg;
        this.retry = retry;
    }

    void OnRetryPressed()
    {
        gameObject.SetActive(false);
        retry();
    }
}
