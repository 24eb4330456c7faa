/*
 * Shows a short message on the main menu after the first level. While it is enabled, the back
 * button is blocked and the scroll collider is set as a trigger; both are undone on disable. Start
 * moves the menu to the levels section and waits 0.7 s. It then shows PlayEnforcer and types the
 * message into that object's first empty TextMesh.
 */
using System.Collections;
using UnityEngine;
public class Tank3DAfterFirstLevelPlayTutorial : MonoBehaviour {
	public MainMenu menu;
	public Transform PlayEnforcer;
	public BoxCollider scroll;

	void OnEnable()
    {        
        Constants.isBackButtonDisabled = true;
        scroll.isTrigger = true;
    }
    void OnDisable()
    {   
        Constants.isBackButtonDisabled = false;
        // The collider is checked before use because it may already be destroyed when this object
        // is disabled during teardown.
        if(scroll)
        scroll.isTrigger = false;
    }

    IEnumerator Start()
    {
        Constants.isBackButtonDisabled = true;
		menu.MoveToLevelsSection();
        yield return new WaitForSeconds(.7f);
		ActivateObject(PlayEnforcer, "Well done Captain! You performed remarkebaly as expected! Now start the next mission, we expect nothing\nless from you.",30);
    }

    void ActivateObject(Transform objectToActivate, string str, int width)
    {
        objectToActivate.gameObject.SetActive(true);
        TextMesh[] texts = objectToActivate.GetComponentsInChildren<TextMesh>();
        foreach (var text in texts)
        {
            // Only the first TextMesh with empty text receives the message; if every TextMesh
            // already has text, nothing is typed.
            if(text.text.Equals(string.Empty))
            {
                SetText(text, str, width);
                break;
            }
        }
    }
    void SetText(TextMesh text, string str, int width)
    {
        // The message is first passed through ResolveTextSize with width. It is then typed at 28
        // characters per second.
        StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28));
    }
    IEnumerator AnimateText(TextMesh text, string str, int speed)
    {
        for (int i = 1; i <= str.Length; i++)
        {
            text.text = str.Substring(0, i);
            yield return new WaitForSeconds(1f / speed);
        }
    }
}
