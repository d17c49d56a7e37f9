/*
 * Checks how a level starts, runs and ends outside combat: the controller, environment and panels
 * a level sets up, the opening and closing cutscenes with their fades, the countdown, pause,
 * restart and next level, and the sliding panels. A panel counts as shown at _samplePanelPosition
 * and as away at _sampleAwayPosition. Freezing is read from Time.timeScale. Game.Play has already
 * run one second of the level when each test begins.
 */
using UnityEngine;
using Xunit;

public class GameplayTests
{
    static _UIController UI => Game.Find<_UIController>();
    static Level Active => Game.Find<LevelManager_ViewPresenter>()._active_Level;

    [Fact]
    public void A_level_without_cutscene_sets_controller_environment_countdown_and_objective_panel()
    {
        var printed = Game.Play(0);
        var controllers = Game.Find<ControllersManager>();
        Assert.True(controllers.mHelicopterController.gameObject.activeSelf);
        Assert.False(controllers.mAircraftController.gameObject.activeSelf);
        // Both minimap targets follow the helicopter model, because level 0 is flown with the
        // helicopter controller.
        Assert.Same(controllers.mHelicopterController._helicopterModel, controllers.minimaptarget.m_Target);
        Assert.Same(controllers.mHelicopterController._helicopterModel.transform, controllers.minicomtarget.Target);
        Assert.True(UI._heliFire_Panel.gameObject.activeSelf);
        Assert.False(UI._aircraft_Panel.gameObject.activeSelf);
        Assert.True(Active._env_Military.activeSelf && Active._env_Water.activeSelf && !Active._env_Port.activeSelf);
        Assert.Equal("Level_0", UI.mainUI_panel.LevelText.text);
        // The 2:30 countdown shows up as a printed TimerText change.
        Assert.Contains("[text] TimerText: 02:30", printed);
        Assert.Contains("[analytics] Level_0", printed);
        Assert.Equal("Destroy the tank at the base", UI.Objective_Panel.objective_text.text);
        Assert.Equal(UI._samplePanelPosition.position, UI.Objective_Panel.transform.position);
        // The objective panel keeps time frozen until OK; after OK the panel moves away and time
        // runs again.
        Assert.Equal(0f, Time.timeScale);
        Game.Run("send UIController OK_Objective_Panel", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(UI._sampleAwayPosition.position, UI.Objective_Panel.transform.position);
    }

    [Fact]
    public void A_starting_cutscene_types_the_objective_then_fades_into_the_level()
    {
        Game.Play(1);
        Assert.True(UI._cutscenePanel.gameObject.activeSelf);
        Assert.False(UI.mainUI_panel.gameObject.activeSelf);
        Assert.False(Active._levelObjectivesManager.gameObject.activeSelf);
        // One second in, the objective is still being typed; by three seconds it is complete and
        // the fade image is up.
        Assert.StartsWith("Sink the", UI._cutscenePanel._dialogText.text);
        Assert.NotEqual("Sink the ship", UI._cutscenePanel._dialogText.text);
        Assert.Contains("[sound] CutscenePanel: typing", Game.Printed);
        var fade = UI._faderManager._fadeImage.gameObject;
        Game.Run("wait 2");
        Assert.Equal("Sink the ship", UI._cutscenePanel._dialogText.text);
        Assert.True(fade.activeSelf);
        Assert.True(UI._cutscenePanel.gameObject.activeSelf);
        // At 6.6 seconds the fade and the cutscene are over, and level 1 is set up for the
        // aircraft in the port environment.
        Game.Run("wait 3.6");
        Assert.False(fade.activeSelf);
        Assert.False(UI._cutscenePanel.gameObject.activeSelf);
        Assert.True(UI.mainUI_panel.gameObject.activeSelf && UI._aircraft_Panel.gameObject.activeSelf);
        Assert.True(Active._levelObjectivesManager.gameObject.activeSelf);
        Assert.True(Game.Find<ControllersManager>().mAircraftController.gameObject.activeSelf);
        Assert.True(Active._env_Port.activeSelf && !Active._env_Military.activeSelf);
    }

    [Fact]
    public void An_ending_cutscene_ends_with_the_same_fades_after_ten_seconds()
    {
        Game.Play(3);
        Assert.True(UI._cutscenePanel.gameObject.activeSelf);
        Assert.True(Active._env_Water.activeSelf && !Active._env_Military.activeSelf && !Active._env_Port.activeSelf);
        // No fade starts in the first 9.5 seconds of level 3, and by 15.5 seconds the cutscene is
        // gone and the objectives are active.
        Assert.DoesNotContain("FadeImage shown", Game.Run("wait 8.5"));
        Game.Run("wait 6");
        Assert.False(UI._cutscenePanel.gameObject.activeSelf);
        Assert.True(Active._levelObjectivesManager.gameObject.activeSelf);
    }

    [Fact]
    public void The_countdown_warns_in_its_last_thirty_seconds_and_then_fails_the_level()
    {
        Game.Play(0);
        // Within 118 seconds after OK the clock reaches 00:31 without ticking; 3 more seconds
        // enter the last thirty, which turns the text red and starts the tick.
        var printed = Game.Run("send UIController OK_Objective_Panel", "wait 118");
        Assert.DoesNotContain("clock tick", printed);
        Assert.Contains("[text] TimerText: 00:31", printed);
        printed = Game.Run("wait 3");
        Assert.Equal(Color.red, UI.mainUI_panel.Timer_Text.color);
        Assert.Contains("[sound] Level_0: clock tick", printed);
        // A failure also resets the win counter to 0; the game-over panel comes in with time
        // frozen and no active AudioSource muted.
        _EventManager.Instance._winCounter = 2;
        printed = Game.Run("wait 31");
        Assert.Contains("[sound] GameManager: panel whoosh", printed);
        Assert.Contains("[sound] Level_0: level failed", printed);
        Assert.Contains("[analytics] Level Failed", printed);
        Assert.Contains("[ads] banner shown\n[ads] gameplay interstitial shown", printed);
        Assert.Equal(0, _EventManager.Instance._winCounter);
        Assert.Equal(UI._samplePanelPosition.position, UI.gameOver_panel.transform.position);
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.mute);
    }

