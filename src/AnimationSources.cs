/*
 * Holds one camera intro step: an optional move or turn, its duration and easing, and a message
 * shown after delayForText.
 */
using UnityEngine;

[System.Serializable]
public class AnimationSources
{
    public bool animatePosition;
    public Vector3 localPosition;
    public bool animateRotation;
    public Vector3 rotataionDelta;
    public float time;
    public float delayForText;
    public LeanTweenType tweenType;
    public LeanTweenType tweenTypeRotation;
    public string message = "";
}
