// Stand-in for the ironSource SDK (IronSource.Agent): init and the banner; a non-empty app key fills, events come on the next step.
public class IronSource
{
	static IronSource _agent;

	string appKey;
	bool bannerLoaded;
	bool bannerHidden;
	int bannerRequest;

	static IronSource()
	{
		SdkCallbacks.SessionEnded += delegate
		{
			// The app key stays: the project's own manager passes it only once per run.
			if (_agent != null)
			{
				_agent.bannerLoaded = false;
				_agent.bannerHidden = false;
				_agent.bannerRequest++;
			}
		};
	}

	public static IronSource Agent
	{
		get
		{
			if (_agent == null)
			{
				_agent = new IronSource();
			}
			return _agent;
		}
	}

	public void reportAppStarted()
	{
	}

	public void validateIntegration()
	{
	}

	public void init(string appKey)
	{
		SdkCallbacks.Ensure();
		this.appKey = appKey;
	}

	public void setConsent(bool consent)
	{
	}

	public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
	{
		int request = ++bannerRequest;
		bannerHidden = false;
		SdkCallbacks.Post(delegate
		{
			if (request != bannerRequest)
			{
				return;
			}
			if (string.IsNullOrEmpty(appKey))
			{
				IronSourceEvents.BannerLoadFailed(new IronSourceError());
				return;
			}
			bannerLoaded = true;
			IronSourceEvents.BannerLoaded();
		});
	}

	public void displayBanner()
	{
		bannerHidden = false;
		SdkCallbacks.Post(delegate
		{
			if (bannerLoaded && !bannerHidden)
			{
				IronSourceEvents.BannerPresented();
			}
		});
	}

	public void hideBanner()
	{
		bannerHidden = true;
	}

	public void destroyBanner()
	{
		bannerLoaded = false;
		bannerRequest++;
	}
}

public class IronSourceConfig
{
	static IronSourceConfig _instance;

	public static IronSourceConfig Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new IronSourceConfig();
			}
			return _instance;
		}
	}

	public void setClientSideCallbacks(bool status)
	{
	}
}

// A failed load ("No fill"); the handlers read nothing from it.
public class IronSourceError
{
}

public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
	public static readonly IronSourceBannerSize LARGE_BANNER = new IronSourceBannerSize();
	public static readonly IronSourceBannerSize RECTANGLE_BANNER = new IronSourceBannerSize();
	public static readonly IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition
{
	TOP,
	BOTTOM
}
