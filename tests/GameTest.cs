/*
 * A shared base that resets the engine, sends console output to a log the tests can search, loads
 * scene 0 and runs one 1/30-second frame before each test. Tests then drive the game by handing
 * text commands to Program.Run in order. Parallel runs are disabled for the assembly because the
 * engine state and Console.SetOut belong to the whole process, so two tests at once would mix
 * their scenes and logs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts clean from scene 0, as the example starts, and drives the game with the
/// example's commands.
/// </summary>
public abstract class GameTest
{
    protected const string Hero = "PlayerRoot/Band/0/Hero";
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Console.SetOut(log);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step(1f / 30f);
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    protected static void StartGame() => Run("click CustomerService/btnStart", "wait 1.5");

    protected static GameObject Find(string path) => Program.Find(path);

    protected static T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();

    protected static string Text(string path) => Get<Text>(path).text;

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static float Distance(string a, string b) => Vector3.Distance(Find(a).transform.position, Find(b).transform.position);

    /// <summary>
    /// Switches on enemy 0's weapon collider, then touches the hero with that weapon and moves it
    /// away again.
    /// </summary>
    protected static void Die() => Run("event Enemies/0/Enemy StartCollider", "touch Enemies/0/Enemy/Weapon " + Hero, "part Enemies/0/Enemy/Weapon " + Hero);
}
