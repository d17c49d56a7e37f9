/*
 * Runs the in-game UI. It slides panels between two marker transforms, pauses by setting
 * Time.timeScale to 0, and reacts to level results and purchases. OnEnable subscribes to the level
 * passed and failed events and to the purchase and restore events; OnDisable removes the same
 * handlers. Result, pause and objective panels tween to _samplePanelPosition and then schedule
 * TimeScaleMethod, so the tween finishes before time stops. The resume paths cancel that pending
 * call and set the scale back to 1. Scene buttons load the main menu, reload the current scene or
 * advance the saved level number. A remove-ads purchase hides the banner and the remove-ads
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class _UIController : MonoBehaviour
{
    private _GameManager _gameManager;
    private _GameplayManager _gameplayManager;
    private _DataManager _dataManager;

    /// <summary>
    /// Taken from the game manager instead of found by a scene search.
    /// </summary>
    private _DataManager mDataManager
    {
        get
        {
            if (_dataManager.IsNull())
            {
                _dataManager = mGameManager.mDataManager;
            }

            return _dataManager;
        }
    }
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

    public MainUI_ViewPresenter mainUI_panel;
    public LevelComplete_ViewPresenter levelPassed_panel;
    public Gameover_ViewPresenter gameOver_panel;
    public PausePanel_ViewPresenter pause_panel;
    public ObjectivePanel_ViewPresenter Objective_Panel;
    public RateUsPanel_ViewPresenter Rate_US_Panel;
    public Heli_Panel_ViewPresenter _heliFire_Panel;
    public AircraftPanel_ViewPresenter _aircraft_Panel;
    public CutscenePanel_ViewPresenter _cutscenePanel;

    /// <summary>
    /// Starts empty, so resuming before any pause loops zero times. Only TimeScaleMethod fills it
    /// while paused, and these are the sources unmuted on resume.
    /// </summary>
    AudioSource[] _audioSource = new AudioSource[0];
    public Transform _samplePanelPosition, _sampleAwayPosition;
    public Fading _faderManager;
    private _SoundManager _soundManager;

    private _SoundManager mSoundManager
    {
        get
        {
            if (_soundManager.IsNull())
            {
                _soundManager = FindObjectOfType<_SoundManager>();
            }

            return _soundManager;
        }
    }

    void Start()
    {
        MoPubAds.hideBanner();
        // Time scale is global and outlives scene loads: the result panels leave it at 0, which
        // would hold the next level's tweens, countdown and cutscene.
        Time.timeScale = 1;
    }

    private void OnEnable()
    {
        _EventManager.OnLevelPassed += Level_Passed;
        _EventManager.OnLevelFailed += Level_Failed;

        IAPPlugin.onPurchaseSuccessfullEvent += PurchaseSuccessfull;
        IAPPlugin.onRestorePurchasesEvent += PurchaseSuccessfull;

        // When ads are already off, the remove-ads buttons on both result panels are hidden from
        // the start.
        if(!_AdsManager.mShowAds)
        {
            levelPassed_panel._removeAds.gameObject.SetActive(false);
            gameOver_panel._removeAds.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Mirrors OnEnable so a disabled or destroyed controller leaves no handlers on the static
    /// events.
    /// </summary>
    private void OnDisable()
    {
        _EventManager.OnLevelPassed -= Level_Passed;
        _EventManager.OnLevelFailed -= Level_Failed;

        IAPPlugin.onPurchaseSuccessfullEvent -= PurchaseSuccessfull;
        IAPPlugin.onRestorePurchasesEvent -= PurchaseSuccessfull;
    }

    public void Main_Menu_Ads()
    {
        _AdsManager.Show_Gameplay_Ads();
        SceneManager.LoadScene("Scene_MainMenu");
    }

    public void Main_Menu()
    {
        SceneManager.LoadScene("Scene_MainMenu");
    }

    public void Next_Level()
    {
        Debug.Log("Current level: " + mDataManager.CurrentLevelNo);
        // Example: level 9 becomes 10, then 10 % 10 gives 0, so play wraps to level 0 after ten
        // levels.
        mDataManager.CurrentLevelNo++;
        mDataManager.CurrentLevelNo %= 10;
        Debug.Log("Current level - After incrementing: " + mDataManager.CurrentLevelNo);
        SceneManager.LoadScene("Scene_Gameplay");
        Debug.ClearDeveloperConsole();
    }

    public void Shift_Controller()
    {
        _EventManager.OnCheckpointAchieved();
    }

    private void Level_Passed()
    {
        Debug.Log("Level Passed called from UIController");

        // While RateUs is still 0, every third passed level shows the rate panel instead of the
        // result panel, and the counter goes back to 0. For example, wins 1 and 2 show the result
        // panel and win 3 shows the rate panel.
        _EventManager.Instance._winCounter++;

        if (_EventManager.Instance._winCounter >= 3 && mDataManager.RateUs == 0)
        {
            _EventManager.Instance._winCounter = 0;

            Rate_US_Panel.transform.DOMove(_samplePanelPosition.position, 0.4f);
            // Time stops 0.7 s later, after the 0.4 s tween. The level-passed panel then appears
            // only through Rateus_Panel_Away.
            Invoke("TimeScaleMethod", 0.7f);
        }
        else
        {
            Level_Pass_Functionality();
        }
    }

    public void Rateus_Panel_Away()
    {
        // Time is restored before the tweens, because DOTween uses scaled time by default and
        // would not move at scale 0.
        Time.timeScale = 1;
        Rate_US_Panel.transform.DOMove(_sampleAwayPosition.position, 0.4f);
        Level_Pass_Functionality();

    }

    public void Level_Pass_Functionality()
    {
        Time.timeScale = 1;
        levelPassed_panel.transform.DOMove(_samplePanelPosition.position, 0.4f);
        mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[1]);
        // The 0.7 s delay lets the 0.4 s slide finish before the game freezes behind the panel.
        Invoke("TimeScaleMethod", 0.7f);
    }

    private void Level_Failed()
    {
        gameOver_panel.transform.DOMove(_samplePanelPosition.position, 0.4f);
        mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[1]);
        // The failure panel waits a full second before freezing, longer than the passed panel
        // does.
        Invoke("TimeScaleMethod", 1f);
    }

    public void Move_Away_Panels(string name)
    {
        if (name == "level_passed")
        {
            levelPassed_panel.transform.DOMove(_sampleAwayPosition.position, 0.5f);
            mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[1]);
        }
        else if (name == "level_failed")
        {
            gameOver_panel.transform.DOMove(_sampleAwayPosition.position, 0.5f);
            mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[1]);
        }
        else if(name == "pause_panel")
        {
            pause_panel.transform.DOMove(_sampleAwayPosition.position, 0.5f);
        }
    }

    public void Restart_Game_Ads()
    {
        _AdsManager.Show_Gameplay_Ads();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Restart_Game()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Toggle_Pause(bool p_value)
    {
        if (p_value == true)
        {
            pause_panel.transform.DOMove(_samplePanelPosition.position, 0.4f);
            mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[1]);
            mGameManager.currentGameState = eGameState.GamePause;
            // The 0.4 s delay matches the tween, so the panel arrives before time stops.
            Invoke("TimeScaleMethod", 0.4f);
        }
        else
        {
            mGameManager.currentGameState = eGameState.Gameplay;

            // This matters when resuming within 0.4 s of pausing: otherwise the pending call would
            // set time to 0 after play has resumed.
            CancelInvoke("TimeScaleMethod");
            Time.timeScale = 1;
            for (int i = 0; i < _audioSource.Length; i++)
            {
                _audioSource[i].mute = false;
            }


            pause_panel.transform.DOMove(_sampleAwayPosition.position, 0.4f);
            mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[1]);
        }
    }

    void TimeScaleMethod()
    {
        // Only a pause mutes audio; result and objective panels stop time but leave sounds
        // playing. Sources are found at this moment, so ones created later stay audible.
        if(mGameManager.currentGameState == eGameState.GamePause)
        {
            _audioSource = FindObjectsOfType<AudioSource>();
            for (int i = 0; i < _audioSource.Length; i++)
            {
                _audioSource[i].mute = true;
            }
        }

        Debug.Log("--- >>> Doing Timescale 0 :D");
        Time.timeScale = 0;
    }

    public void OK_Objective_Panel()
    {
        // Cancels the freeze scheduled by Show_Checkpoint_Panel in case OK is pressed within 0.6
        // s.
        CancelInvoke("TimeScaleMethod");
        Time.timeScale = 1;
        Objective_Panel.transform.DOMove(_sampleAwayPosition.position, 0.4f);
    }

    public void Show_Checkpoint_Panel(string objective)
    {
        Objective_Panel.objective_text.text = objective;
        Objective_Panel.transform.DOMove(_samplePanelPosition.position, 0.4f);
        Invoke("TimeScaleMethod", 0.6f);
    }

    public void Play_Button_Sound()
    {
        mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[0]);
    }

    public void RateUs()
    {
        // Saved as 1 so the check in Level_Passed no longer shows the rate panel.
        mDataManager.RateUs = 1;
        AGameUtils.rateUsLink();
        Rateus_Panel_Away();
    }

    public void OnHelicopterFirePressed()
    {
        _heliFire_Panel.Weapon_canvas.SetActive(true);
    }

    public void Switch_Controllers_UI()
    {
        Debug.Log("Switch controllers UI called");
        // Any other controller type leaves both panels as they are.
        if (mGameplayManager.SelectedController == eControllerType.Aircraft)
        {
            Debug.Log("Fighter plane UI");
            _aircraft_Panel.gameObject.SetActive(true);
            _heliFire_Panel.gameObject.SetActive(false);
        }
        else if (mGameplayManager.SelectedController == eControllerType.Helicopter)
        {
            Debug.Log("Helicopter UI");
            _aircraft_Panel.gameObject.SetActive(false);
            _heliFire_Panel.gameObject.SetActive(true);
        }
    }

    public void Show_Cutscene_Panel(bool _showPanel)
    {
        Debug.Log("Show cutscene panel called");

        if (_showPanel == false)
        {
            Debug.Log("Hiding cutscene panel");

            _cutscenePanel.gameObject.SetActive(false);
                mainUI_panel.gameObject.SetActive(true);
                // Every controller other than Aircraft gets the helicopter panel here, unlike in
                // Switch_Controllers_UI.
                if (mGameplayManager.SelectedController == eControllerType.Aircraft)
                {
                    Debug.Log("Controller is Fighterplane, showing its panel");
                    _aircraft_Panel.gameObject.SetActive(true);
                }
                else
                {
                    Debug.Log("Controller is Helicopter, showing its panel");
                    _heliFire_Panel.gameObject.SetActive(true);
                }
        }
        else
        {
            Debug.Log("Showing cutscene panel");
            _cutscenePanel.gameObject.SetActive(true);
            mainUI_panel.gameObject.SetActive(false);
            _aircraft_Panel.gameObject.SetActive(false);
            _heliFire_Panel.gameObject.SetActive(false);
        }
    }

    public void Buy_Item()
    {
        Debug.Log("Buy Item Called");
        IAPPlugin.BuyProduct("com.usaf.removeads");
    }

    void PurchaseSuccessfull(string category,string id, float amount)
    {
        Debug.Log("Purchase Successfull called");

        // Only the remove-ads product id has an effect. Restores use the same handler, so
        // restoring that product also turns ads off.
        if (id == "com.usaf.removeads")
        {
            _AdsManager.mShowAds = false;
            MoPubAds.destroyBanner();
            levelPassed_panel._removeAds.gameObject.SetActive(false);
            gameOver_panel._removeAds.gameObject.SetActive(false);
        }
    }
}
