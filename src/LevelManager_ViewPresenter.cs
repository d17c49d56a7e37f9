using UnityEngine;

/// <summary>
/// Holds the scene's levels, all inactive, and starts the one at the saved level number.
/// </summary>
public class LevelManager_ViewPresenter : MonoBehaviour
{
    public Level[] _levels;
    public Level _active_Level;

    private _GameManager _gameManager;
    public _GameManager mGameManager
    {
        get
        {
            if (_gameManager.IsNull())
            {
                _gameManager = FindObjectOfType<_GameManager>();
            }
            return _gameManager;
        }
    }

    void Start()
    {
        _active_Level = _levels[mGameManager.mDataManager.CurrentLevelNo];
        Debug.Log("Starting " + _active_Level.name);
        _active_Level.gameObject.SetActive(true);
    }
}
