/*
 * Checks what damage and hits lead to: kill effects and objective counts, level pass and fail,
 * unlocking, the rating prompt, how each enemy type dies and is removed, enemy fire, and the
 * truck's crashes and checkpoint. Each test enters a level with Game.Play, which has already run
 * one second of it. Deadlines are bracketed with two waits, such as 1.9 then 0.2 around two
 * seconds.
 */
using System.Linq;
using System.Text.RegularExpressions;
using HWRWeaponSystem;
using SWS;
using UnityEngine;
using Xunit;

public class CombatTests
{
    static _UIController UI => Game.Find<_UIController>();
    static Level Active => Game.Find<LevelManager_ViewPresenter>()._active_Level;
    static EnemyDamageManager Enemy(string name) => GameObject.Find(name).GetComponent<EnemyDamageManager>();

    [Fact]
    public void Killing_the_last_enemy_counts_it_passes_the_level_and_unlocks_the_next()
    {
        Game.Play(0);
        var tank = Enemy("L0_Tank1");
        Game.Run("send UIController OK_Objective_Panel", "send L0_Tank1 Damage 40");
        // Damage subtracts from mHealth, so 100 - 40 = 60, and a living tank does not count toward
        // the objective.
        Assert.Equal(60f, tank.mHealth);
        Assert.Equal(0, Active._objectivesAchieved._tanksToDestroy);
        // The remaining 60 brings health to 0, which runs the kill: radio sound, weapon off,
        // minimap item removed, tag cleared, and level 0 complete.
        var printed = Game.Run("send L0_Tank1 Damage 60");
        Assert.Contains("[sound] Player: radio target down", printed);
        Assert.False(tank.GetComponent<WeaponController>().enabled);
        Assert.Null(tank.GetComponent<bl_MiniMapItem>());
        Assert.Equal("Untagged", tank.tag);
        Assert.Equal(1, Active._objectivesAchieved._tanksToDestroy);
        Assert.Contains("[sound] Player: radio mission accomplished", printed);
        Assert.Contains("[sound] Level_0: level complete", printed);
        Assert.Contains("[analytics] Level passed", printed);
        // Game.Play(0) starts with one level unlocked, so passing level 0 raises the count to 2.
        Assert.Equal(2, Game.Find<_DataManager>().LevelsUnlocked);
        Game.Run("send L0_Tank1 Damage 60");
        Assert.Equal(1, Active._objectivesAchieved._tanksToDestroy);
        // The level-passed panel freezes time between 0.6 and 0.8 seconds after the kill.
        Game.Run("wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        Game.Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(UI._samplePanelPosition.position, UI.levelPassed_panel.transform.position);
        Game.Run("send UIController Main_Menu", "send MenuManager On_Play_Button_Pressed", "send LevelSelection Level_Button_Pressed 1", "wait 0.1");
        Assert.Equal("Level_1", Active.name);
    }

    [Fact]
    public void Every_third_win_asks_for_a_rating_until_one_is_given()
    {
        Game.Play(0);
        // With two wins counted, this win is the third, so the rating panel comes instead of the
        // level-passed panel and the counter goes back to 0.
        _EventManager.Instance._winCounter = 2;
        Game.Run("send UIController OK_Objective_Panel", "send L0_Tank1 Damage 100", "wait 1");
        Assert.Equal(UI._samplePanelPosition.position, UI.Rate_US_Panel.transform.position);
        Assert.NotEqual(UI._samplePanelPosition.position, UI.levelPassed_panel.transform.position);
        Assert.Equal(0, _EventManager.Instance._winCounter);
        // Rating stores RateUs = 1 and opens the store page for Application.identifier, then
        // brings the level-passed panel.
        var printed = Game.Run("send UIController RateUs", "wait 1");
        Assert.Equal(1, Game.Find<_DataManager>().RateUs);
        Assert.Contains("[app] opens market://details?id=" + Application.identifier, printed);
        Assert.Equal(UI._sampleAwayPosition.position, UI.Rate_US_Panel.transform.position);
        Assert.Equal(UI._samplePanelPosition.position, UI.levelPassed_panel.transform.position);

        // Once a rating is stored, a third win shows the level-passed panel and leaves the rating
        // panel away.
        _EventManager.Instance._winCounter = 2;
        Game.Run("send UIController Restart_Game", "wait 1", "send UIController OK_Objective_Panel", "send L0_Tank1 Damage 100", "wait 1");
        Assert.Equal(UI._samplePanelPosition.position, UI.levelPassed_panel.transform.position);
        Assert.Equal(UI._sampleAwayPosition.position, UI.Rate_US_Panel.transform.position);
    }

    [Fact]
    public void Closing_the_rating_panel_brings_the_result_without_storing()
    {
        Game.Play(0);
        _EventManager.Instance._winCounter = 2;
        Game.Run("send UIController OK_Objective_Panel", "send L0_Tank1 Damage 100", "wait 1", "send UIController Rateus_Panel_Away", "wait 1");
        Assert.Equal(0, Game.Find<_DataManager>().RateUs);
        Assert.Equal(UI._samplePanelPosition.position, UI.levelPassed_panel.transform.position);
    }

    [Fact]
    public void A_helicopter_smokes_below_half_falls_and_blows_up_on_the_ground()
    {
        Game.Play(6);
        var helicopter = Enemy("L6_Helicopter1");
        var particles = helicopter.GetComponent<HelicopterParticlesManager>();
        // From 100 health, 50 damage leaves half and no smoke. The next 10 leaves 40, which is
        // below half, so the smoke turns on while the helicopter stays tagged Enemy.
        Game.Run("send UIController OK_Objective_Panel", "send L6_Helicopter1 Damage 50");
        Assert.False(particles._smoke.gameObject.activeSelf);
        Game.Run("send L6_Helicopter1 Damage 10");
        Assert.True(particles._smoke.gameObject.activeSelf);
        Assert.Equal("Enemy", helicopter.tag);
        // The last 40 brings it to 0: it leaves its path, its second collider is turned off and a
        // Rigidbody is added.
        Assert.Contains("[mover] L6_Helicopter1 stops", Game.Run("send L6_Helicopter1 Damage 40"));
        Assert.False(helicopter.GetComponent<splineMove>().enabled);
        Assert.Equal(new[] { true, false }, helicopter.GetComponents<Collider>().Select(c => c.enabled));
        Assert.NotNull(helicopter.GetComponent<Rigidbody>());
        // After the Ground hit, the blast is on by 1.9 seconds and the helicopter is destroyed
        // before 2.1.
        Game.Run("hit L6_Helicopter1 Ground", "wait 1.9");
        Assert.True(particles._blastExplosion.gameObject.activeSelf);
        Assert.True(helicopter);
        Game.Run("wait 0.2");
        Assert.False(helicopter);
    }

    [Fact]
    public void A_ship_rolls_over_and_is_gone_after_twelve_seconds()
    {
        Game.Play(6);
        var ship = Enemy("L6_Ship1");
        // The ship shows its explosion and gets a drag of 0.5, then is destroyed between 11.9 and
        // 12.1 seconds after the kill.
        Game.Run("send UIController OK_Objective_Panel", "send L6_Ship1 Damage 100", "wait 11.9");
        Assert.True(ship._explosionParticleSystem.gameObject.activeSelf);
        Assert.Equal(0.5f, ship.GetComponent<Rigidbody>().drag);
        Assert.True(ship);
        Game.Run("wait 0.2");
        Assert.False(ship);
    }

    [Fact]
    public void Other_enemies_break_into_physics_pieces_and_are_gone_after_a_second_and_a_half()
    {
        Game.Play(4);
        var tank = Enemy("L4_Tank1");
        var printed = Game.Run("send UIController OK_Objective_Panel", "send L4_Tank1 Damage 100", "wait 1.4");
        // Two Explosion clones are spawned and the tank gains a Rigidbody, then it is destroyed
        // between 1.4 and 1.6 seconds.
        Assert.Equal(2, Regex.Matches(printed, @"Explosion\(Clone\) appears").Count);
        Assert.NotNull(tank.GetComponent<Rigidbody>());
        Assert.True(tank);
        Game.Run("wait 0.2");
        Assert.False(tank);
    }

    [Fact]
    public void Level_2_brings_on_its_jet_once_the_rest_is_done()
    {
        Game.Play(2);
        // The jet starts inactive and is turned on once L2_Gun1 is dead; killing the jet then
        // completes level 2.
        var jet = Active._levelObjectivesManager._enemies.Single(e => e._enemyType == eEnemyTypes.Fighter_Jet);
        Assert.False(jet.gameObject.activeSelf);
        Game.Run("send UIController OK_Objective_Panel", "send L2_Gun1 Damage 100");
        Assert.True(jet.gameObject.activeSelf);
        Assert.Contains("[sound] Level_2: level complete", Game.Run("send L2_Jet1 Damage 100"));
    }

    [Fact]
    public void Guns_fire_while_a_target_is_located_and_stop_when_it_is_lost_or_they_are_killed()
    {
        Game.Play(6);
        var gun = Enemy("L6_Helicopter1").GetComponent<StaticEnemyFiringManager>();
        // Once a target is located, the guns first launch between 1.9 and 2.1 seconds later, on
        // the helicopter and the ship alike.
        var printed = Game.Run("send UIController OK_Objective_Panel", "send _EventManager OnEnemyTargetLocated true", "wait 1.9");
        Assert.DoesNotContain("launches", printed);
        printed = Game.Run("wait 0.2");
        Assert.Contains("[weapon] L6_Helicopter1 launches", printed);
        Assert.Contains("[weapon] L6_Ship1 launches", printed);
        // A dead ship stops launching while the helicopter goes on; losing the target stops every
        // launch and clears _target.
        printed = Game.Run("send L6_Ship1 Damage 100", "wait 4");
        Assert.Contains("[weapon] L6_Helicopter1 launches", printed);
        Assert.DoesNotContain("L6_Ship1 launches", printed);
        printed = Game.Run("send _EventManager OnEnemyTargetLocated false", "wait 5");
        Assert.DoesNotContain("launches", printed);
        Assert.Null(gun._target);
    }

    [Fact]
    public void The_truck_fails_the_level_on_its_seventh_counted_hit()
    {
        Game.Play(0);
        Game.Run("send UIController OK_Objective_Panel");
        var printed = "";
        // Each round is a Street hit and two Wall hits, then a 4-second wait. Six rounds print six
        // crash sounds, one per round, and none of them fails the level.
        for (int i = 0; i < 6; i++) printed += Game.Run("hit Truck Street", "hit Truck Wall", "hit Truck Wall", "wait 4");
        Assert.Equal(6, Regex.Matches(printed, @"\[sound\] Truck: crash").Count);
        Assert.DoesNotContain("level failed", printed);
        // The next Wall hit, the seventh counted, fails the level.
        Assert.Contains("[sound] Level_0: level failed", Game.Run("hit Truck Wall"));
    }

    [Fact]
    public void The_truck_finds_the_checkpoint_which_is_reached()
    {
        Game.Play(0);
        var checkpoint = Game.Find<Checkpoint>();
        // Entering the checkpoint trigger logs the object and its tag, and stores the Checkpoint
        // in CollisionDetectionManager._checkpoint.
        Assert.Contains("Gameobject: Checkpoint | Tag: Checkpoint", Game.Run("enter Truck Checkpoint"));
        Assert.Same(checkpoint, Game.Find<CollisionDetectionManager>()._checkpoint);
        // The stub's SendMessage turns the text Checkpoint into the component held by the active
        // object named Checkpoint, and that object is then hidden.
        Game.Run("send Truck Checkpoint_Achieved Checkpoint");
        Assert.False(checkpoint.gameObject.activeSelf);
    }
}
