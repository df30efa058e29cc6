using UnityEngine;

/// <summary>
/// The player's progress. VALVOBEX_SaveLoad reads and writes it through PlayerPrefs.
/// </summary>
[System.Serializable]
public class SaveData
{
    public static SaveData Instance;

    public float Cash;
    public int Level = 1;
    public int videosCount;
}
