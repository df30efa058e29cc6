/// <summary>
/// Scene names, loaded by name; the order is the build index.
/// </summary>
public enum Scenes
{
    Splash,
    MainMenu,
    LevelSelection,
    PlayerSelection,
    GamePlay
}