    [Fact]
    public void Pause_freezes_and_mutes_and_resume_undoes_it()
    {
        Game.Play(0);
        // A pause undone within 0.1 seconds still leaves time running.
        Game.Run("send UIController OK_Objective_Panel", "send UIController Toggle_Pause true", "wait 0.1", "send UIController Toggle_Pause false", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        // Pausing sets GamePause, brings in the pause panel, freezes time and mutes every active
        // AudioSource; resuming undoes each of these.
        Game.Run("send UIController Toggle_Pause true", "wait 0.5");
        Assert.Equal(eGameState.GamePause, Game.Find<_GameManager>().currentGameState);
        Assert.Equal(UI._samplePanelPosition.position, UI.pause_panel.transform.position);
        Assert.Equal(0f, Time.timeScale);
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
        Game.Run("send UIController Toggle_Pause false", "wait 0.5");
        Assert.Equal(eGameState.Gameplay, Game.Find<_GameManager>().currentGameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.False(s.mute));
        Assert.Equal(UI._sampleAwayPosition.position, UI.pause_panel.transform.position);
    }

    [Fact]
    public void Next_level_wraps_after_the_tenth_restart_reloads_and_main_menu_leaves()
    {
        Game.Play(9);
        // Next_Level from the tenth level, Level_9, wraps to Level_0 and restores time;
        // Restart_Game then reloads that same level.
        Game.Run("send UIController Next_Level", "wait 0.1");
        Assert.Equal("Level_0", Active.name);
        Assert.Equal(1f, Time.timeScale);
        Game.Run("send UIController Restart_Game", "wait 0.1");
        Assert.Equal("Level_0", Active.name);
        Assert.Contains("[scene] Scene_MainMenu loaded", Game.Run("send UIController Main_Menu"));
    }

    [Fact]
    public void Move_away_panels_moves_only_the_named_panel()
    {
        Game.Play(0);
        // The three panels are first placed at Vector3.up, so that a move away can be seen.
        UI.levelPassed_panel.transform.position = UI.gameOver_panel.transform.position = UI.pause_panel.transform.position = Vector3.up;
        // A name the method does not know moves no panel, while level_passed, level_failed and
        // pause_panel each move their own panel away.
        Game.Run("send UIController OK_Objective_Panel", "send UIController Move_Away_Panels other", "wait 1");
        Assert.Equal(Vector3.up, UI.levelPassed_panel.transform.position);
        Game.Run("send UIController Move_Away_Panels level_passed", "send UIController Move_Away_Panels level_failed", "send UIController Move_Away_Panels pause_panel", "wait 1");
        Assert.Equal(UI._sampleAwayPosition.position, UI.levelPassed_panel.transform.position);
        Assert.Equal(UI._sampleAwayPosition.position, UI.gameOver_panel.transform.position);
        Assert.Equal(UI._sampleAwayPosition.position, UI.pause_panel.transform.position);
    }

    [Fact]
    public void The_checkpoint_panel_shows_its_text_and_freezes_until_ok()
    {
        Game.Play(0);
        // The words after the method name arrive as the panel text, and the panel keeps time
        // frozen until OK.
        Game.Run("send UIController OK_Objective_Panel", "send UIController Show_Checkpoint_Panel Reach the bridge", "wait 1");
        Assert.Equal("Reach the bridge", UI.Objective_Panel.objective_text.text);
        Assert.Equal(0f, Time.timeScale);
        Game.Run("send UIController OK_Objective_Panel", "send UIController Show_Checkpoint_Panel Land", "wait 0.1", "send UIController OK_Objective_Panel", "wait 1");
        // After a second checkpoint panel is confirmed, Shift_Controller and the fire button leave
        // time running and show the weapon canvas.
        Game.Run("send UIController Shift_Controller", "send UIController OnHelicopterFirePressed");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UI._heliFire_Panel.Weapon_canvas.activeSelf);
    }
}
