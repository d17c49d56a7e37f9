// The example host: Unity's part for the game's scripts. It builds the two scenes (Scenes.cs),
// loads Scene_MainMenu, runs the frames and takes typed commands on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const string Usage = "commands: wait S | key K | send OBJECT METHOD [ARG] | hit OBJECT TAG | enter OBJECT TAG | quit";

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        Console.WriteLine(Usage);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null && Execute(line)) { }
    }

    /// <summary>
    /// Runs one command; false once the game is quit. After a key, event, button or contact one
    /// frame runs.
    /// </summary>
    public static bool Execute(string line)
    {
        var words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "": return true;
                case "quit": return false;
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "key": Input.Release(Enum.Parse<KeyCode>(words[1])); break;
                case "send": Send(words[1], words[2], words.Length > 3 ? words[3] : null); break;
                case "hit":
                case "enter": Touch(words[0] == "hit", words[1], words[2]); break;
                default: Console.WriteLine(Usage); return true;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e is System.Reflection.TargetInvocationException ? "[error] " + e.InnerException : Usage);
            return true;
        }
        if (words[0] != "wait") Engine.Frame();
        return !Engine.Quit;
    }

    /// <summary>
    /// What a button of the scene does. A name that is no object but one of the game's types
    /// raises that type's static event instead, as the player's targeting would.
    /// </summary>
    static void Send(string name, string method, string arg)
    {
        var target = GameObject.Find(name);
        if (target)
        {
            target.SendMessage(method, arg);
        }
        else if (typeof(Level).Assembly.GetType(name)?.GetField(method)?.GetValue(null) is Delegate raise)
        {
            var parameters = raise.GetType().GetMethod("Invoke").GetParameters();
            raise.DynamicInvoke(parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
        }
        else
        {
            Console.WriteLine("no active object or event " + name + " " + method);
        }
    }

    /// <summary>A contact from an object with that tag: a collision, or a trigger entered.</summary>
    static void Touch(bool collision, string name, string tag)
    {
        var target = GameObject.Find(name);
        if (!target)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        var other = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
        other.isTrigger = !collision;
        if (collision) target.SendMessage("OnCollisionEnter", new Collision { collider = other });
        else target.SendMessage("OnTriggerEnter", other);
    }
}
