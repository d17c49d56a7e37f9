using UnityEngine;

/// <summary>
/// One in each scene: the game state and the look-ups of the scene's managers.
/// </summary>
public class _GameManager : MonoBehaviour
{
    public eGameState currentGameState;

    private _DataManager _dataManager;
    /// <summary>
    /// A search runs only while IsNull holds for the cached reference. FindObjectOfType sees active
    /// objects only, so an inactive manager gives null.
    /// </summary>
    public _DataManager mDataManager
    {
        get
        {
            if (_dataManager.IsNull())
            {
                _dataManager = FindObjectOfType<_DataManager>();
            }
            return _dataManager;
        }
    }

    private _GameplayManager _gameplayManager;
    public _GameplayManager mGameplayManager
    {
        get
        {
            if (_gameplayManager.IsNull())
            {
                _gameplayManager = FindObjectOfType<_GameplayManager>();
            }
            return _gameplayManager;
        }
    }

    private _UIController _uiController;
    public _UIController mUIController
    {
        get
        {
            if (_uiController.IsNull())
            {
                _uiController = FindObjectOfType<_UIController>();
            }
            return _uiController;
        }
    }
}
