/*
 * Gates MoPub banner and interstitial ads behind a remove-ads flag kept in PlayerPrefs. Any stored
 * value other than 1, including a missing key, means ads are shown. Start sets up and shows the
 * banner and preloads the selection interstitial. Level pass and fail events, subscribed while
 * enabled, trigger the gameplay ads.
 */
using UnityEngine;

public class _AdsManager : MonoBehaviour
{
    private bool _showAds;

    /// <summary>
    /// Reads the flag on every access, so a purchase made mid-session takes effect at once.
    /// Example: a missing key defaults to 0, and 0 ≠ 1 gives true.
    /// </summary>
    public static bool mShowAds {
        get {
           
            if (PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs, 0) != 1)
                return true;
            else
                return false;
        }

        // Assigning false writes 1 (ads removed); assigning true writes 0.
        set {
            if(value == false) {
                PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
            }
            else {
                PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 0);
            }
        }
    }
    
    private void OnEnable() {
        _EventManager.OnLevelFailed += Show_Gameplay_Ads;
        _EventManager.OnLevelPassed += Show_Gameplay_Ads;
    }

    private void OnDisable() {
        _EventManager.OnLevelFailed -= Show_Gameplay_Ads;
        _EventManager.OnLevelPassed -= Show_Gameplay_Ads;
    }

    void Start () {
        if (mShowAds)
        {
            MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
            MoPubAds.showBanner();
            // Preloads the interstitial that show_Menu_Ads later displays.
            MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        }
    }

    /// <summary>
    /// Static, so the menu and the event system can call it without an instance; it does nothing
    /// once ads are removed.
    /// </summary>
    public static void Show_Gameplay_Ads() {
        if (mShowAds) {
            
            Debug.Log("*** GAMEPLAY AD SHOWN ***");

            MoPubAds.showBanner();
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
    }

    public static void show_Menu_Ads() {
        if (mShowAds) {
            Debug.Log("*** MENU ADS SHOWN ***");
            MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        }
    }
  
}
