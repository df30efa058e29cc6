// Stand-in for ConsoliAds' native plug-in (CAWrapper): init and a rewarded video per scene; fills when init had a non-empty app key.
using System.Collections.Generic;
using UnityEngine;

public static class CAWrapper
{
	static bool initialized;
	static string appKey;
	static readonly HashSet<int> loadedScenes = new HashSet<int>();

	static CAWrapper()
	{
		SdkCallbacks.SessionEnded += delegate
		{
			initialized = false;
			appKey = null;
			loadedScenes.Clear();
		};
	}

	public static bool checkInitialized()
	{
		return initialized;
	}

	public static void init(string consoliAdsAppKey, string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		SdkCallbacks.Ensure();
		initialized = true;
		appKey = consoliAdsAppKey;
	}

	// The video is there from the next step on.
	public static void requestRewardedVideo(int sceneID)
	{
		SdkCallbacks.Post(delegate
		{
			if (!string.IsNullOrEmpty(appKey))
			{
				loadedScenes.Add(sceneID);
			}
		});
	}

	public static bool isRewardedVideoAvailable(int sceneID)
	{
		return loadedScenes.Contains(sceneID);
	}

	public static bool showRewardedVideo(int sceneID)
	{
		if (!loadedScenes.Remove(sceneID))
		{
			return false;
		}
		Debug.Log("CAWrapper: rewarded video shown for scene " + sceneID);
		return true;
	}

	public static void sendStatsOnPause(string deviceID)
	{
	}
}
