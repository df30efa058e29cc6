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

	// Not in the SDK: whether the banner is on screen (loaded and not hidden or destroyed).
	public bool IsBannerVisible
	{
		get { return bannerLoaded && !bannerHidden; }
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
				IronSourceEvents.BannerLoadFailed(new IronSourceError(1, "No fill"));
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
			if (IsBannerVisible)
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
	public bool clientSideCallbacks;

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
		clientSideCallbacks = status;
	}
}

public class IronSourceError
{
	public readonly int code;
	public readonly string description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		code = errorCode;
		description = errorDescription;
	}

	public override string ToString()
	{
		return code + " : " + description;
	}
}

public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize("BANNER");
	public static readonly IronSourceBannerSize LARGE_BANNER = new IronSourceBannerSize("LARGE");
	public static readonly IronSourceBannerSize RECTANGLE_BANNER = new IronSourceBannerSize("RECTANGLE");
	public static readonly IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize("SMART");

	public readonly string description;

	IronSourceBannerSize(string description)
	{
		this.description = description;
	}
}

public enum IronSourceBannerPosition
{
	TOP,
	BOTTOM
}
