// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): initialization, requests, sizes, positions and event args.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			SdkCallbacks.Ensure();
		}
	}

	// No network: nothing reads what a request asks for.
	public class AdRequest
	{
		public class Builder
		{
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
		public static readonly AdSize IABBanner = new AdSize();
		public static readonly AdSize Leaderboard = new AdSize();
		public static readonly AdSize MediumRectangle = new AdSize();
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
	}

	internal static class Fill
	{
		public const string NoFill = "No fill";

		public static AdFailedToLoadEventArgs Failed()
		{
			AdFailedToLoadEventArgs args = new AdFailedToLoadEventArgs();
			args.Message = NoFill;
			return args;
		}

		// On the next step, unless the ad was dropped meanwhile: a non-empty ad unit id fills,
		// an empty one fails with "No fill".
		public static void Load(string adUnitId, Func<bool> dropped, Action filled, Action<AdFailedToLoadEventArgs> failed)
		{
			SdkCallbacks.Post(delegate
			{
				if (dropped())
				{
					return;
				}
				if (string.IsNullOrEmpty(adUnitId))
				{
					failed(Failed());
					return;
				}
				filled();
			});
		}
	}
}
