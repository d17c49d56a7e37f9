/*
 * Checks the ad flow by driving the game with Game.Play and Game.Run and reading the [ads] and
 * [billing] lines it prints. It also checks the static _AdsManager.mShowAds flag and the
 * remove-ads buttons on the menu and result panels. IAPPlugin.Paid decides whether a purchase goes
 * through, and Game.Start clears it along with the saved settings, so each test begins as a first
 * run with nothing paid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
    static _UIController UI => Game.Find<_UIController>();

    [Fact]
    public void Gameplay_hides_the_banner_and_results_and_their_buttons_show_the_gameplay_ads()
    {
        var printed = Game.Play(0);
        // The banner is hidden once before the level starts and again once Level_0 is shown.
        Assert.Contains("[ads] banner hidden\nStarting Level_0\n[scene] Level_0 shown\n[ads] banner hidden", printed);
        printed = Game.Run("send UIController OK_Objective_Panel", "send L0_Tank1 Damage 100");
        Assert.Contains("[ads] banner shown\n[ads] gameplay interstitial shown", printed);
        printed = Game.Run("send UIController Restart_Game_Ads");
        Assert.Contains("[ads] gameplay interstitial shown\n[scene] Scene_Gameplay loaded", printed);
        printed = Game.Run("send UIController Main_Menu_Ads");
        Assert.Contains("[ads] gameplay interstitial shown\n[scene] Scene_MainMenu loaded", printed);
    }

    [Fact]
    public void An_unpaid_purchase_changes_nothing()
    {
        Game.Start();
        Assert.Contains("[billing] com.usaf.removeads: not paid", Game.Run("send MenuManager Buy_Item"));
        Assert.True(_AdsManager.mShowAds);
        Assert.True(Game.Find<MenuManager>()._mainMenu_Panel._removeAds.gameObject.activeSelf);
        Assert.Contains("[ads] menu interstitial shown", Game.Run("send MenuManager On_Play_Button_Pressed"));
    }

    [Fact]
    public void A_paid_purchase_in_the_menu_turns_ads_off_for_good()
    {
        Game.Start();
        IAPPlugin.Paid = true;
        // A paid purchase of another product id leaves ads on, while the Buy_Item purchase below
        // turns them off.
        IAPPlugin.BuyProduct("com.usaf.other");
        Assert.True(_AdsManager.mShowAds);
        var printed = Game.Run("send MenuManager Buy_Item");
        Assert.Contains("[ads] banner destroyed", printed);
        Assert.False(_AdsManager.mShowAds);
        Assert.False(Game.Find<MenuManager>()._mainMenu_Panel._removeAds.gameObject.activeSelf);
        printed = Game.Run("send MenuManager On_Play_Button_Pressed", "key Escape", "send LevelSelection Level_Button_Pressed 0", "wait 1");
        Assert.False(UI.levelPassed_panel._removeAds.gameObject.activeSelf);
        Assert.False(UI.gameOver_panel._removeAds.gameObject.activeSelf);
        printed += Game.Run("send UIController OK_Objective_Panel", "send L0_Tank1 Damage 100", "send UIController Main_Menu_Ads", "wait 1");
        // Only lines starting with [ads] are checked, across the level, its result and the way
        // back to the menu, so none of them may report an ad shown.
        Assert.DoesNotContain("shown", string.Join("\n", printed.Split('\n').Where(l => l.StartsWith("[ads]"))));
    }

    [Fact]
    public void A_paid_purchase_in_gameplay_hides_the_result_panels_buttons()
    {
        Game.Play(0);
        IAPPlugin.Paid = true;
        // Buying from the gameplay UI has the same effect as the menu purchase, and it also hides
        // both result panels' buttons.
        Assert.Contains("[ads] banner destroyed", Game.Run("send UIController Buy_Item"));
        Assert.False(_AdsManager.mShowAds);
        Assert.False(UI.levelPassed_panel._removeAds.gameObject.activeSelf);
        Assert.False(UI.gameOver_panel._removeAds.gameObject.activeSelf);
    }
}
