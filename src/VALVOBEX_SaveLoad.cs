/*
 * Keeps three SaveData fields in PlayerPrefs, each under the same name as its field. Both methods
 * need SaveData.Instance to be set beforehand, because neither one creates it.
 */
using UnityEngine;

public static class VALVOBEX_SaveLoad
{
    public static void SaveProgress()
    {
        PlayerPrefs.SetFloat("Cash", SaveData.Instance.Cash);
        PlayerPrefs.SetInt("Level", SaveData.Instance.Level);
        PlayerPrefs.SetInt("videosCount", SaveData.Instance.videosCount);
        // Writes to storage now rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A key that was never saved keeps the value SaveData.Instance already holds.
    /// </summary>
    public static void LoadProgress()
    {
        SaveData.Instance.Cash = PlayerPrefs.GetFloat("Cash", SaveData.Instance.Cash);
        SaveData.Instance.Level = PlayerPrefs.GetInt("Level", SaveData.Instance.Level);
        SaveData.Instance.videosCount = PlayerPrefs.GetInt("videosCount", SaveData.Instance.videosCount);
    }
}
