using UnityEngine;

/// <summary>
/// Progress kept in PlayerPrefs, so it outlasts scene loads and runs.
/// </summary>
public class _DataManager : MonoBehaviour
{
    public int CurrentLevelNo
    {
        get { return PlayerPrefs.GetInt("CurrentLevelNo", 0); }
        set { PlayerPrefs.SetInt("CurrentLevelNo", value); }
    }

    public int LevelsUnlocked
    {
        get { return PlayerPrefs.GetInt("LevelsUnlocked", 1); }
        set { PlayerPrefs.SetInt("LevelsUnlocked", value); }
    }

    public int RateUs
    {
        get { return PlayerPrefs.GetInt("RateUs", 0); }
        set { PlayerPrefs.SetInt("RateUs", value); }
    }
}
