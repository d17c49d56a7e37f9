using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's game afresh, as a first run, and types its commands, keeping what they
/// print. Every command must run without a script error.
/// </summary>
static class Game
{
    static StringWriter output;

    public static void Start(int levelsUnlocked = 1)
    {
        PlayerPrefs.DeleteAll();
        if (levelsUnlocked > 1) PlayerPrefs.SetInt("LevelsUnlocked", levelsUnlocked);
        Time.timeScale = 1;
        IAPPlugin.Paid = false;
        _EventManager.Instance._winCounter = 0;
        Engine.Quit = false;
        Engine.Errors = 0;
        Console.SetOut(output = new StringWriter());
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>From the menu into that level, its first second run.</summary>
    public static string Play(int level)
    {
        Start(level + 1);
        return Run("send MenuManager On_Play_Button_Pressed", "send LevelSelection Level_Button_Pressed " + level, "wait 1");
    }

    public static string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var command in commands) Program.Execute(command);
        Assert.Equal(0, Engine.Errors);
        return output.ToString().Substring(from);
    }

    public static string Printed => output.ToString();

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
