using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level buttons: an unlocked level is loaded, a locked one refused.
/// </summary>
public class LevelSelection_ViewPresenter : MonoBehaviour
{
    private _DataManager _dataManager;
    private _DataManager mDataManager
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

    private MenuManager _menuManager;
    private MenuManager mMenuManager
    {
        get
        {
            if (_menuManager.IsNull())
            {
                _menuManager = FindObjectOfType<MenuManager>();
            }
            return _menuManager;
        }
    }

    /// <summary>
    /// Levels below LevelsUnlocked can be played; Level.Level_Passed raises that count.
    /// </summary>
    public void Level_Button_Pressed(int level)
    {
        if (level < mDataManager.LevelsUnlocked)
        {
            mDataManager.CurrentLevelNo = level;
            mMenuManager.Loading_Image.gameObject.SetActive(true);
            SceneManager.LoadScene("Scene_Gameplay");
        }
        else
        {
            Debug.Log("Level " + level + " is locked");
        }
    }
}
