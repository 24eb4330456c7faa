/*
 * Plays a scripted camera intro before normal gameplay starts. Start hides the gameplay UI,
 * switches off SmoothFollow and places the camera at a fixed starting pose. The coroutine then
 * works through animationData in order, tweening position and rotation while typing each step's
 * message. After the last step it fades to black, hands the camera back to SmoothFollow and fades
 * in again. Finally it restores the UI and joystick controls and re-enables the back button.
 */
using System.Collections;

using UnityEngine;

public class CameraIntroAnimationController : MonoBehaviour {
	public Vector3 startingPosition;
	public Vector3 startingRotation;
	public AnimationSources[] animationData;
	public TextMesh textmesh;
	public GameObject[] UI;
	
	private void Start() {
		foreach(var go in UI) {
			go.SetActive(false);
		}
		GetComponent<SmoothFollow>().enabled = false;
		gameObject.transform.localPosition = startingPosition;
		gameObject.transform.localRotation = Quaternion.Euler(startingRotation);
		StartCoroutine(startAnimating());
	}
	
	IEnumerator startAnimating () {
		Constants.isBackButtonDisabled = true;
		for (int i = 0; i < animationData.Length; i++) 
		{
			// Each flag is cleared by its tween's completion callback. The wait loop below uses
			// the flags to hold the next step until both tweens finish.
			bool isAnimatingPosition = false;
			if (animationData[i].animatePosition) {
				isAnimatingPosition = true;
				LeanTween.moveLocal(gameObject, animationData[i].localPosition, animationData[i].time + animationData[i].delayForText)
					.setEase(animationData[i].tweenType).setOnComplete
					(
						delegate(System.Object obj)
						{
							isAnimatingPosition = false;
						}
					);
			}

			bool isAnimatingRotation = false;
			if (animationData[i].animateRotation) {
				isAnimatingRotation = true;
				// The target is the rotation at the start of this step plus rotataionDelta, so
				// each step's deltas add up.
				LeanTween.rotate(gameObject, gameObject.transform.localRotation.eulerAngles + animationData[i].rotataionDelta, animationData[i].time + animationData[i].delayForText)
					.setEase(animationData[i].tweenTypeRotation).setOnComplete
					(
						delegate(System.Object obj)
						{
							isAnimatingRotation = false;
						}
					);
			}
			
			if (animationData[i].message.Length > 0) {
				for(int j = 1; j <= animationData[i].message.Length; j++) {
					textmesh.text = animationData[i].message.Substring(0, j);
					// Each character waits time divided by message length, so the whole message
					// takes time. Example: time 2 with a 10-character message gives 0.2 s per
					// character. Adding delayForText then matches the tween length.
					yield return new WaitForSeconds(animationData[i].time/animationData[i].message.Length);
				}
				yield return new WaitForSeconds(animationData[i].delayForText);
			}
			else {
				// An empty message adds no wait, so the step lasts only as long as its tweens;
				// with no tweens, it lasts no time at all.
				textmesh.text = string.Empty;
			}


			while(isAnimatingPosition || isAnimatingRotation) {
				yield return null;
			}
			textmesh.text = string.Empty;
		}

		gameObject.GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, 1), 1);

		yield return new WaitForSeconds(1.5f);

		// Following resumes only after the opaque fade has started, so the switch from the
		// scripted pose happens behind it.
		GetComponent<SmoothFollow>().enabled = true;

		yield return new WaitForSeconds(0.75f);

		gameObject.GetComponent<CameraFade>().StartFade(new Color(0, 0, 0, 0), 2);
		foreach(var go in UI) {
			go.SetActive(true);
		}
		// Controls are reset once the UI is visible again, before the player can use them.
		FindObjectOfType<SingleJoyStickController>().ResetControls();
		Constants.isBackButtonDisabled = false;
	}
}
