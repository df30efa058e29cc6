// Stand-in for the iTween animation library: ScaleTo / ScaleFrom scale localScale linearly over scaled time, then send oncomplete.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		none
	}

	public enum EaseType
	{
		linear
	}

	Vector3 from;
	Vector3 to;
	float duration;
	float delay;
	float elapsed;
	string onComplete;
	GameObject onCompleteTarget;
	bool finished;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] != null)
			{
				table[args[i]] = args[i + 1];
			}
		}
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		StopRunning(target);
		Vector3 start = target.transform.localScale;
		Launch(target, args, start, Axes(args, start));
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		StopRunning(target);
		Vector3 original = target.transform.localScale;
		Vector3 start = Axes(args, original);
		target.transform.localScale = start;
		Launch(target, args, start, original);
	}

	// A new scale tween replaces a running one, which jumps to its end first (without its oncomplete).
	static void StopRunning(GameObject target)
	{
		iTween running = target.GetComponent<iTween>();
		if (running != null && !running.finished)
		{
			running.finished = true;
			target.transform.localScale = running.to;
			Destroy(running);
		}
	}

	static void Launch(GameObject target, Hashtable args, Vector3 start, Vector3 end)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = start;
		tween.to = end;
		tween.duration = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.onComplete = Read(args, "oncomplete") as string;
		tween.onCompleteTarget = Read(args, "oncompletetarget") as GameObject;
		if (tween.onCompleteTarget == null)
		{
			tween.onCompleteTarget = target;
		}
	}

	void Update()
	{
		if (finished)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		float t = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
		// The tween is always linear: no easetype argument is read. iTween eases with easeOutExpo
		// unless told otherwise.
		transform.localScale = from + (to - from) * t;
		if (t >= 1f)
		{
			finished = true;
			Destroy(this);
			if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			{
				onCompleteTarget.SendMessage(onComplete);
			}
		}
	}

	static Vector3 Axes(Hashtable args, Vector3 keep)
	{
		// Only the x, y and z keys are read. A Vector3 under "scale", which iTween also accepts,
		// is ignored and the current scale is kept.
		return new Vector3(Number(args, "x", keep.x), Number(args, "y", keep.y), Number(args, "z", keep.z));
	}

	// Keys match case-insensitively; keys that are not strings are ignored.
	static object Read(Hashtable args, string key)
	{
		foreach (DictionaryEntry entry in args)
		{
			string name = entry.Key as string;
			if (name != null && string.Equals(name, key, System.StringComparison.OrdinalIgnoreCase))
			{
				return entry.Value;
			}
		}
		return null;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		object value = Read(args, key);
		if (value is int || value is float || value is double || value is long || value is short || value is decimal || value is byte)
		{
			return System.Convert.ToSingle(value);
		}
		return fallback;
	}
}
