/*
 * Loads a custom native template ad through the Google Mobile Ads AdLoader and paints its assets
 * onto objects in the scene. requestAd builds a loader for TemplateId; on success the ad is kept
 * in nativeAd and ConsoliAds is told of the load, and on failure "Ad failed to load" text meshes
 * are placed under Billboard1 and Billboard2. onGUIForNativeAd calls onUpdate, which, once
 * isAdLoaded is true, removes those error texts, puts the ad's two images on Billboard1 to
 * Billboard6 and writes its main text onto Ground. It then clears isAdLoaded, so the scene is
 * built once per true value.
 */
using UnityEngine;
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class CAAdmobNative : AdNetwork 
{
	public const string TemplateId = "10085730";
	public Material GroundTextMaterial;
	public Material ErrorTextMaterial;
	public Font TextFont;

	private CustomNativeTemplateAd nativeAd;

	private GameObject errorMessage1;
	private GameObject errorMessage2;
	private Text title;
	private Text socialContext;
	private Image image1;
	private Image image2;
	private Text callToAction;

	private Button callToActionButton;



	/// <summary>
	/// Sets up the shared CAAdmob with the appID entry of adIDs, passes consent on, marks the
	/// network initialized and yields "success" as its single coroutine step.
	/// </summary>
	public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		CAAdmob.Instance.initialize(adIDs["appID"]);
		CAAdmob.Instance.setUserConsent(userConsent);
		isInitialized = true;
		yield return "success";
	}


	
	public override void requestAd(int sceneID)
	{
		// Each call builds a fresh loader limited to TemplateId, and both handlers are attached
		// before LoadAd so this load's result reaches this instance.
		AdLoader adLoader = new AdLoader.Builder(adIDs["adUnitID"])
			.ForCustomNativeAd(TemplateId)
			.Build();

		adLoader.OnCustomNativeTemplateAdLoaded += this.HandleCustomNativeAdLoaded;
		adLoader.OnAdFailedToLoad += this.HandleNativeAdFailedToLoad;
		adLoader.LoadAd(new AdRequest.Builder().Build());
		
	}
	
	/// <summary>
	/// Nothing is displayed here; the ad's images and text are drawn by onUpdate.
	/// </summary>
	public override bool showAd(int sceneID)
	{
		return true;
	}
	
	/// <summary>
	/// Mirrors isAdLoaded, which onUpdate sets back to false after drawing the ad.
	/// </summary>
	public override bool isAdAvailable(int sceneID)
	{
		return isAdLoaded;
	}

	void HandleCustomNativeAdLoaded(object sender, CustomNativeEventArgs args)
	{
		CALogManager.Instance.Log("CAFacebookNative, Native ad loaded. ");
		// Kept so onUpdate can later read the Image1 and Image2 textures and the MainText asset.
		nativeAd = args.nativeAd;

		CALogManager.Instance.Log("MobileAds.Initialize(appId) " + args.nativeAd.GetText("MainText"));
		ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
	}
	
	void HandleNativeAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Places each error text 0.25 units along the negative local z axis of its billboard.
		Vector3 errorMessageOffset = new Vector3(0,0,-0.25f);

		// The null checks keep repeated failures from stacking duplicate texts; once onUpdate
		// destroys them, Unity's null comparison is true again and a later failure recreates them.
		if (errorMessage1 == null) {
			errorMessage1 = CreateErrorTextOnGameObject("Ad failed to load", GameObject.Find("Billboard1"), errorMessageOffset);
		}
		
		if (errorMessage2 == null) {
			errorMessage2 = CreateErrorTextOnGameObject("Ad failed to load", GameObject.Find("Billboard2"), errorMessageOffset);
		}
		print("Ad Loader fail event received with message: " + args.Message);
		ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
	}

	public void HandleNativeAdWillLogImpression()
	{
		ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
	}

	public void HandleNativeAdDidClick()
	{
		ConsoliAds.Instance.onAdClick(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
	}

	/// <summary>
	/// Delegates to onUpdate on every call, so the drawing work only happens when isAdLoaded is
	/// true.
	/// </summary>
	public override void onGUIForNativeAd()
	{
		onUpdate ();
	}
	
	void onUpdate()
	{

		if (isAdLoaded == true)
		{

			if (errorMessage1 != null) {
				Destroy(errorMessage1);
			}

			if (errorMessage2 != null) {
				Destroy(errorMessage2);
			}

			Texture2D image1Texture = nativeAd.GetTexture2D("Image1");
			Texture2D image2Texture = nativeAd.GetTexture2D("Image2");

			// i runs 1 to 6: Billboard2, 4 and 6 get Image1 and Billboard1, 3 and 5 get Image2;
			// all six objects must exist, since Find returns null for a missing one.
			for(int i = 1; i <= 6; i++) {
				if (i % 2  == 0) {
					GameObject.Find("Billboard" + i.ToString()).GetComponent<Renderer>().material.mainTexture = image1Texture;
				} else {
					GameObject.Find("Billboard" + i.ToString()).GetComponent<Renderer>().material.mainTexture = image2Texture;
				}
			}

			// A new GroundText object is created on each drawn load and parented to Ground, then
			// placed at world height 0.1.
			GameObject groundTextContainer = new GameObject("GroundText");
			GameObject ground = GameObject.Find("Ground");
			groundTextContainer.transform.parent = ground.transform;
			groundTextContainer.transform.position = new Vector3 (0f, 0.1f, 0f);
			
			groundTextContainer.AddComponent<TextMesh>();
			TextMesh groundText = groundTextContainer.GetComponent<TextMesh>();
			MeshRenderer meshRenderer = groundTextContainer.GetComponent<MeshRenderer>(); 

			// Hyphens become line breaks, so a main text of "Fast-Fun" renders as two lines; the
			// 90 degree x rotation below lays the text flat on the ground.
			string bodyText = nativeAd.GetText("MainText").Replace('-', '\n');
			groundText.text = bodyText;
			groundText.fontSize = 8;
			groundText.anchor = TextAnchor.MiddleCenter;
			groundText.transform.Rotate(new Vector3(90f, 0f, 0f));
			groundText.font = TextFont;
			meshRenderer.material = GroundTextMaterial;


			// Clearing the flag stops onUpdate from redrawing and adding another GroundText on the
			// next call.
			isAdLoaded = false;

		}
		
	}
	
	/// <summary>
	/// Builds a TextMesh child of parentObject at the given local offset; adding TextMesh also
	/// brings in the MeshRenderer read next, which takes ErrorTextMaterial. Both error texts get
	/// the name "ErrorText1".
	/// </summary>
	GameObject CreateErrorTextOnGameObject(string errorText, GameObject parentObject, Vector3 offset)
	{
		GameObject errorTextContainer = new GameObject("ErrorText1");
		errorTextContainer.transform.parent = parentObject.transform;
		errorTextContainer.transform.localPosition = offset;
		
		errorTextContainer.AddComponent<TextMesh>();
		TextMesh errorText1 = errorTextContainer.GetComponent<TextMesh>();
		MeshRenderer meshRenderer = errorTextContainer.GetComponent<MeshRenderer>();
		
		
		errorText1.text = errorText;
		errorText1.fontSize = 8;
		errorText1.anchor = TextAnchor.MiddleCenter;
		errorText1.font = TextFont;
		meshRenderer.material = ErrorTextMaterial;
		return errorTextContainer;
	}
}
