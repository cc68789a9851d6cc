using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a first run at the host's main menu, the game's statics cleared.</summary>
public abstract class Game
{
    protected readonly StringWriter output = new StringWriter();

    protected Game()
    {
        Console.SetOut(output);
        Console.SetError(TextWriter.Null);
        PlayerPrefs.DeleteAll();
        Time.timeScale = AudioListener.volume = 1;
        MainObjectScript.instance = null;
        GameManager.level_timeOUT = GameManager.player_dead = GameManager.pause_panl = false;
        AdCallerScript.showInterstitial = AdCallerScript.showVideo = false;
        Host.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    protected static GameObject Get(string name) => Player.Lookup(name);
    protected static T Get<T>(string name) where T : Component => Get(name).GetComponent<T>();
    protected static bool Active(string name) => Get(name).activeInHierarchy;
    protected static string Text(string name) => Get<Text>(name).text;

    /// <summary>Moves an object through the host and lets a little game time pass.</summary>
    protected static void Move(string name, Vector3 to) =>
        Do(FormattableString.Invariant($"move \"{name}\" {to.x} {to.y} {to.z}"), "wait 0.1");

    /// <summary>Plays a garage level from the menu; a seen tutorial is skipped.</summary>
    protected static void Level(int level, bool tutorialSeen = true)
    {
        if (tutorialSeen) PlayerPrefs.SetInt("FirstRun", 0);
        Do("click Canvas butn_1 " + level, "wait 1.5");
    }

    /// <summary>Puts the player car over the shown layout's parking box.</summary>
    protected static void Park() => Move("player car(Clone)", Get("parkpoint").transform.position + new Vector3(0, 0.5f, 0));

    /// <summary>An empty scene for the components put on objects by hand.</summary>
    protected static void Blank()
    {
        Player.AddScene(9, "blank", () => { });
        Application.LoadLevel(9);
        Player.Frame(0.02f);
    }

    /// <summary>An inactive object, so that a component's fields can be set before its Awake.</summary>
    protected static GameObject Off(string name)
    {
        var made = new GameObject(name);
        made.SetActive(false);
        return made;
    }

    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
}
