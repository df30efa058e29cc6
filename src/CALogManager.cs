/*
 * Logging for the mediation code that prints through Unity's Debug only while enableLogs is true,
 * so builds can keep every log call and stay quiet.
 */
using UnityEngine;

/// <summary>
/// Mediation log output; silent unless enableLogs is set (ConsoliAds.showLog).
/// </summary>
public class CALogManager
{
    public bool enableLogs;
    private static CALogManager _instance;

    /// <summary>
    /// Created on first access; enableLogs starts false, so nothing prints until ConsoliAds.Awake
    /// copies its showLog field into it.
    /// </summary>
    public static CALogManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CALogManager();
            }
            return _instance;
        }
    }

    public void Log(string message)
    {
        if (enableLogs)
        {
            Debug.Log(message);
        }
    }

    public void LogError(string message)
    {
        if (enableLogs)
        {
            Debug.LogError(message);
        }
    }
}
