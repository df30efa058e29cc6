// Stand-in for the ad SDKs' native callback thread (shared by the ad-SDK stand-ins): callbacks run on the next engine step, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SdkCallbacks : MonoBehaviour
{
	struct Pending
	{
		public Action callback;
		public float postedAt;
	}

	static SdkCallbacks _instance;
	readonly Queue<Pending> queue = new Queue<Pending>();

	// Raised when the dispatcher is destroyed (only Application.Reset does that: it is kept across
	// scene loads). The SDK stand-ins then forget their handlers and ads, as a restarted app would.
	internal static event Action SessionEnded;

	internal static void Ensure()
	{
		if (_instance == null)
		{
			GameObject go = new GameObject("SdkCallbacks");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<SdkCallbacks>();
		}
	}

	internal static void Post(Action callback)
	{
		Ensure();
		Pending pending;
		pending.callback = callback;
		pending.postedAt = Time.time;
		_instance.queue.Enqueue(pending);
	}

	void Update()
	{
		// Only what was queued before this Update runs; a callback posted earlier in this same step
		// (same Time.time while time moves) waits for the next step.
		int count = queue.Count;
		for (int i = 0; i < count; i++)
		{
			Pending pending = queue.Peek();
			if (pending.postedAt == Time.time && Time.deltaTime > 0f)
			{
				break;
			}
			queue.Dequeue();
			pending.callback();
		}
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
		queue.Clear();
		if (SessionEnded != null)
		{
			SessionEnded();
		}
	}
}
