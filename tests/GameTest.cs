using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new world through the host, with PlayerPrefs and the game's statics reset,
/// and drives it with the player's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        StaticVariables.mGameState = e_GAME_STATE.none;
        StaticVariables.iSelectedLevel = 1;
        StaticVariables.iXPOnHit = 0;
        StaticVariables.sSceneToBeLoaded = "MenuScene";
        StaticVariables.b_isShieldActivated = false;
        PluginManager.PaysForTest = false;
        Social.achievements.Clear();
        Social.scores.Clear();
        Host.Start();
    }

    public void Dispose()
    {
        Assert.Equal(0, Engine.Exceptions);
    }

    /// <summary>Runs the commands, one frame after each, and returns what was printed.</summary>
    protected static string Run(params string[] commands)
    {
        return Capture(() => { foreach (string command in commands) Host.Execute(command); });
    }

    protected static string Capture(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter previous = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<Text>(name).text; }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static object Parameter(string name, string parameter)
    {
        object value;
        return Get<Animator>(name).parameters.TryGetValue(parameter, out value) ? value : null;
    }
    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    protected static void OpenUpgrades(string tab = "Weapons")
    {
        // The page opens once the menu has come in.
        Run("wait 2", "call Upgrades EntryAnimation WeaponSelection", "wait 1", "call Upgrades OnButtonClick " + tab);
    }
}
