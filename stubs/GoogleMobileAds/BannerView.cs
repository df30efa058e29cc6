// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): BannerView; shows itself once filled (non-empty ad unit id) until destroyed.
#pragma warning disable CS0067 // clicks and leaving the app never happen without a player
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		static readonly List<BannerView> live = new List<BannerView>();

		readonly string adUnitId;
		bool loaded;
		bool destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		static BannerView()
		{
			SdkCallbacks.SessionEnded += delegate { live.Clear(); };
		}

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			SdkCallbacks.Ensure();
			this.adUnitId = adUnitId;
			live.Add(this);
		}

		// Not in the SDK: whether this banner is on screen (filled, not destroyed).
		public bool IsVisible
		{
			get { return loaded && !destroyed; }
		}

		// Not in the SDK: how many banner views are on screen now.
		public static int VisibleCount
		{
			get { return live.FindAll(delegate(BannerView b) { return b.IsVisible; }).Count; }
		}

		public void LoadAd(AdRequest request)
		{
			Fill.Load(adUnitId, delegate { return destroyed; }, delegate
			{
				loaded = true;
				if (OnAdLoaded != null)
				{
					OnAdLoaded(this, EventArgs.Empty);
				}
			}, delegate(AdFailedToLoadEventArgs args)
			{
				if (OnAdFailedToLoad != null)
				{
					OnAdFailedToLoad(this, args);
				}
			});
		}

		// Loaded banners are on screen already.
		public void Show()
		{
		}

		public void Destroy()
		{
			destroyed = true;
			live.Remove(this);
		}
	}
}
