// The example's two scenes, built in code as Unity's scene files would set them up: the objects,
// their components and fields, and no art. Scene_MainMenu is build index 0, Scene_Gameplay 1.
using System.Linq;
using HWRWeaponSystem;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using static eControllerType;
using static eEnvironments;

public static class Scenes
{
    /// <summary>
    /// Off-screen parking spot. Tests count a panel as shown when it sits at the sample panel
    /// position, and as hidden when it sits here.
    /// </summary>
    static readonly Vector3 Away = new Vector3(0, -1000);

    /// <summary>
    /// The ten levels: controller, environment, starting and ending cutscene, seconds, objective
    /// and enemies (Gun, Jet, Helicopter, Ship, Tank). Level_2's jet waits inactive.
    /// </summary>
    static readonly (eControllerType controller, eEnvironments environment, bool starting, bool ending, int seconds, string objective, string enemies)[] Levels =
    {
        (Helicopter, Military_Base, false, false, 150, "Destroy the tank at the base", "Tank"),
        (Aircraft, Sea_Port, true, false, 180, "Sink the ship", "Ship"),
        (Helicopter, Military_Base, false, false, 150, "Destroy the gun, then the jet", "Gun Jet"),
        (Aircraft, Water_Only, false, true, 120, "Shoot down the helicopter", "Helicopter"),
        (Helicopter, Sea_Port, false, false, 150, "Destroy both tanks", "Tank Tank"),
        (Aircraft, Military_Base, false, false, 150, "Destroy both guns", "Gun Gun"),
        (Helicopter, Water_Only, false, false, 120, "Sink the ship and down the helicopter", "Ship Helicopter"),
        (Aircraft, Sea_Port, false, false, 150, "Shoot down the jet", "Jet"),
        (Helicopter, Military_Base, false, false, 180, "Destroy the tank and the gun", "Tank Gun"),
        (Aircraft, Water_Only, false, false, 180, "Shoot down both helicopters", "Helicopter Helicopter"),
    };

    /// <summary>
    /// These are the enemy names used in Levels, in eEnemyTypes order, so Array.IndexOf gives the
    /// enum value (Tank is 4). A name not listed gives -1, which is no defined type.
    /// </summary>
    static readonly string[] Short = { "Gun", "Jet", "Helicopter", "Ship", "Tank" };

