using UnityEngine;

/// <summary>
/// Game state kept across scenes: the chosen level and vehicle, the objectives still open and the
/// flags the machines share.
/// </summary>
public class GameManager
{
    static GameManager _instance;

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameManager();
            }
            return _instance;
        }
    }

    public int CurrentLevel = 1;
    public int CurrentPlayer;
    public string GameStatus;
    public bool Initialized;
    public int Objectives;
    public bool canWater;
    public float vehicleSpeed;
    public bool buttonPressedStatus;
    public bool textureMoveForward;
    public bool textureMoveBackWord;

    /// <summary>
    /// One objective fewer, then the scene's controller moves on to the next finish point or ends
    /// the level.
    /// </summary>
    public void TaskComplete()
    {
        Objectives--;
        Object.FindObjectOfType<VALVOBEX_GameController>().OnLevelCheck();
    }

    public void GameLoose()
    {
        GameStatus = "Loose";
        Object.FindObjectOfType<VALVOBEX_GameController>().OnLevelCheck();
    }
}
