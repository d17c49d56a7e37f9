/*
 * Tests drive the main menu through Game's text commands ("send", "key", "wait") and check panel
 * visibility, game state and printed log lines for analytics, ads, sound and scene loading. Each
 * test begins with Game.Start. Game.Run returns the text printed by its own commands, and
 * Game.Printed is read for output produced during startup.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Game.Find runs on every access, so each test sees the MenuManager of the game its own
    /// Game.Start created.
    /// </summary>
    static MenuManager Menu => Game.Find<MenuManager>();

    [Fact]
    public void The_menu_opens_with_its_panel_analytics_and_ads()
    {
        Game.Start();
        Assert.Equal(eGameState.MainMenu, Game.Find<_GameManager>().currentGameState);
        Assert.True(Menu._mainMenu_Panel.gameObject.activeSelf);
        Assert.False(Menu._levelSelection_Panel.gameObject.activeSelf);
        Assert.False(Menu.Loading_Image.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[analytics] Main Menu", Game.Printed);
        // The three ad lines must appear together, in this order, separated by single newlines.
        Assert.Contains("[ads] banner set up at TopLeft\n[ads] banner shown\n[ads] menu interstitial loaded", Game.Printed);
    }

    [Fact]
    public void Play_shows_the_level_selection()
    {
        Game.Start();
        var printed = Game.Run("send MenuManager On_Play_Button_Pressed");
        Assert.Contains("[ads] menu interstitial shown", printed);
        Assert.Contains("[sound] GameManager: level select", printed);
        Assert.True(Menu._levelSelection_Panel.gameObject.activeSelf);
        Assert.False(Menu._mainMenu_Panel.gameObject.activeSelf);
        Assert.Equal(eGameState.LevelSelection, Game.Find<_GameManager>().currentGameState);
    }

    [Fact]
    public void The_back_key_slides_the_exit_panel_in_and_away_and_quits()
    {
        Game.Start();
        var exit = Menu.Exit_Panel.transform;
        // The half-second wait gives the exit panel time to slide before its position is compared
        // with the canvas sample point.
        Assert.Contains("[ads] menu interstitial shown", Game.Run("key Escape", "wait 0.5"));
        Assert.Equal(Menu._sampleCanvasPosition.position, exit.position);
        Game.Run("send MenuManager Exit_Panel_Button_Pressed false", "wait 0.5");
        Assert.Equal(Menu._sampleAwayPosition.position, exit.position);
        // Execute is expected to return false here, and Engine.Quit must be set afterwards.
        Assert.False(Program.Execute("send MenuManager Exit_Panel_Button_Pressed true"));
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void The_back_key_does_nothing_in_the_level_selection()
    {
        Game.Start();
        Game.Run("send MenuManager On_Play_Button_Pressed");
        // No printed line may mention ExitPanel once the level selection is showing.
        Assert.DoesNotContain("ExitPanel", Game.Run("key Escape", "wait 0.5"));
    }

    [Fact]
    public void More_apps_opens_the_store_search()
    {
        Game.Start();
        Assert.Contains("[app] opens market://search?q=pub:Sample+Games+Publisher", Game.Run("send MenuManager More_Apps"));
    }

    [Fact]
    public void An_unlocked_level_loads_the_gameplay_with_that_level()
    {
        // The argument to Game.Start is the only setup difference from A_locked_level_is_refused,
        // where level 1 is turned down.
        Game.Start(2);
        var printed = Game.Run("send MenuManager On_Play_Button_Pressed", "send LevelSelection Level_Button_Pressed 1", "wait 0.1");
        Assert.Contains("[scene] LoadingImage shown", printed);
        Assert.Contains("[scene] Scene_Gameplay loaded", printed);
        Assert.Equal(1, Game.Find<_DataManager>().CurrentLevelNo);
        Assert.Equal("Level_1", Game.Find<LevelManager_ViewPresenter>()._active_Level.name);
    }

    [Fact]
    public void A_locked_level_is_refused()
    {
        Game.Start();
        var printed = Game.Run("send MenuManager On_Play_Button_Pressed", "send LevelSelection Level_Button_Pressed 1", "wait 0.1");
        Assert.Contains("Level 1 is locked", printed);
        // A refused level must print no scene-load line.
        Assert.DoesNotContain("loaded", printed);
        Assert.False(Menu.Loading_Image.gameObject.activeSelf);
    }
}
