// Stand-in for the ConsoliAds ad server behind RTB (NetworkLayer): answers a placement request from its own fields, no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class NetworkLayer : MonoBehaviour
{
	// AdNetworkName numbers answered for each requested format.
	public int interstitialAdID;
	public int interstitialFailOverAdID;
	public int rewardedAdID;
	public int rewardedFailOverAdID;
	// Reply as the server's gzip body: Base64 of the gzip bytes without their first 8.
	public bool gzipResponse;

	// The request is Base64 of gzipped JSON (CAAdnetworkUtils.CompressJson); "adType" 0 is
	// interstitial, 1 rewarded. Anything unreadable gets a WWW whose error is set.
	public WWW syncWithServer(int url, string json)
	{
		int adType;
		try
		{
			adType = ReadAdType(json);
		}
		catch (Exception e)
		{
			return new WWW(string.Empty, "Bad request: " + e.Message, new Dictionary<string, string>());
		}

		int adID;
		int failOverAdID;
		if (adType == 0)
		{
			adID = interstitialAdID;
			failOverAdID = interstitialFailOverAdID;
		}
		else if (adType == 1)
		{
			adID = rewardedAdID;
			failOverAdID = rewardedFailOverAdID;
		}
		else
		{
			return new WWW(string.Empty, "Bad request: unknown adType " + adType, new Dictionary<string, string>());
		}

		string reply = "{\"message\":\"completed\",\"adID\":" + adID + ",\"failOverAdID\":" + failOverAdID + "}";
		Dictionary<string, string> headers = new Dictionary<string, string>();
		if (!gzipResponse)
		{
			return new WWW(reply, null, headers);
		}
		headers["Content-Encoding"] = "gzip";
		return new WWW(Gzip(reply), null, headers);
	}

	static int ReadAdType(string request)
	{
		string text;
		using (MemoryStream compressed = new MemoryStream(Convert.FromBase64String(request)))
		using (GZipStream gzip = new GZipStream(compressed, CompressionMode.Decompress))
		using (StreamReader reader = new StreamReader(gzip, Encoding.UTF8))
		{
			text = reader.ReadToEnd();
		}
		using (JsonDocument document = JsonDocument.Parse(text))
		{
			JsonElement adType = document.RootElement.GetProperty("adType");
			return adType.ValueKind == JsonValueKind.String ? int.Parse(adType.GetString()) : adType.GetInt32();
		}
	}

	static string Gzip(string text)
	{
		byte[] data = Encoding.UTF8.GetBytes(text);
		using (MemoryStream output = new MemoryStream())
		{
			using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
			{
				gzip.Write(data, 0, data.Length);
			}
			byte[] bytes = output.ToArray();
			return Convert.ToBase64String(bytes, 8, bytes.Length - 8);
		}
	}
}
