// Stand-in for the app store's in-app purchase service: every purchase is answered unpaid; only a test can make it answer paid.
using UnityEngine;

public static class AppStore
{
	// Set only by the Tests assembly (InternalsVisibleTo); nothing public changes it.
	internal static bool answerPaid;

	public static bool Purchase(string productId)
	{
		Debug.Log("AppStore: purchase of " + productId + (answerPaid ? " paid" : " not paid (store stand-in)"));
		return answerPaid;
	}
}
