// Stand-in for the LeanTween plug-in: tweens a transform linearly (every ease) over its time, driven by a hidden object's Update.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each call adds an LTDescr to a static list and, on first use, creates a kept hidden object whose
/// Driver steps every tween each frame and drops those that report done. A tween reads its start
/// value only once its delay runs out, and a ping-pong tween never finishes.
/// </summary>
public enum LeanTweenType { linear, easeInBack, easeSpring }

public class LTDescr
{
	internal GameObject target;
	internal System.Func<Vector3> get;
	internal System.Action<Vector3> set;
	internal Vector3 to;
	internal float time;
	Vector3 from;
	float delay, elapsed;
	bool started, pingPong;
	System.Action<object> onComplete;

	public LTDescr setEase(LeanTweenType ease) { return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(System.Action onComplete) { this.onComplete = o => onComplete?.Invoke(); return this; }
	public LTDescr setOnComplete(System.Action<object> onComplete) { this.onComplete = onComplete; return this; }

	// Advances the tween; true once it is finished or its object is gone.
	internal bool Step(float dt)
	{
		if (!target) return true;
		if (!started)
		{
			if ((delay -= dt) > 0) return false;
			started = true;
			from = get();
			dt = -delay;
		}
		elapsed += dt;
		float t = time > 0 ? elapsed / time : 1;
		if (pingPong)
		{
			t %= 2;
			set(Vector3.Lerp(from, to, t > 1 ? 2 - t : t));
			return false;
		}
		set(Vector3.Lerp(from, to, System.Math.Min(t, 1)));
		if (t < 1) return false;
		onComplete?.Invoke(null);
		return true;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static Driver driver;

	class Driver : MonoBehaviour
	{
		void Update()
		{
			// A copy, since completion callbacks may start new tweens.
			foreach (LTDescr tween in tweens.ToArray())
				if (tween.Step(Time.deltaTime)) tweens.Remove(tween);
		}
	}

	static LTDescr Add(GameObject target, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 to, float time)
	{
		if (!driver)
		{
			GameObject host = new GameObject("~LeanTween");
			Object.DontDestroyOnLoad(host);
			driver = host.AddComponent<Driver>();
		}
		LTDescr tween = new LTDescr { target = target, get = get, set = set, to = to, time = time };
		tweens.Add(tween);
		return tween;
	}

	public static LTDescr moveLocal(GameObject obj, Vector3 to, float time)
	{
		Transform t = obj.transform;
		return Add(obj, () => t.localPosition, v => t.localPosition = v, to, time);
	}

	public static LTDescr moveLocalY(GameObject obj, float to, float time)
	{
		Transform t = obj.transform;
		return Add(obj, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, to, 0), time);
	}

	// The engine stand-in has no parent rotation, so world and local rotation are the same.
	public static LTDescr rotate(GameObject obj, Vector3 to, float time)
	{
		return rotateLocal(obj, to, time);
	}

	public static LTDescr rotateLocal(GameObject obj, Vector3 to, float time)
	{
		Transform t = obj.transform;
		return Add(obj, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v), to, time);
	}

	public static LTDescr scale(GameObject obj, Vector3 to, float time)
	{
		Transform t = obj.transform;
		return Add(obj, () => t.localScale, v => t.localScale = v, to, time);
	}
}
