using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh (empty saved progress, store unpaid) and plays it by the start's commands.
public abstract class GameTest
{
    protected GameTest()
    {
        Game.Setup();
        Store.AnswerPaidForTest(false);
    }

    // Runs the commands and returns what the program printed meanwhile; the game's code must throw nothing.
    protected static string Run(params string[] commands)
    {
        TextWriter before = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string command in commands) Game.Command(command); }
        finally { Console.SetOut(before); }
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    protected static string Load(string scene)
    {
        Host.LoadScene(scene);
        return Run("wait 0.02");
    }

    // Splash to Home, as a first run.
    protected static string Home()
    {
        Host.LoadScene("SceneSplash");
        return Run("wait 10");
    }

    // A level with the tutorial and the mission message closed.
    protected static string Level(string scene) => Load(scene) + Run("tap OnCloseControlPanel", "wait 1", "tap OnCloseMessagePanel", "wait 0.5");

    protected static string Deliver() => Run("drive ParkingArea", "wait 4", "drive Destination", "wait 0.1");

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    protected static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();
    protected static Color Colour(string name) => GameObject.Find(name).GetComponent<Button>().image.color;
    protected static Vector3 Position(string name) => GameObject.Find(name).transform.position;
    protected static string Unlocked(string key) => string.Concat(Array.ConvertAll(PlayerPrefsX.GetBoolArray(key), b => b ? "1" : "0"));
}
