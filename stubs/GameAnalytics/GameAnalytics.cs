// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): progression events become one log line each.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start
	}

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			Debug.Log("GameAnalytics: progression " + progressionStatus + " " + progression01);
		}
	}
}
