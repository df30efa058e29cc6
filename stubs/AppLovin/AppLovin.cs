// Stand-in for the AppLovin SDK (static AppLovin): banner show / hide and one preloaded interstitial, loaded again after each show; a non-empty SDK key fills.
using UnityEngine;

public static class AppLovin
{
	static string sdkKey;
	static bool bannerVisible;
	static bool interstitialLoaded;

	static AppLovin()
	{
		SdkCallbacks.SessionEnded += delegate
		{
			sdkKey = null;
			bannerVisible = false;
			interstitialLoaded = false;
		};
	}

	// Not in the SDK: whether the banner is on screen.
	public static bool IsBannerVisible
	{
		get { return bannerVisible; }
	}

	public static void SetSdkKey(string key)
	{
		SdkCallbacks.Ensure();
		sdkKey = key;
	}

	public static void InitializeSdk()
	{
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
	}

	public static void SetHasUserConsent(string hasUserConsent)
	{
	}

	public static void ShowAd(float x, float y)
	{
		bannerVisible = !string.IsNullOrEmpty(sdkKey);
	}

	public static void HideAd()
	{
		bannerVisible = false;
	}

	public static void PreloadInterstitial(string placement)
	{
		SdkCallbacks.Post(delegate
		{
			if (!string.IsNullOrEmpty(sdkKey))
			{
				interstitialLoaded = true;
			}
		});
	}

	public static bool HasPreloadedInterstitial(string placement)
	{
		return interstitialLoaded;
	}

	public static void ShowInterstitial()
	{
		if (interstitialLoaded)
		{
			interstitialLoaded = false;
			Debug.Log("AppLovin: interstitial shown");
			// The SDK loads the next interstitial by itself after a show.
			PreloadInterstitial(null);
		}
	}
}
