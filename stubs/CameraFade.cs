// Stand-in for the CameraFade camera script: fades its screen colour linearly to another over a time.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	public Color fadeColor = new Color(0, 0, 0, 0);
	Color from, to;
	float duration, elapsed;

	public void StartFade(Color color, float seconds)
	{
		from = fadeColor;
		to = color;
		duration = seconds;
		elapsed = 0;
	}

	void Update()
	{
		if (elapsed >= duration) return;
		elapsed += Time.deltaTime;
		fadeColor = Color.Lerp(from, to, System.Math.Min(elapsed / duration, 1));
	}
}
