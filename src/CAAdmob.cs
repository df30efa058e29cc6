using UnityEngine;

using GoogleMobileAds.Api;


/// <summary>
/// Shared Google Mobile Ads setup and request builder used by the banner and interstitial wrappers.
/// </summary>
public class CAAdmob
{
	bool isInitialized = false;
	private static CAAdmob _instance;
	private bool userConsent = true;

	public static CAAdmob Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CAAdmob();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Guards so the SDK is initialized once even when both wrappers call this.
	/// </summary>
	public void initialize(string appID)
	{
		if (!isInitialized) {
			GoogleMobileAds.Api.MobileAds.Initialize (appID);
			isInitialized = true;
		}
	}

	public void setUserConsent(bool consent)
	{
		userConsent = consent;
	}

	/// <summary>
	/// Without consent, the "npa" extra set to "1" asks for non-personalized ads; both paths tag
	/// child-directed treatment from ConsoliAds.
	/// </summary>
	public AdRequest createAdRequest()
	{
		if (userConsent) {
			return new AdRequest.Builder ()
				.TagForChildDirectedTreatment (ConsoliAds.Instance.ChildDirected).AddExtra("color_bg", "9B30FF").Build ();
		} else {
			return new AdRequest.Builder ()
				.TagForChildDirectedTreatment (ConsoliAds.Instance.ChildDirected).AddExtra("npa", "1").Build ();
		}
	}
}
