/*
 * Tracks per-scene request state for server-chosen ad networks for interstitial and rewarded
 * formats. initialize must run first, building one RTBScene per CAScene in the same order, so a
 * scene index names the same slot in both arrays. fetchAdNetworkFromAPI starts a request only from
 * the Idle, Completed or Failed state; getRTBAdNetwork marks it Requested and hands off to
 * RTBNetworkManager. The network result returns through onRequestFailed or
 * onRequestSucceedWithScene, which store Failed or Completed and forward to ConsoliAds.
 */
using UnityEngine;
using SimpleJSON;

public class RTBManager{

	private RTBScene[] sceneList;
	private static RTBManager _instance;

	public static RTBManager Instance {
		get {
			if (_instance == null) {
				_instance = new RTBManager ();
			}
			return _instance;
		}
	}

	public void initialize(CAScene[] scenesArray)
	{
		// Each call replaces the list, resetting all states to Idle; an index beyond scenesArray's
		// length throws in the methods below.
		sceneList = new RTBScene[scenesArray.Length];
		for (int i = 0; i < scenesArray.Length; i++) {
			sceneList [i] = new RTBScene (scenesArray [i].placeholderName);
		}
	}

	public void fetchAdNetworkFromAPI(int sceneIndex, AdFormat requestedAdType)
	{
		RTBScene currentScene = sceneList [sceneIndex];

		// A Requested state matches no case, so a second fetch while one is pending sends nothing.
		switch (currentScene.getSceneState(requestedAdType))
		{
		case RequestState.Completed:	//Request for a fresh call
		case RequestState.Failed:
		case RequestState.Idle:
			getRTBAdNetwork(sceneIndex, requestedAdType);
			break;
		}
	}

	public void getRTBAdNetwork(int sceneIndex, AdFormat requestedAdType)
	{
		RTBScene currentScene = sceneList [sceneIndex];

		// Formats other than INTERSTITIAL and REWARDED change no state and send no request.
		switch (requestedAdType) {
		case AdFormat.INTERSTITIAL:
			currentScene.interstitialLoadState = RequestState.Requested;
			RTBNetworkManager.Instance.SendPostRequest (AdFormat.INTERSTITIAL, sceneIndex, currentScene.placeholderName);
			break;

		case AdFormat.REWARDED:
			currentScene.rewardedLoadState = RequestState.Requested;
			RTBNetworkManager.Instance.SendPostRequest (AdFormat.REWARDED, sceneIndex, currentScene.placeholderName);
			break;
		}
	}

	/// <summary>
	/// Records Failed so a later fetch may retry, then reports to ConsoliAds.
	/// </summary>
	public void onRequestFailed(AdFormat requestedAdType, int sceneIndex)
	{
		RTBScene currentScene = sceneList[sceneIndex];

		switch (requestedAdType) {
		case AdFormat.INTERSTITIAL:
			currentScene.interstitialLoadState = RequestState.Failed;
            ConsoliAds.Instance.onGetRTBFail(requestedAdType, sceneIndex);
			break;

		case AdFormat.REWARDED:
			currentScene.rewardedLoadState = RequestState.Failed;
            ConsoliAds.Instance.onGetRTBFail(requestedAdType, sceneIndex);
			break;
		}
	}

	public void onRequestSucceedWithScene(AdFormat requestedAdType, int sceneIndex, CAScene caScene)
	{
		RTBScene currentScene = sceneList[sceneIndex];

		switch (requestedAdType) {
		case AdFormat.INTERSTITIAL:
			currentScene.interstitialLoadState = RequestState.Completed;
            ConsoliAds.Instance.onGetRTBSuccess(requestedAdType, sceneIndex, caScene);
			break;

		case AdFormat.REWARDED:
			currentScene.rewardedLoadState = RequestState.Completed;
            ConsoliAds.Instance.onGetRTBSuccess(requestedAdType, sceneIndex, caScene);
			break;
		}
	}
}
