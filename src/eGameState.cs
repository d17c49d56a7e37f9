public enum eGameState
{
    /// <summary>
    /// Scenes sets MainMenu or Gameplay, according to the scene it builds.
    /// </summary>
    MainMenu,
    LevelSelection,
    Gameplay,
    GamePause
}
