/*
 * Runs the game from a console: after loading scene 0 and stepping one 1/30 s frame, it reads one
 * command per line until input ends or the engine has quit. Input commands set engine input and
 * then step one frame, and wait steps whole frames. The other commands act at once on an object
 * found by path, without advancing time. A failing command is printed and skipped, and a change of
 * active scene is reported after each command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: loads scene 0, runs the frames and turns typed commands into
/// input, clicks, contacts and animation events.
/// </summary>
public static class Program
{
    const float Frame = 1f / 30f;
    static readonly string[] AnimatorBools = { "Walk", "Attack", "Creep", "EnemyWalk", "EnemyAttack" };

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Step builds a pending scene and runs Awake and Start, so the scene's objects exist only
        // after this first frame.
        Engine.Step(Frame);
        Console.WriteLine("Scene Start is loaded. Commands: wait S, down X Y, drag X Y, up, key K, click PATH, "
            + "touch PATH PATH, part PATH PATH, event PATH NAME, show PATH.");
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so no argument, path or object name can contain a
        // space.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        string scene = SceneManager.GetActiveScene().name;
        try
        {
            switch (word[0])
            {
                // Seconds are rounded to whole frames: wait 1.5 gives 45 steps, and wait 0.01
                // gives none.
                case "wait": Steps((int)Math.Round(Number(word[1]) * 30)); break;
                // The one frame step lets the scripts' Update read this input before Step clears
                // it at the end of the frame.
                case "down": Engine.MouseDown(Number(word[1]), Number(word[2])); Steps(1); break;
                case "drag": Engine.MouseMove(Number(word[1]), Number(word[2])); Steps(1); break;
                case "up": Engine.MouseUp(); Steps(1); break;
                case "key": Engine.Press(Enum.Parse<KeyCode>(word[1], true)); Steps(1); break;
                // Listeners run at once with no frame step, so effects that show up on later
                // frames need a wait.
                case "click": Need<Button>(word[1]).onClick.Invoke(); break;
                case "touch": Engine.Touch(Need<Collider>(word[1]), Need<Collider>(word[2])); break;
                case "part": Engine.Part(Need<Collider>(word[1]), Need<Collider>(word[2])); break;
                case "event": Find(word[1]).SendMessage(word[2]); break;
                case "show": Show(word[1]); break;
                default: Console.WriteLine("Unknown command: " + word[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Cannot do '" + line + "': " + e.Message);
        }
        if (SceneManager.GetActiveScene().name != scene) Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + " is loaded.");
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Steps(int frames)
    {
        for (int i = 0; i < frames && !Engine.HasQuit; i++) Engine.Step(Frame);
    }

    /// <summary>Object names from a root joined by '/'; hidden objects are found too.</summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        var t = SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(o => o.name == names[0])?.transform;
        // Each further name is looked up among the direct children by Transform.Find, and a
        // missing link leaves t null, so the method throws.
        foreach (var name in names.Skip(1)) t = t?.Find(name);
        return t?.gameObject ?? throw new ArgumentException("no object at " + path);
    }

    static T Need<T>(string path) where T : Component =>
        Find(path).GetComponent<T>() ?? throw new ArgumentException("no " + typeof(T).Name + " at " + path);

    static void Show(string path)
    {
        var go = Find(path);
        var t = go.transform;
        var parts = new List<string> { "active " + go.activeSelf, "position " + t.position, "forward " + t.forward, "scale " + t.localScale };
        if (t is RectTransform rect) parts.Add("anchored " + rect.anchoredPosition);
        if (go.GetComponent<Text>() is Text text) parts.Add("text " + text.text);
        if (go.GetComponent<Animator>() is Animator animator) parts.Add("animator [" + string.Join(" ", AnimatorBools.Where(animator.GetBool)) + "]");
        if (go.GetComponent<Collider>() is Collider collider) parts.Add("collider " + (collider.enabled ? "on" : "off"));
        // GetComponentsInParent also returns components of ancestors, so the filter keeps only
        // those on this object.
        parts.Add("components " + string.Join(" ", t.GetComponentsInParent<Component>().Where(c => c.gameObject == go).Select(c => c.GetType().Name)));
        Console.WriteLine(path + ": " + string.Join(", ", parts));
    }
}
