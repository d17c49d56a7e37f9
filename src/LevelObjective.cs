using System;

/// <summary>
/// How many enemies of each kind a level needs destroyed, or has destroyed so far.
/// </summary>
[Serializable]
public class LevelObjective
{
    public string _objective;
    public int _antiAircraftsToDestroy;
    public int _helicoptersToDestroy;
    public int _jetsToDestroy;
    public int _shipsToDestroy;
    public int _tanksToDestroy;

    public void Reset()
    {
        _antiAircraftsToDestroy = _helicoptersToDestroy = _jetsToDestroy = _shipsToDestroy = _tanksToDestroy = 0;
    }

    /// <summary>
    /// Holds when every count of a is at least that of b.
    /// </summary>
    public static bool operator >=(LevelObjective a, LevelObjective b)
    {
        return a._antiAircraftsToDestroy >= b._antiAircraftsToDestroy && a._helicoptersToDestroy >= b._helicoptersToDestroy &&
            a._jetsToDestroy >= b._jetsToDestroy && a._shipsToDestroy >= b._shipsToDestroy && a._tanksToDestroy >= b._tanksToDestroy;
    }

    public static bool operator <=(LevelObjective a, LevelObjective b)
    {
        return b >= a;
    }
}
