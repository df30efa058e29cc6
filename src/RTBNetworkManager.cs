/*
 * Performs the server call behind RTB selection and turns its reply into a CAScene.
 * SendPostRequest starts a coroutine on ConsoliAds that builds a JSON body with package, SDK
 * version, stored region, store platform, scene and ad type, compresses it, and sends it through a
 * NetworkLayer found in the scene. The reply is decompressed when its headers ask for it, parsed,
 * and accepted only if its message contains "completed"; any session token is then saved to
 * PlayerPrefs and a one-network scene is built. Each outcome goes back to RTBManager as failure or
 * as success with the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class RTBNetworkManager
{
	private static RTBNetworkManager _instance;

    public static RTBNetworkManager Instance
    {
        get
        {
            if (_instance == null)
            {
            	_instance = new RTBNetworkManager();
			}
            return _instance;
        }
    }

	/// <summary>
	/// Runs on ConsoliAds's coroutine runner, since this class is not a MonoBehaviour.
	/// </summary>
	public void SendPostRequest(AdFormat requestedAdType, int sceneIndex, PlaceholderName sceneID)
	{
		ConsoliAds.Instance.StartCoroutine (getAdNetworksListFromAPI(requestedAdType, sceneIndex, sceneID));
	}

	WWW NetworkCall(int url, string strJson )
	{
		// Searches the loaded objects on every call; with no NetworkLayer present, null is
		// returned and the coroutine reports failure.
		NetworkLayer netlayer = GameObject.FindObjectOfType<NetworkLayer>();
		if (netlayer != null) {
			return netlayer.syncWithServer(url, strJson);
		} else {
			return null;
		}
	}

	IEnumerator getAdNetworksListFromAPI(AdFormat requestedAdType, int sceneIndex, PlaceholderName sceneID ) {
		var N = new JSONClass();
		N.Add("package", ConsoliAds.Instance.bundleIdentifier.ToString());
		N.Add ("sdkVersion", "77");

		// Read from PlayerPrefs on each request and sent as an empty string when never saved.
		N["region"]   = PlayerPrefs.GetString("ObveRia_Region", string.Empty);
		// Enum values are sent as their integer form, so the server sees the platform, placeholder
		// and ad type as numbers.
		N["store"].AsInt = (int)ConsoliAds.Instance.platform;
		N["sceneID"].AsInt = (int)sceneID;
		N["adType"].AsInt = (int)requestedAdType;

		//Json string Compress
		string compressedJson = CAAdnetworkUtils.CompressJson(N.ToString());

		WWW www = NetworkCall(3, compressedJson);

		// A null www still yields, which in Unity resumes on the next frame, and the check below
		// turns it into a failure.
		yield return www;

		if (www == null || www.error != null) {
			RTBManager.Instance.onRequestFailed (requestedAdType, sceneIndex);
		} else {
			string uncompressResponse = getResponseString(www);

			JSONNode jsonResponse = JSON.Parse(uncompressResponse);

			// Only a parsed reply whose message text contains "completed" counts as success;
			// anything else goes to onRequestFailed.
			if (jsonResponse != null && jsonResponse ["message"] != null && jsonResponse ["message"].ToString ().Contains ("completed")) {
				if (jsonResponse ["sessionToken"] != null) {
					PlayerPrefs.SetString("sessionToken", (string)jsonResponse["sessionToken"]);
				}
				RTBManager.Instance.onRequestSucceedWithScene (requestedAdType, sceneIndex, convertResponseToScene (jsonResponse, requestedAdType));
			} else {
				RTBManager.Instance.onRequestFailed (requestedAdType, sceneIndex);
			}
		}
	}

	string getResponseString(WWW www) {
		string encoding = null;
		// check for http response has 'Content-Encoding'
		var headers = www.responseHeaders;
		// Only these two header spellings are checked; with neither, encoding stays empty and the
		// raw text is returned.
		if(headers.ContainsKey("Content-Encoding")) {
			encoding = headers["Content-Encoding"];
		} else if(headers.ContainsKey("CONTENT-ENCODING")) {
			encoding = headers["CONTENT-ENCODING"];
		}
		encoding = encoding != null ? encoding.ToLower() : string.Empty;

		// An unzip exception is logged and yields an empty string, which the caller then treats as
		// a reply without a completed message.
		if(encoding.Equals("gzip") || encoding.Equals("binary/octet stream") ) {
			string uncompressResponse = string.Empty;
			try{
				uncompressResponse = CAAdnetworkUtils.UnZip(www.text);
			}catch(System.Exception e) {
				uncompressResponse = string.Empty;
				Debug.Log("Uncompression gave error..." + e.Message);
			}
			return uncompressResponse;
		} else {
			return www.text;
		}

	}

	CAScene convertResponseToScene(JSONNode response, AdFormat requestedAdType) {
		CALogManager.Instance.Log ("Response  : " + response.ToString ());
		// Repeats the caller's message check, so a reply without "completed" gives null here.
		if (response ["message"] != null && response ["message"].ToString ().Contains ("completed")) {
			CALogManager.Instance.Log ("Completed  : " + response ["failOverAdID"].ToString ());
			CAScene scene = new CAScene ();

			// The list always holds just one network, with the fail-over kept apart; any other
			// format returns a scene with neither details field set.
			if (requestedAdType == AdFormat.INTERSTITIAL) {
				scene.interstitialAndVideoDetails = new CAInterstitialMediationDetails ();
				// The integer IDs from the reply are cast straight to the enum types.
				scene.interstitialAndVideoDetails.failOver = (AdNetworkNameInterstitial)(response ["failOverAdID"]).AsInt;
				scene.interstitialAndVideoDetails.networkList = new AdNetworkNameInterstitial[1];
				scene.interstitialAndVideoDetails.networkList [0] = (AdNetworkNameInterstitial)(response ["adID"]).AsInt;
				CALogManager.Instance.Log("FO " + scene.interstitialAndVideoDetails.failOver.ToString() + " original " + scene.interstitialAndVideoDetails.networkList[0]);
			} else if (requestedAdType == AdFormat.REWARDED) {
				scene.rewardedVideoDetails = new CARewardedVideoMediationDetails ();
				scene.rewardedVideoDetails.failOver = (AdNetworkNameRewardedVideo)(response ["failOverAdID"]).AsInt;
				scene.rewardedVideoDetails.networkList = new AdNetworkNameRewardedVideo[1];
				scene.rewardedVideoDetails.networkList[0] = (AdNetworkNameRewardedVideo)(response ["adID"]).AsInt;
				CALogManager.Instance.Log("RFO " + scene.rewardedVideoDetails.failOver.ToString() + " Roriginal " + scene.rewardedVideoDetails.networkList[0]);
			}

			return scene;
		} else {
			return null;
		}
	}
}
