// Stand-in for the iTween plug-in: ScaleTo scales over the time through the LeanTween stand-in.
using UnityEngine;

public static class iTween
{
	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		LeanTween.scale(target, scale, time);
	}
}
