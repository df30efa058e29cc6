/*
 * Holds one placeholder's RTB request state, one field per format, each starting Idle;
 * getSceneState returns the rewarded state for every format other than INTERSTITIAL.
 */
using UnityEngine;
using SimpleJSON;

public class RTBScene {

	public PlaceholderName placeholderName;
	public RequestState interstitialLoadState = RequestState.Idle;
	public RequestState rewardedLoadState = RequestState.Idle;

	public RTBScene(PlaceholderName p) {
		placeholderName = p;
	}

	public RequestState getSceneState(AdFormat requestedAdType) {

		if (requestedAdType == AdFormat.INTERSTITIAL) {
			return interstitialLoadState;
		} else {
			return rewardedLoadState;
		}
	}
}