    public static void Register()
    {
        // A second call adds nothing. The add order sets the build indices: Scene_MainMenu is 0
        // and Scene_Gameplay is 1.
        if (Engine.Scenes.Count > 0) return;
        Engine.Scenes.Add(("Scene_MainMenu", MainMenu));
        Engine.Scenes.Add(("Scene_Gameplay", Gameplay));
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the scene root.
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    static T Panel<T>(string name, GameObject parent) where T : Component, new()
    {
        // The panel stays active and is only moved away, so it is out of view but still found by
        // the searches that see active objects only.
        var panel = Add<T>(name, parent);
        panel.transform.position = Away;
        return panel;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Managers(eGameState state)
    {
        var managers = Make("GameManager");
        // Each scene builds its own manager object, and the state records which scene built it.
        managers.AddComponent<_GameManager>().currentGameState = state;
        managers.AddComponent<_GameplayManager>();
        managers.AddComponent<_DataManager>();
        managers.AddComponent<_AdsManager>();
        var sound = managers.AddComponent<_SoundManager>();
        sound._soundManager_Audio_source = managers.AddComponent<AudioSource>();
        sound.Other_Sfx = new[] { Clip("button click"), Clip("panel whoosh") };
        sound.Sfx_RadioCalls = new[] { "contact", "target down", "taking fire", "checkpoint", "mission accomplished" }.Select(c => Clip("radio " + c)).ToArray();
        sound.menuSoundsList = new[] { Clip("menu music"), Clip("level select") };
        return managers;
    }

    static void MainMenu()
    {
        Managers(eGameState.MainMenu);
        var canvas = Make("Canvas");
        var menu = Add<MenuManager>("MenuManager");
        menu._sampleCanvasPosition = Make("CanvasPosition", canvas).transform;
        menu._sampleAwayPosition = Make("AwayPosition", canvas).transform;
        menu._sampleAwayPosition.position = Away;
        menu._mainMenu_Panel = Add<MainMenuViewPresenter>("MainMenu", canvas);
        menu._mainMenu_Panel._removeAds = Add<Button>("RemoveAds", menu._mainMenu_Panel.gameObject);
        menu._levelSelection_Panel = Add<LevelSelection_ViewPresenter>("LevelSelection", canvas);
        menu.Exit_Panel = Make("ExitPanel", canvas);
        menu.Exit_Panel.transform.position = Away;
        menu.Loading_Image = Add<RawImage>("LoadingImage", canvas);
    }

    static void Gameplay()
    {
        Managers(eGameState.Gameplay);
        var player = Add<CollisionEx>("Player").gameObject;
        player.AddComponent<AudioSource>();

        var ui = Add<_UIController>("UIController");
        var canvas = ui.gameObject;
        ui._samplePanelPosition = Make("PanelPosition", canvas).transform;
        ui._sampleAwayPosition = Make("AwayPosition", canvas).transform;
        ui._sampleAwayPosition.position = Away;
        ui.mainUI_panel = Add<MainUI_ViewPresenter>("MainUI", canvas);
        ui.mainUI_panel.Timer_Text = Add<Text>("TimerText", ui.mainUI_panel.gameObject);
        ui.mainUI_panel.LevelText = Add<Text>("LevelText", ui.mainUI_panel.gameObject);
        ui.levelPassed_panel = Panel<LevelComplete_ViewPresenter>("LevelComplete", canvas);
        ui.levelPassed_panel._removeAds = Add<Button>("LevelCompleteRemoveAds", ui.levelPassed_panel.gameObject);
        ui.gameOver_panel = Panel<Gameover_ViewPresenter>("GameOver", canvas);
        ui.gameOver_panel._removeAds = Add<Button>("GameOverRemoveAds", ui.gameOver_panel.gameObject);
        ui.pause_panel = Panel<PausePanel_ViewPresenter>("PausePanel", canvas);
        ui.Objective_Panel = Panel<ObjectivePanel_ViewPresenter>("ObjectivePanel", canvas);
        ui.Objective_Panel.objective_text = Add<Text>("ObjectiveText", ui.Objective_Panel.gameObject);
        ui.Rate_US_Panel = Panel<RateUsPanel_ViewPresenter>("RateUsPanel", canvas);
        ui._heliFire_Panel = Add<Heli_Panel_ViewPresenter>("HeliPanel", canvas);
        // Starts inactive while its parent panel stays active.
        ui._heliFire_Panel.Weapon_canvas = Make("WeaponCanvas", ui._heliFire_Panel.gameObject, false);
        ui._aircraft_Panel = Add<AircraftPanel_ViewPresenter>("AircraftPanel", canvas);
        ui._cutscenePanel = Add<CutscenePanel_ViewPresenter>("CutscenePanel", canvas, false);
        ui._cutscenePanel.audio = ui._cutscenePanel.gameObject.AddComponent<AudioSource>();
        ui._cutscenePanel._typingSfx = Clip("typing");
        ui._cutscenePanel._dialogText = Add<Text>("DialogText", ui._cutscenePanel.gameObject);
        ui._faderManager = Add<Fading>("Fader", canvas);
        ui._faderManager._fadeImage = Add<RawImage>("FadeImage", ui._faderManager.gameObject, false);

        var controllers = Add<ControllersManager>("ControllersManager");
        var helicopter = Add<HelicopterControllerManager_ViewPresenter>("HelicopterController", controllers.gameObject);
        helicopter._helicopterModel = Make("HelicopterModel", helicopter.gameObject);
        var jet = Add<AircraftControllerManager_ViewPresenter>("AircraftController", controllers.gameObject);
        jet._jetModel = Make("JetModel", jet.gameObject);
        controllers.minimaptarget = Add<bl_MiniMap>("MiniMap");
        controllers.minicomtarget = Add<bl_MMCompass>("Compass");

        var truck = Add<CollisionDetectionManager>("Truck");
        truck.tag = "Truck";
        truck._audioSource = truck.gameObject.AddComponent<AudioSource>();
        truck._collisionSound = Clip("crash");
        var checkpoint = Add<Checkpoint>("Checkpoint");
        checkpoint.waypoint_position = Make("Waypoint", checkpoint.gameObject).transform;
        checkpoint.Checkpoint_Objectives_GO = Make("CheckpointObjectives", checkpoint.gameObject);

        // One set of environment objects is shared by every level.
        var military = Make("Env_Military");
        var port = Make("Env_Port");
        var water = Make("Env_Water");
        var explosion = Add<ParticleSystem>("Explosion");
        var manager = Add<LevelManager_ViewPresenter>("LevelManager");
        manager._levels = new Level[Levels.Length];
        for (int i = 0; i < Levels.Length; i++)
        {
            var data = Levels[i];
            // Levels start inactive. ID counts from 1, while the name and _currentLevel count from
            // 0: index 3 gives Level_3, ID 4 and eLevelSelect.Level_3.
            var level = manager._levels[i] = Add<Level>("Level_" + i, manager.gameObject, false);
            level.ID = i + 1;
            level._currentLevel = (eLevelSelect)i;
            level._ControllerForThisLevel = data.controller;
            level._environmentType = data.environment;
            level._env_Military = military;
            level._env_Port = port;
            level._env_Water = water;
            level.levelTimer = data.seconds;
            level._hasStartingCutscene = data.starting;
            level._hasEndingCutscene = data.ending;
            level._clockTickSound = Clip("clock tick");
            level._levelFailedSound = Clip("level failed");
            level._levelCompleteSound = Clip("level complete");
            level._audioSource = level.gameObject.AddComponent<AudioSource>();
            level._objectivesAchieved = new LevelObjective();
            var goal = level._levelObjectiveToAchieve = new LevelObjective { _objective = data.objective };
            var objectives = level._levelObjectivesManager = Add<LevelObjectivesManager_ViewPresenter>("Objectives", level.gameObject);
            var enemies = data.enemies.Split(' ');
            // Names number the repeats of a type within a level: "Tank Tank" at index 4 gives
            // L4_Tank1 and L4_Tank2. Tests send messages by these names.
            objectives._enemies = enemies.Select((e, j) => Enemy("L" + i + "_" + e + (enemies.Take(j).Count(o => o == e) + 1),
                (eEnemyTypes)System.Array.IndexOf(Short, e), objectives.gameObject, i != 2 || e != "Jet", explosion, player)).ToArray();
            // Goal counts come from the enemy list, so the list is the only place to change a
            // level's targets.
            goal._antiAircraftsToDestroy = enemies.Count(e => e == "Gun");
            goal._jetsToDestroy = enemies.Count(e => e == "Jet");
            goal._helicoptersToDestroy = enemies.Count(e => e == "Helicopter");
            goal._shipsToDestroy = enemies.Count(e => e == "Ship");
            goal._tanksToDestroy = enemies.Count(e => e == "Tank");
            // A level with either cutscene gets one cutscene manager. Other levels get none.
            if (data.starting || data.ending) Add<CutSceneManager_ViewPresenter>("Cutscene", level.gameObject);
        }
    }

    /// <summary>An enemy with its gun, weapon, minimap marker and a solid and a trigger collider.</summary>
    static EnemyDamageManager Enemy(string name, eEnemyTypes type, GameObject parent, bool active, ParticleSystem explosion, GameObject player)
    {
        var enemy = Add<EnemyDamageManager>(name, parent, active);
        var g = enemy.gameObject;
        g.tag = "Enemy";
        enemy._enemyType = type;
        // A ship gets its own inactive explosion. Other enemies share the scene's Explosion
        // object, which the tests see cloned on death.
        enemy._explosionParticleSystem = type == eEnemyTypes.Ship ? Add<ParticleSystem>("ShipExplosion", g, false) : explosion;
        var gun = g.AddComponent<StaticEnemyFiringManager>();
        gun._enemyType = type;
        gun._target = player;
        // The enemy object itself is the cannon pivot, and the player is every gun's target.
        gun._canonPivot = g.transform;
        gun._weaponController = g.AddComponent<WeaponController>();
        g.AddComponent<bl_MiniMapItem>();
        g.AddComponent<Collider>();
        // The solid collider comes first and the trigger second, and GetComponents returns them in
        // this order.
        g.AddComponent<Collider>().isTrigger = true;
        // Only helicopters get smoke and blast effects, both inactive, plus a spline mover.
        if (type == eEnemyTypes.helicopter)
        {
            var particles = g.AddComponent<HelicopterParticlesManager>();
            particles._smoke = Add<ParticleSystem>("Smoke", g, false);
            particles._blastExplosion = Add<ParticleSystem>("Blast", g, false);
            g.AddComponent<splineMove>();
        }
        return enemy;
    }
}
