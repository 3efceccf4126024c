// The start: does the engine's part for the game. It registers the build list and the prefabs, loads the
// first scene (or the one named by the first argument), then reads one command a line from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game without a player: Main loads scenes through Host, then feeds each input line to
/// Command, whose helpers find live objects and send them the calls that touch, physics or keys
/// would; tap, wait, key, drive and hit also advance frames through Frame.
/// </summary>
public static class Game
{
    // The player vehicle and the object it was driven onto: they touch until the next drive.
    static GameObject touching, touched;

    public static void Main(string[] args)
    {
        Setup();
        // The prefs path is given before the first scene loads; the ApplicationData folder is
        // created if absent, and the file is driving-game/prefs.txt inside it.
        Host.SetPrefsFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "driving-game", "prefs.txt"));
        Host.LoadScene(args.Length > 0 ? args[0] : "SceneSplash");
        string line;
        // The loop stops when Application.Quit has set QuitRequested, when input ends and ReadLine
        // gives null, or on a line that trims to "quit".
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // A failing command, such as "set x abc" or a key name that KeyCode lacks, only prints
            // its error, and reading goes on.
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("Cannot run '" + line + "': " + e.Message); }
        }
    }

    public static void Setup()
    {
        Host.Reset();
        touching = touched = null;
        Scenes.Register();
    }

    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Missing words become null: "wait" alone makes float.Parse throw, and Main's catch
        // reports it.
        string arg = w.Length > 1 ? w[1] : null, arg2 = w.Length > 2 ? w[2] : null;
        switch (w[0])
        {
            case "tap": Tap(arg, arg2); Frame(); break;
            case "set": Set(arg, float.Parse(arg2, CultureInfo.InvariantCulture)); break;
            case "wait":
                // Seconds become a frame count rounded to the nearest frame: with a FrameStep of
                // 0.05, "wait 1" runs 20 frames; a quit during the wait stops it early.
                for (int i = Mathf.RoundToInt(float.Parse(arg, CultureInfo.InvariantCulture) / Host.FrameStep); i > 0 && !Host.QuitRequested; i--) Frame();
                break;
            case "key": Frame(Enum.Parse<KeyCode>(arg)); break;
            case "drive": Drive(arg); Frame(); break;
            case "hit": Hit(arg, arg2); Frame(); break;
            case "show": Show(); break;
            default: Console.WriteLine("Commands: tap <Method> [arg], set <field> <value>, wait <s>, key <KeyCode>, drive <object>, hit <object> [<object>], show, quit"); break;
        }
    }

    // One frame; the pair the player drove onto gets OnTriggerStay first, as in the physics step.
    static void Frame(KeyCode key = KeyCode.None)
    {
        // Stay is sent only while a pair from drive exists and neither object has been destroyed.
        if (touching && touched) Touch("OnTriggerStay");
        Host.PressKey(key);
    }

    static void Touch(string message)
    {
        touching.SendMessage(message, touched.GetComponent<Collider>());
        touched.SendMessage(message, touching.GetComponent<Collider>());
    }

    static GameObject Find(string name)
    {
        // With no name the Player-tagged object is used, so "drive X" moves the player and "hit X"
        // hits it; GameObject.Find matches only active objects.
        GameObject g = name == null ? GameObject.FindGameObjectWithTag("Player") : GameObject.Find(name);
        if (!g) Console.WriteLine("No active object " + (name ?? "tagged Player"));
        return g;
    }

    static void Tap(string method, string arg)
    {
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly skips inherited methods; because of the return below, only the first
            // behaviour found that declares the method is called.
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            ParameterInfo[] p = m.GetParameters();
            // At most one argument is passed: an int parameter parses arg, and any other parameter
            // gets the raw string; a wrong count or type throws outside this catch and reaches
            // Main's.
            try { m.Invoke(b, p.Length == 0 ? null : new object[] { p[0].ParameterType == typeof(int) ? int.Parse(arg) : arg }); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return;
        }
        Console.WriteLine("No behaviour here has " + method);
    }

    static void Set(string field, float value)
    {
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // The name must be a public instance field that holds a Slider; the first behaviour
            // with such a field gets the value.
            if (b.GetType().GetField(field)?.GetValue(b) is Slider s)
            {
                s.value = value;
                return;
            }
        }
        Console.WriteLine("No slider " + field);
    }

    static void Drive(string name)
    {
        GameObject target = Find(name), player = Find(null);
        if (!target || !player) return;
        // The old pair gets OnTriggerExit before the player moves, then the new pair gets
        // OnTriggerEnter; the Frame that Command runs next adds OnTriggerStay.
        if (touching && touched) Touch("OnTriggerExit");
        player.transform.position = target.transform.position;
        touching = player;
        touched = target;
        Touch("OnTriggerEnter");
    }

    static void Hit(string name, string other)
    {
        GameObject a = Find(name), b = Find(other);
        if (!a || !b) return;
        // Each side gets a Collision naming the other; with one name, other is null and Find gives
        // the player.
        a.SendMessage("OnCollisionEnter", new Collision(b));
        b.SendMessage("OnCollisionEnter", new Collision(a));
    }

    static void Show()
    {
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
        // Only roots are walked here; the overload below skips inactive objects together with all
        // their children.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Show(t, "  ");
    }

    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        if (!g.activeSelf) return;
        string s = indent + g.name + " " + t.position;
        if (g.GetComponent<Text>() is Text text) s += " text \"" + text.text.Replace("\n", "\\n") + "\"";
        if (g.GetComponent<Slider>() is Slider slider) s += " slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
        if (g.GetComponent<CanvasGroup>() is CanvasGroup group) s += " alpha " + group.alpha.ToString("0.00", CultureInfo.InvariantCulture);
        if (g.GetComponent<Button>() is Button button) s += " colour " + button.image.color;
        if (g.GetComponent<AudioSource>() is AudioSource audio)
            s += " audio " + audio.clip + (audio.isPlaying ? " playing" : " stopped") + (audio.loop ? " loop" : "") + " volume " + audio.volume.ToString("0.00", CultureInfo.InvariantCulture);
        Console.WriteLine(s);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
