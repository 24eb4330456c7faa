/*
 * Slides its object with LeanTween to one of the stored local positions over moveTime, activating
 * it first and optionally hiding it and calling back on arrival.
 */
using UnityEngine;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{
    public Vector3[] positions;
    public float moveTime = 0.5f;

    public void MoveToPostion(int index, bool disableOnArrive = false, float delay = 0, System.Action onComplete = null)
    {
        gameObject.SetActive(true);
        LeanTween.moveLocal(gameObject, positions[index], moveTime).setDelay(delay).setOnComplete(() =>
        {
            if (disableOnArrive) gameObject.SetActive(false);
            if (onComplete != null) onComplete();
        });
    }
}
