using System;

/// <summary>
/// The game's events, raised by calling the delegates directly. The one instance outlives scene
/// loads, so the win count runs across levels.
/// </summary>
public class _EventManager
{
    public static readonly _EventManager Instance = new _EventManager();

    public static Action OnLevelPassed;
    public static Action OnLevelFailed;
    // Nothing handles it yet; the empty handler lets it be raised.
    public static Action OnCheckpointAchieved = delegate { };
    public static Action<bool> OnEnemyTargetLocated;

    public int _winCounter;
}
