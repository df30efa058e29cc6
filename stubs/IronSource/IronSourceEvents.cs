// Stand-in for the ironSource SDK (IronSourceEvents): the banner's static events; subscribing makes sure the SDK callbacks run.
using System;

public static class IronSourceEvents
{
	static Action loaded;
	static Action<IronSourceError> loadFailed;
	static Action clicked;
	static Action presented;
	static Action dismissed;
	static Action leftApplication;

	static IronSourceEvents()
	{
		SdkCallbacks.SessionEnded += delegate
		{
			loaded = null;
			loadFailed = null;
			clicked = null;
			presented = null;
			dismissed = null;
			leftApplication = null;
		};
	}

	public static event Action onBannerAdLoadedEvent
	{
		add { SdkCallbacks.Ensure(); loaded += value; }
		remove { loaded -= value; }
	}

	public static event Action<IronSourceError> onBannerAdLoadFailedEvent
	{
		add { SdkCallbacks.Ensure(); loadFailed += value; }
		remove { loadFailed -= value; }
	}

	/// <summary>
	/// Clicked, dismissed and left-application handlers are stored but never called in this stub;
	/// the real SDK raises them when the user interacts with the banner.
	/// </summary>
	public static event Action onBannerAdClickedEvent
	{
		add { SdkCallbacks.Ensure(); clicked += value; }
		remove { clicked -= value; }
	}

	public static event Action onBannerAdScreenPresentedEvent
	{
		add { SdkCallbacks.Ensure(); presented += value; }
		remove { presented -= value; }
	}

	public static event Action onBannerAdScreenDismissedEvent
	{
		add { SdkCallbacks.Ensure(); dismissed += value; }
		remove { dismissed -= value; }
	}

	public static event Action onBannerAdLeftApplicationEvent
	{
		add { SdkCallbacks.Ensure(); leftApplication += value; }
		remove { leftApplication -= value; }
	}

	internal static void BannerLoaded()
	{
		if (loaded != null)
		{
			loaded();
		}
	}

	internal static void BannerLoadFailed(IronSourceError error)
	{
		if (loadFailed != null)
		{
			loadFailed(error);
		}
	}

	internal static void BannerPresented()
	{
		if (presented != null)
		{
			presented();
		}
	}
}
