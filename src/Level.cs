/*
 * Runs one playable level: it counts down a timer, tracks destroyed-enemy tallies against a target
 * objective, and reports the outcome through _EventManager. OnEnable subscribes Level_Passed and
 * Level_Failed to the global level events and sets up either the objective panel or a cutscene,
 * and Start then starts the countdown and activates the environment objects. Other code is
 * expected to call Update_Level after changing the tallies; it raises OnLevelPassed once every
 * target is met. Timer raises OnLevelFailed when time runs out, and OnDisable unsubscribes and
 * stops the countdown. Scene managers are located lazily and cached on first use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using _CustomUtilities;

public class Level : MonoBehaviour
{
    #region REFERENCES
    /// <summary>
    /// Each reference below is looked up with FindObjectOfType, or through another cached
    /// reference, on first access and then reused, so the search runs once per Level while the
    /// cached object exists.
    /// </summary>
    _GameManager _gameManager;
    public _GameManager mGameManager
    {
        get
        {
            if (_gameManager == null)
            {
                _gameManager = FindObjectOfType<_GameManager>();
            }
            return _gameManager;
        }
    }
    _DataManager _dataManager;
    /// <summary>
    /// Depends on mGameManager, so it also triggers the game-manager search when neither is cached
    /// yet.
    /// </summary>
    _DataManager mDataManager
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
    _UIController _uiController;
    _UIController mUIController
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
    Text _timerText;
    /// <summary>
    /// Resolved through mUIController, so it needs the UI controller's main panel to exist.
    /// </summary>
    Text TimerText
    {
        get
        {
            if (_timerText.IsNull())
            {
                _timerText = mUIController.mainUI_panel.Timer_Text;
            }
            return _timerText;
        }
    }
    ControllersManager _controllersManager;
    public ControllersManager mControllersManager
    {
        get
        {
            if (_controllersManager.IsNull())
            {
                _controllersManager = FindObjectOfType<ControllersManager>();
            }
            return _controllersManager;
        }
    }
    _SoundManager _soundManager;
    _SoundManager mSoundManager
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
    AudioSource _playerAudioSource;
    /// <summary>
    /// The player's sound source is taken from whichever CollisionEx object is found first, which
    /// plays the radio call in Update_Level.
    /// </summary>
    public AudioSource mPlayerAudioSource
    {
        get
        {
            if (_playerAudioSource.IsNull())
            {
                _playerAudioSource = FindObjectOfType<CollisionEx>().gameObject.GetComponent<AudioSource>();
            }
            return _playerAudioSource;
        }
    }
    #endregion
    #region ATTRIBUTES
    public int ID;
    public eControllerType _ControllerForThisLevel;
    public LevelObjectivesManager_ViewPresenter _levelObjectivesManager;
    public eLevelSelect _currentLevel;
    [Header("Environment Reference")]
    public eEnvironments _environmentType;
    public GameObject _env_Military;
    public GameObject _env_Port;
    public GameObject _env_Water;
    [Header("Level Objectives")]
    public LevelObjective _levelObjectiveToAchieve;
    /// <summary>
    /// Countdown length in whole seconds, split into minutes and seconds by Initialize_Level.
    /// </summary>
    public int levelTimer;
    [Header("Checklist")]
    public bool _showObjectivePanel;
    public bool isActivated;//if this level is active?
    public bool isCompleted;//if this level is completed.
    public bool isLocked;//if this level is unlocked ?
    public bool objectivesAchieved;//ha the objective to complete this level been achieved?
    bool _levelFailed;
    [Space(5)]
    public bool _hasStartingCutscene;
    public bool _hasEndingCutscene;

    [Header("Sounds")]
    public AudioClip _clockTickSound;
    public AudioClip _levelFailedSound;
    public AudioClip _levelCompleteSound;
    public AudioSource _audioSource;
    #endregion
    #region VARIABLES
    [Header("Objectives that are achieved")]
    public LevelObjective _objectivesAchieved;
   
    /// <summary>
    /// Live countdown state that Timer decrements; minutes dropping below zero is what signals
    /// time-out.
    /// </summary>
    int minutes, seconds;
    Text timer_Text;
    LevelObjectivesManager_ViewPresenter _levelObjectivesGameobject;
    CutSceneManager_ViewPresenter _cutsceneManager;
    #endregion
    #region NATIVE_METHODS
    private void Awake()
    {
        minutes = seconds = 0;
       
        _levelObjectivesGameobject = transform.GetComponentInChildren<LevelObjectivesManager_ViewPresenter>();
        _cutsceneManager = transform.GetComponentInChildren<CutSceneManager_ViewPresenter>();
      
    }
    private void OnEnable()
    {
        // The handlers are subscribed here and removed in OnDisable, so only an enabled level
        // reacts to pass or fail events.
        MoPubAds.hideBanner();
        Debug.Log(gameObject.name);
        _EventManager.OnLevelPassed += Level_Passed;
        _EventManager.OnLevelFailed += Level_Failed;

        mGameManager.mGameplayManager.SelectedController = _ControllerForThisLevel;

        mUIController._faderManager.FadeOut1();
        // With no cutscene, the objective panel slides in and the controller and objectives start
        // at once. If both cutscene flags are set, the starting-cutscene branch wins.
        if (!_hasStartingCutscene && !_hasEndingCutscene)
        {
            mUIController.Objective_Panel.objective_text.text = _levelObjectiveToAchieve._objective;
            mUIController.Objective_Panel.transform.DOMove(mUIController._samplePanelPosition.position, 0.5f, true);
            // The 0.9 s delay lets the 0.5 s panel tween finish before time freezes. While
            // timeScale is 0, scaled-time Invokes such as Timer do not advance either.
            Invoke("Pause_Timescale", 0.9f);

            mUIController._cutscenePanel.gameObject.SetActive(false);
            Debug.Log("Neither starting nor ending cutscene");
            mControllersManager.Activate_Controller(_ControllerForThisLevel); _levelObjectivesGameobject.gameObject.SetActive(true);
        }
        else if (_hasStartingCutscene)
        {
            Debug.Log("Has Starting Scene");
            mUIController._faderManager.FadeOut1();
            // Objectives and the controller stay off until Start_Cutscene_Completed turns them on.
            _levelObjectivesGameobject.gameObject.SetActive(false);
            mUIController.Show_Cutscene_Panel(true);
            mUIController._cutscenePanel.Set_Objective_Text(_levelObjectiveToAchieve._objective);


        }
        else if (_hasEndingCutscene)
        {
            Debug.Log("Has Ending Cutscene");
            mUIController._faderManager.FadeOut1();
            _levelObjectivesGameobject.gameObject.SetActive(false);
            mUIController.Show_Cutscene_Panel(true);
            mUIController._cutscenePanel.Ending_Cutscene_End(10f);

        }
        _levelFailed = false;
    }

    private void Pause_Timescale()
    {
        Debug.Log("--- >>> Doing Timescale 0 :D");
        Time.timeScale = 0f;
    }
    void Start()
    {
        Initialize_Level();
        // The tally starts cleared, so objective checks count only kills made in this run.
        _objectivesAchieved.Reset();

        // Water is active in all three listed environments; the default case leaves every
        // environment object as it was in the scene.
        switch (_environmentType)
        {
            case eEnvironments.Water_Only:
                _env_Military.SetActive(false);
                _env_Port.SetActive(false);
                _env_Water.SetActive(true);
                break;
            case eEnvironments.Military_Base:
                _env_Military.SetActive(true);
                _env_Port.SetActive(false);
                _env_Water.SetActive(true);
                break;
            case eEnvironments.Sea_Port:
                _env_Military.SetActive(false);
                _env_Port.SetActive(true);
                _env_Water.SetActive(true);
                break;
            default:
                break;
        }

		


		GoogleAnalyticsV4.getInstance().LogScreen(gameObject.name);
    }
    private void OnDisable()
    {
        _EventManager.OnLevelPassed -= Level_Passed;
        _EventManager.OnLevelFailed -= Level_Failed;
        isActivated = false;
        // Stops the countdown so a disabled level cannot later raise OnLevelFailed.
        CancelInvoke("Timer");
    }

    /// <summary>
    /// Invoked when any instance of LEVEL SCENE begins to load its objectives, timers and environment.
    /// </summary>

    public void Load_Level()
    {
        Debug.Log("level Initialized");
        Initialize_Level();
    }

    /// <summary>
    /// Initialize UI components and other stuff.
    /// </summary>
    public void Initialize_Level()
    {
        mUIController.mainUI_panel.LevelText.text = gameObject.name;  //Show current level
        // Example: levelTimer 95 gives minutes 1 and seconds 35, shown as "01:35".
        minutes = levelTimer / 60;
        seconds = levelTimer % 60;
        TimerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        // Each call starts its own repeating Timer at one-second intervals of scaled time;
        // CancelInvoke("Timer") stops all of them together.
        InvokeRepeating("Timer", 0f, 1f);

        isActivated = true;//enables the level
    }

    public void Level_Passed()
    {
        Debug.Log("Level Passed called from Level.cs");
        isCompleted = true;
        // The unlock count is assigned, not incremented: passing the level with ID 3 stores 4.
        mDataManager.LevelsUnlocked = ID + 1;


        _audioSource.clip = _levelCompleteSound;
        _audioSource.Play();

        Debug.Log("TOTAL UNLOCKED LEVELS: " + mDataManager.LevelsUnlocked);
        GoogleAnalyticsV4.getInstance().LogScreen("Level passed");
    }

    public void Level_Failed()
    {
        isCompleted = false;
        // Failing clears the shared win counter kept on the _EventManager instance.
        _EventManager.Instance._winCounter = 0;

        // Falls back to an AudioSource on this GameObject when none was assigned in the Inspector.
        if (_audioSource == null)
        {
            Debug.Log("AudioSource is NULL " + transform.name);
            _audioSource = GetComponent<AudioSource>();
        }
        Debug.Log(_audioSource);
        Debug.Log(_audioSource.clip);
        _audioSource.clip = _levelFailedSound;
        _audioSource.loop = false;
        _audioSource.Play();
        GoogleAnalyticsV4.getInstance().LogScreen("Level Failed");
    }
    #region LEVEL TIMER
    /// <summary>
    /// Clears the same state as Level_Failed but plays no sound and logs nothing.
    /// </summary>
    public void TimeOut_Level_Failed()
    {
        isCompleted = false;
        _EventManager.Instance._winCounter = 0;

    }
    private void Timer()
    {
        // Trace from 00:01: the next tick shows 00:00. The tick after that sets minutes to -1 and
        // seconds to 59 and leaves the text alone. On the third tick this check fails and the
        // level fails.
        if (minutes >= 0 && seconds >= 0)
        {
            seconds--;
            if (seconds < 0)
            {
                minutes--;
                seconds = 59;
            }
            // Covers the final 29 seconds (00:29 down to 00:00): the text turns red, pulses and
            // ticks each second.
            if (minutes <= 0 && seconds < 30)
            {
                TimerText.color = Color.red;
                TimerText.transform.DOPunchScale(new Vector3(TimerText.transform.localScale.x + 0.02f,
                    TimerText.transform.localScale.y + 0.02f), 0.3f, 1, 0.2f);

                
                _audioSource.PlayOneShot(_clockTickSound);

            }
            // Skips the display on the tick that wraps minutes to -1, so "-1:59" is never shown.
            if (minutes >= 0)
                TimerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {

			Debug.Log("Level Failed");
            CancelInvoke("Timer");
            // Raising the event reaches Level_Failed through the subscription made in OnEnable.
            _EventManager.OnLevelFailed();
        }
    }
    #endregion

    /// <summary>
	///                     CONFIRM LEVEL HAS ENDeD
	/// </summary>
	public void Update_Level()
    {
        // Callers should invoke this after changing _objectivesAchieved; it passes the level only
        // when Check_Objectives reports every target met.
        objectivesAchieved = Check_Objectives();

        if (objectivesAchieved)
        {
            // The radio call needs at least five clips in Sfx_RadioCalls.
            mPlayerAudioSource.PlayOneShot(mSoundManager.Sfx_RadioCalls[4]);
            _EventManager.OnLevelPassed();
        }
    }

    bool Check_Objectives()
    {
        Debug.Log("Check_Objectives called");
        //if objectives are achieved
        if (_objectivesAchieved._antiAircraftsToDestroy >= _levelObjectiveToAchieve._antiAircraftsToDestroy &&
            _objectivesAchieved._helicoptersToDestroy >= _levelObjectiveToAchieve._helicoptersToDestroy &&
            _objectivesAchieved._jetsToDestroy >= _levelObjectiveToAchieve._jetsToDestroy &&
            _objectivesAchieved._shipsToDestroy >= _levelObjectiveToAchieve._shipsToDestroy &&
            _objectivesAchieved._tanksToDestroy >= _levelObjectiveToAchieve._tanksToDestroy)
        {
            return true;
        }
        else if (Update_Level_Enemies())
        {

            return false;
        }
        return false;
    }

    /// <summary>
    ///Method invoked on level2 to set  the next level enemies
    /// </summary>
    public bool Update_Level_Enemies()
    {
        Debug.Log("Update_Level_Enemies called");

        switch (_currentLevel)
        {
            // For Level_0 this returns true at once, without checking any tallies.
            case eLevelSelect.Level_0:
                return true;
            case eLevelSelect.Level_1:
                break;
            case eLevelSelect.Level_2:
                Debug.Log("Yes, this is level 2");
                // Every target except jets is met: the level's Fighter_Jet enemies are activated
                // so the remaining jet objective can be completed.
                if (_objectivesAchieved._antiAircraftsToDestroy >= _levelObjectiveToAchieve._antiAircraftsToDestroy && _objectivesAchieved._helicoptersToDestroy >= _levelObjectiveToAchieve._helicoptersToDestroy && _objectivesAchieved._jetsToDestroy < _levelObjectiveToAchieve._jetsToDestroy && _objectivesAchieved._shipsToDestroy >= _levelObjectiveToAchieve._shipsToDestroy &&  _objectivesAchieved._tanksToDestroy >= _levelObjectiveToAchieve._tanksToDestroy)
                {
                    Debug.Log("Enabling plane");
                    for (int i = 0; i < _levelObjectivesManager._enemies.Length; i++)
                    {
                        if(_levelObjectivesManager._enemies[i]._enemyType == eEnemyTypes.Fighter_Jet)
                            _levelObjectivesManager._enemies[i].gameObject.SetActive(true);
                    }
                    return false;
                }
                else
                {
                    // Relies on the comparison operator defined for LevelObjective.
                    if (_objectivesAchieved >= _levelObjectiveToAchieve)
                    {
                        return true;
                    }
                }

                break;
            case eLevelSelect.Level_3:
                break;
            case eLevelSelect.Level_4:
                break;
            case eLevelSelect.Level_5:
                break;
            case eLevelSelect.Level_6:
                break;
            case eLevelSelect.Level_7:
                break;
            case eLevelSelect.Level_8:
                break;
            case eLevelSelect.Level_9:
                break;
            case eLevelSelect.Level_10:
                break;
            default:
                break;
        }
        return false;
    }


    void Show_Objective_Panel(string objective)
    {
        Debug.Log("Showing objective panel from Level.cs");
        // Delegates to the UI controller's checkpoint panel, passing the objective text unchanged.
        mUIController.Show_Checkpoint_Panel(objective);
    }


    void ToggleTimer()
    {
    }
    #endregion


    /// <summary>
    /// Counterpart to the starting-cutscene branch of OnEnable: it hides the cutscene and enables
    /// the objectives and controller that were held back there.
    /// </summary>
    public void Start_Cutscene_Completed()
    {
        Debug.Log("Start Cutscene completed");
        _cutsceneManager.gameObject.SetActive(false);
        _levelObjectivesGameobject.gameObject.SetActive(true);
        mControllersManager.Activate_Controller(_ControllerForThisLevel);
    }
}

/*
So As you can see, a level object is comprised of a timer, objectivesManager, environment manager. A level is completed when the objective is achieved.*/
