/*
 * Runs the main menu scene. On start it sets the game state to MainMenu, shows the main panel,
 * hides level selection and the loading image, resets the time scale, and logs a screen view. The
 * play button swaps to the level selection panel with a sound and a menu ad. Escape slides an exit
 * panel in with DOTween, and the exit buttons either quit or slide it away. While enabled, the
 * menu listens for purchase and restore events, and a remove-ads purchase turns ads off and hides
 * the remove-ads button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    private _GameManager _gameManager;
    /// <summary>
    /// Same lazy scene lookup pattern as the other manager properties; the reference is cached
    /// after the first find.
    /// </summary>
    private _GameManager mGameManager {
        get {
            if (_gameManager.IsNull()) {
                _gameManager = FindObjectOfType<_GameManager>();
            }
            return _gameManager;
        }
    }

    private _SoundManager _soundManager;
    private _SoundManager mSoundManager {
        get {
            if (_soundManager.IsNull()) {
                _soundManager = FindObjectOfType<_SoundManager>();
            }
            return _soundManager;
        }
    }

    private _DataManager _dataManager;
    private _DataManager mDataManager {
        get {
            if(_dataManager.IsNull()) {
                _dataManager = FindObjectOfType<_DataManager>();
            }
            return _dataManager;
        }
    }

    public bool Debug_Mode;

    public Transform _sampleCanvasPosition;
    public Transform _sampleAwayPosition;
    public MainMenuViewPresenter _mainMenu_Panel;
    public LevelSelection_ViewPresenter _levelSelection_Panel;
    public GameObject Exit_Panel;
    public RawImage Loading_Image;

    // Use this for initialization
    void Start () {

        Debug.Log("MenuManager start");
        // Reading mSoundManager here triggers its scene lookup early and logs how many Other_Sfx
        // clips it holds.
        Debug.Log("other sounds: " + mSoundManager.Other_Sfx.Length);
        
        mGameManager.currentGameState = eGameState.MainMenu;

         _mainMenu_Panel.gameObject.SetActive(true);
         _levelSelection_Panel.gameObject.SetActive(false);
         Loading_Image.gameObject.SetActive(false);

        // Restores normal time flow in case time scale was left at another value when this scene
        // loaded.
        Time.timeScale = 1;

        GoogleAnalyticsV4.getInstance().LogScreen("Main Menu");
    }
    private void OnEnable() {
        // Restore results go to the same handler, so a restored remove-ads purchase disables ads
        // just like a new one.
        IAPPlugin.onPurchaseSuccessfullEvent += PurchaseSuccessfull;
        IAPPlugin.onRestorePurchasesEvent += PurchaseSuccessfull;
    }

    private void OnDisable() {
        // Unsubscribing here keeps the static IAP events from calling into a disabled or destroyed
        // menu.
        IAPPlugin.onPurchaseSuccessfullEvent -= PurchaseSuccessfull;
        IAPPlugin.onRestorePurchasesEvent -= PurchaseSuccessfull;
    }
    public void On_Play_Button_Pressed() {
        
        _AdsManager.show_Menu_Ads();
 
        _mainMenu_Panel.gameObject.SetActive(false);
        // Uses index 1 of menuSoundsList, so the list must hold at least two clips.
        mSoundManager._soundManager_Audio_source.clip = mSoundManager.menuSoundsList[1];
        mSoundManager._soundManager_Audio_source.Play();
        _levelSelection_Panel.gameObject.SetActive(true);
        mGameManager.currentGameState = eGameState.LevelSelection;
        
    }
	
	// Update is called once per frame
	void Update () {
	    
        // Unity reports the Android back button as Escape; the exit panel only slides in while the
        // main menu panel is active in the hierarchy.
        if(Input.GetKeyUp(KeyCode.Escape)) {

            if(_mainMenu_Panel.gameObject.activeInHierarchy) {
                _AdsManager.show_Menu_Ads();
                // Tweens the exit panel to the on-canvas anchor over 0.4 seconds.
                Exit_Panel.transform.DOMove(_sampleCanvasPosition.position, 0.4f);
            }

        }
	}

    public void Play_Button_Sound() {
        // Requires Other_Sfx to hold at least one clip.
        mSoundManager._soundManager_Audio_source.PlayOneShot(mSoundManager.Other_Sfx[0]);
    }
    public void Exit_Panel_Button_Pressed(bool quit) {
        
        // true quits the application, which has no effect in the editor; false slides the panel
        // back to the off-screen anchor.
        if (quit) {
            Application.Quit();
        }
        else
        {
            Exit_Panel.transform.DOMove(_sampleAwayPosition.position, 0.4f);
        }
    }

    public void More_Apps()
    {
        Application.OpenURL("market://search?q=pub:Sample+Games+Publisher");
    }

    /// <summary>
    /// category and amount are ignored. Only the remove-ads product id acts, and any other id just
    /// logs.
    /// </summary>
    private void PurchaseSuccessfull(string category, string id, float amount) {

        Debug.Log("Purchase Successfull called");
        if(id == "com.usaf.removeads") {
            // The setter persists the choice in PlayerPrefs, so the static gate blocks ads in
            // later sessions too.
            _AdsManager.mShowAds = false;
            MoPubAds.destroyBanner();
            _mainMenu_Panel._removeAds.gameObject.SetActive(false);
        }
    }

    public void Buy_Item() {
        Debug.Log("Buy Item Called");
        // Requests the same product id the handler checks; success arrives through the event
        // subscribed in OnEnable.
        IAPPlugin.BuyProduct("com.usaf.removeads");

    }
}
