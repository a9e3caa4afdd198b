/*
 * Harness shared by every test. Load resets the engine and uses reflection to empty GameManager's
 * private static scenePositions, so saved positions don't carry between tests. It then registers
 * the scenes again, points Console at a fresh log and loads the scene. Run hands each line to
 * Program.Run, and Log returns only what one batch wrote. Test parallelization is off because this
 * state is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts one of the example's scenes afresh and plays it through the example's key lines.</summary>
static class Play
{
    static StringWriter log;

    public static void Load(string scene)
    {
        Engine.Reset();
        ((Dictionary<string, Vector2>)typeof(GameManager).GetField("scenePositions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Scenes.Register();
        Console.SetOut(log = new StringWriter());
        Engine.Load(scene);
    }

    /// <summary>Runs the example's key lines and returns what they logged.</summary>
    public static string Run(params string[] lines) => Log(() => Array.ForEach(lines, Program.Run));

    public static string Log(Action action)
    {
        // Clearing the builder, instead of making a new writer, keeps Console pointed at the same
        // log.
        log.GetStringBuilder().Clear();
        action();
        return log.ToString();
    }

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
    public static Vector3 At(string name) => Find(name).transform.position;
    public static void AssertAt(string name, float x, float y, float z = 0) => Assert.True(Vector3.Distance(At(name), new Vector3(x, y, z)) < 1e-3f, name + " at " + At(name));
    public static void Put(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);
}
