// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): AdLoader for custom native template ads; a non-empty ad unit id fills.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdLoader
	{
		readonly string adUnitId;
		readonly string templateId;

		public event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		AdLoader(string adUnitId, string templateId)
		{
			this.adUnitId = adUnitId;
			this.templateId = templateId;
		}

		public void LoadAd(AdRequest request)
		{
			SdkCallbacks.Post(delegate
			{
				if (string.IsNullOrEmpty(adUnitId) || string.IsNullOrEmpty(templateId))
				{
					if (OnAdFailedToLoad != null)
					{
						OnAdFailedToLoad(this, Fill.Failed());
					}
					return;
				}
				if (OnCustomNativeTemplateAdLoaded != null)
				{
					CustomNativeEventArgs args = new CustomNativeEventArgs();
					args.nativeAd = new CustomNativeTemplateAd(templateId);
					OnCustomNativeTemplateAdLoaded(this, args);
				}
			});
		}

		public class Builder
		{
			readonly string adUnitId;
			string templateId;

			public Builder(string adUnitId)
			{
				this.adUnitId = adUnitId;
			}

			public Builder ForCustomNativeAd(string templateId)
			{
				this.templateId = templateId;
				return this;
			}

			public AdLoader Build()
			{
				return new AdLoader(adUnitId, templateId);
			}
		}
	}

	public class CustomNativeEventArgs : EventArgs
	{
		public CustomNativeTemplateAd nativeAd { get; set; }
	}

	public class CustomNativeTemplateAd
	{
		readonly string templateId;
		readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

		public CustomNativeTemplateAd(string templateId)
		{
			this.templateId = templateId;
		}

		// One small texture per asset name, named after it ("Image1", "Image2", ...).
		public Texture2D GetTexture2D(string key)
		{
			Texture2D texture;
			if (!textures.TryGetValue(key, out texture) || texture == null)
			{
				texture = new Texture2D(2, 2);
				texture.name = key;
				textures[key] = texture;
			}
			return texture;
		}

		// "MainText" has text (a '-' in it, as ad copy often has); other assets have none.
		public string GetText(string key)
		{
			return key == "MainText" ? "Stand-in native ad-Template " + templateId : null;
		}
	}
}
