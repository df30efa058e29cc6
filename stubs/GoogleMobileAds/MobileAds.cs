// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): initialization, requests, sizes, positions and event args.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			SdkCallbacks.Ensure();
		}
	}

	public class AdRequest
	{
		public readonly bool childDirected;
		public readonly Dictionary<string, string> extras;

		AdRequest(bool childDirected, Dictionary<string, string> extras)
		{
			this.childDirected = childDirected;
			this.extras = extras;
		}

		public class Builder
		{
			bool childDirected;
			readonly Dictionary<string, string> extras = new Dictionary<string, string>();

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				childDirected = tagForChildDirectedTreatment;
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(childDirected, new Dictionary<string, string>(extras));
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

		public readonly string name;

		AdSize(string name)
		{
			this.name = name;
		}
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
		public string Type { get; set; }
		public double Amount { get; set; }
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
