/*
 * Keeps persistent counts of ad requests, impressions and clicks in PlayerPrefs, reports them as
 * JSON and subtracts amounts already reported; it also has gzip and base64 helpers and a
 * reflection check of which network wrapper classes are in the build. Counter keys have the form
 * prefix_AdNetworkType_network_SceneType_placeholder_FO_flag, where prefix is Req, Imp or Clk and
 * flag is 0 or 1. The save methods increment one key, getQueueEventStats reads both flags for
 * every network and placeholder pair, and the two resetQueueEventStats overloads either zero every
 * key or subtract a report's counts. getIntegratedAdNetworksList returns the networks found and
 * the excluded ones missing from the build.
 */
using System;
using System.Linq;
using SimpleJSON;
using System.IO;
using Unity.IO.Compression;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CAAdnetworkUtils
{
	/// <summary>
	/// Key fragments joined with "_" to form the PlayerPrefs counter keys.
	/// </summary>
	private const string TAG_SEPARATOR = "_";
	private const string TAG_REQUEST = "Req";
	private const string TAG_IMPRESSION = "Imp";
	private const string TAG_CLICK = "Clk";
	private const string TAG_NETWORK_TYPE = "AdNetworkType";
	private const string TAG_SCENE_ID = "SceneType";
	private const string TAG_ISFAILOVER = "FO";
	
	/// <summary>
	/// Field names of each eventStats entry in the report JSON.
	/// </summary>
	private const string JSON_ADID = "adID";
	private const string JSON_SCENE_ID = "sceneID";
	private const string JSON_REQUEST = "request";
	private const string JSON_IMPRESSION = "impression";
	private const string JSON_CLICK = "click";
	private const string JSON_FAILOVER = "failover";
	
	
	/// <summary>
	/// Reads the counter with a default of 0 and stores it plus one, so the first request for a key
	/// stores 1; with networkName 5, a shownForPlaceholder that renders as 2 and no failover, key
	/// "Req_AdNetworkType_5_SceneType_2_FO_0" goes from 0 to 1.
	/// </summary>
	public static void saveAdNetworkRequest(AdNetwork adNetwork)
	{
		CALogManager.Instance.Log ("CAAdnetworkUtils: saveAdNetworkRequest --- START ");
		string key = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adNetwork.networkName + TAG_SEPARATOR + 
			TAG_SCENE_ID + TAG_SEPARATOR + adNetwork.shownForPlaceholder + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + (adNetwork.isFailOver ? 1 : 0);
		
		int value = PlayerPrefs.GetInt(key, 0);
		PlayerPrefs.SetInt (key, (value + 1));
		CALogManager.Instance.Log("SAVED:--- KEY: " + key + "--- VALUE: " + (value+1));
		CALogManager.Instance.Log ("CAAdnetworkUtils: saveAdNetworkRequest --- END ");
	}
	
	/// <summary>
	/// Same counting as saveAdNetworkRequest, under the Imp prefix.
	/// </summary>
	public static void saveAdNetworkImpression(AdNetwork adNetwork)
	{
		CALogManager.Instance.Log ("CAAdnetworkUtils: saveAdNetworkImpression --- START ");
		string key = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adNetwork.networkName + TAG_SEPARATOR + 
			TAG_SCENE_ID + TAG_SEPARATOR + adNetwork.shownForPlaceholder + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + (adNetwork.isFailOver ? 1 : 0);
		
		int value = PlayerPrefs.GetInt(key, 0);
		PlayerPrefs.SetInt (key, (value + 1));
		CALogManager.Instance.Log("SAVED:--- KEY: " + key + "--- VALUE: " + (value+1));
		CALogManager.Instance.Log ("CAAdnetworkUtils: saveAdNetworkImpression --- END ");
	}
	
	/// <summary>
	/// Same counting as saveAdNetworkRequest, under the Clk prefix.
	/// </summary>
	public static void saveAdNetworkClick(AdNetwork adNetwork)
	{
		CALogManager.Instance.Log ("CAAdnetworkUtils: saveAdNetworkClick --- START ");
		string key = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adNetwork.networkName + TAG_SEPARATOR + 
			TAG_SCENE_ID + TAG_SEPARATOR + adNetwork.shownForPlaceholder + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + (adNetwork.isFailOver ? 1 : 0);
		
		int value = PlayerPrefs.GetInt(key, 0);
		PlayerPrefs.SetInt (key, (value + 1));
		CALogManager.Instance.Log("SAVED:--- KEY: " + key + "--- VALUE: " + (value+1));
		CALogManager.Instance.Log ("CAAdnetworkUtils: saveAdNetworkClick --- END ");
	}
	
	/// <summary>
	/// Walks every AdNetworkName and PlaceholderName pair and emits up to two eventStats entries
	/// per pair, one per failover flag. Assigning through SimpleJSON's indexers creates the array
	/// and its entries, and arrayIndex only advances when an entry is written, so entries stay
	/// contiguous.
	/// </summary>
	public static JSONClass getQueueEventStats()
	{
		CALogManager.Instance.Log ("CAAdnetworkUtils: getQueueEventStats --- START ");
		JSONClass json = new JSONClass();
		
		int arrayIndex = 0;
		foreach(AdNetworkName networkName in Enum.GetValues(typeof(AdNetworkName)))
		{
			foreach(PlaceholderName placeholderName in Enum.GetValues(typeof(PlaceholderName)))
			{
				// Each prefix ends in "FO_", so appending 0 or 1 below yields the two failover
				// variants of the same counter.
				string requestPrefKey = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)networkName + TAG_SEPARATOR + 
					TAG_SCENE_ID + TAG_SEPARATOR + (int)placeholderName + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR;
				
				string impressionPrefKey = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)networkName + TAG_SEPARATOR + 
					TAG_SCENE_ID + TAG_SEPARATOR + (int)placeholderName + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR;
				
				string clickPrefKey = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)networkName + TAG_SEPARATOR + 
					TAG_SCENE_ID + TAG_SEPARATOR + (int)placeholderName + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR;
				
				// With request 3, impression 0 and click 0 under flag 0, the entry written is
				// adID, sceneID, request 3, impression 0, click 0 and failover 0.
				int requestFailOverZero = PlayerPrefs.GetInt(requestPrefKey+0, 0);
				int requestFailOverOne = PlayerPrefs.GetInt(requestPrefKey+1, 0);
				int impressionFailOverZero = PlayerPrefs.GetInt(impressionPrefKey+0, 0);
				int impressionFailOverOne = PlayerPrefs.GetInt(impressionPrefKey+1, 0);
				int clickFailOverZero = PlayerPrefs.GetInt(clickPrefKey+0, 0);
				int clickFailOverOne = PlayerPrefs.GetInt(clickPrefKey+1, 0);
				
				// checking failover count 0 case.
				if(impressionFailOverZero > 0 || requestFailOverZero > 0 || clickFailOverZero > 0)
				{
					json ["eventStats"] [arrayIndex] [JSON_ADID].AsInt = (int)networkName;
					json ["eventStats"] [arrayIndex] [JSON_SCENE_ID].AsInt = (int)placeholderName;
					
					json ["eventStats"] [arrayIndex] [JSON_REQUEST].AsInt = requestFailOverZero;
					json ["eventStats"] [arrayIndex] [JSON_IMPRESSION].AsInt = impressionFailOverZero;
					json ["eventStats"] [arrayIndex] [JSON_CLICK].AsInt = clickFailOverZero;
					
					json ["eventStats"] [arrayIndex] [JSON_FAILOVER].AsInt = 0;
					arrayIndex = arrayIndex + 1;
				}
				
				requestFailOverZero = PlayerPrefs.GetInt(requestPrefKey+0, 0);
				requestFailOverOne = PlayerPrefs.GetInt(requestPrefKey+1, 0);
				impressionFailOverZero = PlayerPrefs.GetInt(impressionPrefKey+0, 0);
				impressionFailOverOne = PlayerPrefs.GetInt(impressionPrefKey+1, 0);
				clickFailOverZero = PlayerPrefs.GetInt(clickPrefKey+0, 0);
				clickFailOverOne = PlayerPrefs.GetInt(clickPrefKey+1, 0);
				
				// checking failover count 1 case.
				if(impressionFailOverOne > 0 || requestFailOverOne > 0 || clickFailOverOne > 0)
				{
					json ["eventStats"] [arrayIndex] [JSON_ADID].AsInt = (int)networkName;
					json ["eventStats"] [arrayIndex] [JSON_SCENE_ID].AsInt = (int)placeholderName;
					
					json ["eventStats"] [arrayIndex] [JSON_REQUEST].AsInt = requestFailOverOne;
					json ["eventStats"] [arrayIndex] [JSON_IMPRESSION].AsInt = impressionFailOverOne;
					json ["eventStats"] [arrayIndex] [JSON_CLICK].AsInt = clickFailOverOne;
					
					json ["eventStats"] [arrayIndex] [JSON_FAILOVER].AsInt = 1;
					arrayIndex = arrayIndex + 1;
				}
			}
		}
		CALogManager.Instance.Log ("CAAdnetworkUtils: getQueueEventStats --- END ");
		// If no counter is above zero, the returned object has no eventStats key at all.
		return json;
	}
	
	/// <summary>
	/// Writes zero into all six counters for every pair rather than deleting the keys.
	/// </summary>
	public static void resetQueueEventStats()
	{
		foreach(AdNetworkName networkName in Enum.GetValues(typeof(AdNetworkName)))
		{
			foreach(PlaceholderName placeholderName in Enum.GetValues(typeof(PlaceholderName)))
			{
				string requestPrefKey = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)networkName + TAG_SEPARATOR + 
					TAG_SCENE_ID + TAG_SEPARATOR + (int)placeholderName + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR;
				
				string impressionPrefKey = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)networkName + TAG_SEPARATOR + 
					TAG_SCENE_ID + TAG_SEPARATOR + (int)placeholderName + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR;
				
				string clickPrefKey = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)networkName + TAG_SEPARATOR + 
					TAG_SCENE_ID + TAG_SEPARATOR + (int)placeholderName + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR;
				
				PlayerPrefs.SetInt(requestPrefKey+0, 0);
				PlayerPrefs.SetInt(impressionPrefKey+0, 0);
				PlayerPrefs.SetInt(clickPrefKey+0, 0);
				
				PlayerPrefs.SetInt(requestPrefKey+1, 0);
				PlayerPrefs.SetInt(impressionPrefKey+1, 0);
				PlayerPrefs.SetInt(clickPrefKey+1, 0);
			}
		}
		// end of loops
	}
	
	/// <summary>
	/// Subtracts the counts in a report built by getQueueEventStats, so events recorded after the
	/// report was taken survive; a stored request count of 7 with a reported 5 leaves 2.
	/// </summary>
	public static void resetQueueEventStats(JSONClass strJson)
	{
		for(int i = 0; i < strJson ["eventStats"].Count; i++)
		{
			// The keys are rebuilt from adID as its string and from sceneID and failover as ints,
			// matching the form getQueueEventStats reads.
			string requestPrefKey = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson ["eventStats"] [i] [JSON_ADID] + TAG_SEPARATOR + 
				TAG_SCENE_ID + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_ID].AsInt + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + 
					strJson ["eventStats"] [i] [JSON_FAILOVER].AsInt;
			
			string impressionPrefKey = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson ["eventStats"] [i] [JSON_ADID] + TAG_SEPARATOR + 
				TAG_SCENE_ID + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_ID].AsInt + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + 
					strJson ["eventStats"] [i] [JSON_FAILOVER].AsInt;
			
			string clickPrefKey = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson ["eventStats"] [i] [JSON_ADID] + TAG_SEPARATOR + 
				TAG_SCENE_ID + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_ID].AsInt + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + 
					strJson ["eventStats"] [i] [JSON_FAILOVER].AsInt;
			
			int existingRequestCount = PlayerPrefs.GetInt(requestPrefKey, 0);
			int existingImpressionCount = PlayerPrefs.GetInt(impressionPrefKey, 0);
			int existingClickCount = PlayerPrefs.GetInt(clickPrefKey, 0);
			
			// A counter is changed only when it is above zero, and the difference is stored as it
			// comes out.
			if(existingRequestCount > 0)
				PlayerPrefs.SetInt(requestPrefKey, existingRequestCount - strJson ["eventStats"] [i] [JSON_REQUEST].AsInt);
			if(existingImpressionCount > 0)
				PlayerPrefs.SetInt(impressionPrefKey, existingImpressionCount - strJson ["eventStats"] [i] [JSON_IMPRESSION].AsInt);
			if(existingClickCount > 0)
				PlayerPrefs.SetInt(clickPrefKey, existingClickCount - strJson ["eventStats"] [i] [JSON_CLICK].AsInt);
		}
	}
	
	/// <summary>
	/// Encodes the text as UTF-8, gzips it into a MemoryStream and returns the result as base64.
	/// The using block must close before the stream is read, because disposing the gzip stream
	/// writes its final bytes; the leave-open argument keeps ms usable after that.
	/// </summary>
	public static string CompressJson(string text)
	{
		byte[] data = Encoding.UTF8.GetBytes(text);  
		MemoryStream ms = new MemoryStream();  
		using (Unity.IO.Compression.GZipStream zip = new Unity.IO.Compression.GZipStream(ms, CompressionMode.Compress, true))  
		{  
			zip.Write(data, 0, data.Length);  
		}  
		ms.Position = 0;  
		byte[] outStream = new byte[ms.Length];  
		ms.Read(outStream, 0, outStream.Length); 
		return Convert.ToBase64String (outStream);
	}
	
	public static string UnZip(string value1)
	{
		// Eight fixed bytes are written ahead of the base64-decoded data, then the combined stream
		// is gzip-decompressed and read to the end as text.
		byte[] bytes = Convert.FromBase64String(value1);
		string outString = string.Empty;
		using (MemoryStream ms = new MemoryStream()) 
		{
			ms.Write (new byte[]{
				0x1f,
				0x8b,
				0x08,
				0x00,
				0,0,0,0
			}, 0, 8);
			ms.Write(bytes, 0, bytes.Length);
			ms.Position = 0;
			using (Unity.IO.Compression.GZipStream gs = new Unity.IO.Compression.GZipStream(ms, CompressionMode.Decompress)) 
			{
				using (StreamReader reader = new StreamReader(gs)) 
				{
					outString = reader.ReadToEnd();
				}
			}
		}
		
		return outString;
	}
	
	/// <summary>
	/// Decodes base64 and reads the bytes as ASCII; bytes above 0x7F come out as '?'.
	/// </summary>
	public static string DecodeFrom64(string encodedData)
	{
		byte[] ascdata = Convert.FromBase64String(encodedData);
		string returnValue = Encoding.ASCII.GetString(ascdata);
		return returnValue;
	}
	
	/// <summary>
	/// For each AdNetworkName, checks with Type.GetType whether its wrapper class exists in the
	/// build. Found networks go into the JSON as appAdnetwork entries with isAdavailable 1.
	/// Networks not found but listed in exileAdNetworkList go into the returned int list.
	/// Type.GetType with a bare name searches only the calling assembly and the core library.
	/// </summary>
	public static ArrayList getIntegratedAdNetworksList(List<int> exileAdNetworkList)
	{
		
		
		// Duplicate ids in the exclusion list are removed before lookup.
		int[] exileAdNetworksArray = exileAdNetworkList.Distinct().ToArray();

		List<int> availableAdNetwokList = new List<int>();
		
		JSONClass inAppAdnetworkJson = new JSONClass();
		int arrayIndex = 0;
		
		foreach(AdNetworkName networkName in Enum.GetValues(typeof(AdNetworkName)))
		{
			// Any enum value without a case below stays unavailable.
			bool isAvailable = false;
			switch(networkName)
			{
				case AdNetworkName.CHARTBOOST: 
					
					Type chartboostType = Type.GetType("CAChartBoost");
					if (chartboostType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.CHARTBOOSTMOREAPPS:
					Type chartboostMoreAppsType = Type.GetType("CAChartBoostMoreApps");
					if (chartboostMoreAppsType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.CHARTBOOSTREWARDEDVIDEO:
					Type chartboostRewardedVideoType = Type.GetType("CAChartBoostRewardedVideo");
					if (chartboostRewardedVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.REVMOBFULLSCREEN:
					Type revmobFullScreenType = Type.GetType("CARevmobFullScreen");
					if (revmobFullScreenType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.REVMOBVIDEO:
					Type revmobVideoType = Type.GetType("CARevmobVideo");
					if (revmobVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.REVMOBREWARDEDVIDEO:
					Type revmobRewardedVideoType = Type.GetType("CARevmobRewardedVideo");
					if (revmobRewardedVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.ADCOLONY:
					Type adcolonyType = Type.GetType("CAAdColony");
					if (adcolonyType != null)
					{
						isAvailable = true;
					}
					
					break;
					
				case AdNetworkName.ADCOLONYREWARDEDVIDEO:
					Type adcolonyVideoType = Type.GetType("CAAdColonyRewardedVideo");
					if (adcolonyVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.TAPJOYADS:
					Type tapjoyType = Type.GetType("CATapJoyAds");
					if (tapjoyType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.ADMOBINTERSTITIAL:
					Type admobInterstitialType = Type.GetType("CAAdmobInterstitial");
					if (admobInterstitialType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.ADMOBREWARDEDVIDEO:
					Type admobVideoType = Type.GetType("CAAdmobRewardedVideo");
					if (admobVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.ADMOBBANNER:
					
					Type admobBannerType = Type.GetType("CAAdmobBannerAd");
					if (admobBannerType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.LEADBOLTINTERSTITIAL:
					
					Type leadboltInterstialType = Type.GetType("CALeadboltInterstitial");
					if (leadboltInterstialType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.LEADBOLTREWARDEDVIDEO:
					
					Type leadboltRewardedVideoType = Type.GetType("CALeadboltRewardedVideo");
					if (leadboltRewardedVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.HEYZAPINTERSTITIAL:
					
					Type heyzapInterstialType = Type.GetType("CAHeyzapInterstitial");
					if (heyzapInterstialType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.HEYZAPVIDEO:
					
					Type heyzapVideoType = Type.GetType("CAHeyzapVideo");
					if (heyzapVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.UNITYADS:
					
					Type unityAdsType = Type.GetType("CAUnityAds");
					if (unityAdsType != null)
					{
						isAvailable = true;
					}
					break;
					
				
				case AdNetworkName.SUPERSONICINTERSTITIAL:
					
					Type supersonicInterAdsType = Type.GetType("CASupersonicInterstitial");
					if (supersonicInterAdsType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.SUPERSONICOFFERWALL:
					
					Type supersonicOfferwallType = Type.GetType("CASupersonicOfferwall");
					if (supersonicOfferwallType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.SUPERSONICREWARDEDVIDEO:
					
					Type supersonicRewardedAdsType = Type.GetType("CASupersonicRewardedVideo");
					if (supersonicRewardedAdsType != null)
					{
						isAvailable = true;
					}
					break;
					
					
				case AdNetworkName.APPLOVININTERSTITIAL:
					Type applovinInterstitialAdsType = Type.GetType("CAApplovinInterstitial");
					if (applovinInterstitialAdsType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.APPLOVINREWARDEDVIDEO:
					Type applovinRewardedAdsType = Type.GetType("CAApplovinRewardedVideo");
					if (applovinRewardedAdsType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.UNITYADSREWARDEDVIDEO:
					Type unityAdsRewardedVideoType = Type.GetType("CAUnityAdsRewardedVideo");
					if (unityAdsRewardedVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				// The CONSOLIADS entry is checked through the CAInterstitial class.
				case AdNetworkName.CONSOLIADS:
					Type consoliAdsType = Type.GetType("CAInterstitial");
					if (consoliAdsType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.VUNGLEADS:
					Type VungleAdsType = Type.GetType("CAVungleAds");
					if (VungleAdsType != null)
					{
						isAvailable = true;
					}		
					break;
						
				case AdNetworkName.MOBVISTAINTERSTITIAL:
					Type mobVistaInterstitialType = Type.GetType("CAMVInterstitial");
					if (mobVistaInterstitialType != null)
					{
						isAvailable = true;
					}	
					break;
					
				case AdNetworkName.MOBVISTAREWARDEDVIDEO:
					Type mobVistaRewardedVideoType = Type.GetType("CAMVRewardedVideo");
					if (mobVistaRewardedVideoType != null)
					{
						isAvailable = true;
					}	
					break;
					
				case AdNetworkName.FACEBOOKINTERSTITIAL:
					Type fbInterstitialType = Type.GetType("CAFacebookInterstitial");
					if (fbInterstitialType != null)
					{
						isAvailable = true;
					}	
					break;
					
				case AdNetworkName.FACEBOOKREWARDEDVIDEO:
					Type fbRewardedVideoType = Type.GetType("CAFacebookRewardedVideo");
					if (fbRewardedVideoType != null)
					{
						isAvailable = true;
					}	
					break;
					
				case AdNetworkName.FACEBOOKBANNER:
					Type fbBanner = Type.GetType("CAFacebookBannerAd");
					if (fbBanner != null)
					{
						isAvailable = true;
					}	
					break;
					
				case AdNetworkName.FACEBOOKNATIVE:
					Type fbNative = Type.GetType("CAFacebookNative");
					if (fbNative != null)
					{
						isAvailable = true;
					}	
					break;
				
				case AdNetworkName.STARTAPPINTERSTITIAL:
					Type startAppInterstitialType = Type.GetType("CAStartAppInterstitial");
					if (startAppInterstitialType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.STARTAPPREWARDEDVIDEO:
					Type startAppRewardedVideoType = Type.GetType("CAStartAppRewardedVideo");
					if (startAppRewardedVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.KIDOZINTERSTITIAL:
					Type kidozInterstitialType = Type.GetType("CAKidozInterstitial");
					if (kidozInterstitialType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.KIDOZREWARDEDVIDEO:
					Type kidozRewardedVideoStarType = Type.GetType("CAKidozRewardedVideo");
					if (kidozRewardedVideoStarType != null)
					{
						isAvailable = true;
					}
					break;
				
				// This network counts as available without any type check.
				case AdNetworkName.CONSOLIADSREWARDEDVIDEO:
					isAvailable = true;
					break;
					
				case AdNetworkName.MOPUBINTERSTITIAL:
					Type mopubInterstialType = Type.GetType("CAMopubInterstitial");
					if (mopubInterstialType != null)
					{
						isAvailable = true;
					}
					break;
					
				case AdNetworkName.MOPUBREWARDEDVIDEO:
					Type mopubRewardedVideoType = Type.GetType("CAMopubRewardedVideo");
					if (mopubRewardedVideoType != null)
					{
						isAvailable = true;
					}
					break;
					
			}
			
			// Found networks are never added to the int list; with exclusions 3, 3 and 7, where 3
			// is found and 7 is not, the list is [7] and the JSON holds 3.
			if(isAvailable)
			{
				inAppAdnetworkJson["appAdnetwork"][arrayIndex][JSON_ADID].AsInt = (int)networkName;
				inAppAdnetworkJson["appAdnetwork"][arrayIndex]["isAdavailable"].AsInt = 1;
				arrayIndex = arrayIndex + 1;
			}
			else if(exileAdNetworksArray.Contains((int)networkName))
			{
				availableAdNetwokList.Add((int)networkName);
			}
			
		}
		
		// Callers read the result by position: index 0 is the List<int>, index 1 the JSONClass.
		ArrayList adv = new ArrayList();
		adv.Add(availableAdNetwokList);
		adv.Add(inAppAdnetworkJson);
		return adv;
	}
}
