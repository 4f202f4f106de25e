/*
 * Gives every test a fresh game, as if the app had just been launched on a phone. The constructor
 * picks a new temporary data folder and calls Restart. Restart resets the game's static fields,
 * restores the console, resets the engine and its device settings, fills the host map and
 * registers scenes. ResetStatics records each static field's starting value on its first run and
 * writes those values back on every later run. Find and TextOf look up objects and label text by
 * their slash-separated path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine, data folder and game statics, as on a newly started phone.
public abstract class GameTest
{
    static readonly Assembly game = typeof(GameManager).Assembly;
    /// <summary>
    /// Starting values of the static fields, keyed by field. It is filled only by the first
    /// ResetStatics call, after class constructors have run, and only read after that.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
    /// <summary>
    /// Comma-separated name=address pairs. GameServers.Start is called only while this is null. For
    /// example, "a=x,b=y" sets Engine.Hosts["a"] to "x" and Engine.Hosts["b"] to "y".
    /// </summary>
    static string hosts;
    /// <summary>
    /// Captured when the type initializes, so Restart can undo the Console.SetOut calls that tests
    /// use to capture log lines.
    /// </summary>
    static readonly TextWriter stdout = Console.Out;

    protected GameTest()
    {
        Restart(Path.Combine(Path.GetTempPath(), "gametests", Guid.NewGuid().ToString("N")));
    }

    // The game started anew on a phone whose data folder is dataPath.
    protected static void Restart(string dataPath)
    {
        ResetStatics();
        Console.SetOut(stdout);
        Engine.Reset(dataPath);
        Engine.Language = SystemLanguage.ChineseSimplified;
        Engine.Platform = RuntimePlatform.Android;
        Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        if (hosts == null)
            hosts = GameServers.Start();
        foreach (string pair in hosts.Split(','))
            Engine.Hosts[pair.Split('=')[0]] = pair.Split('=')[1];
        Program.RegisterScenes();
    }

    // The game keeps its state in statics: put each back to the value its type started with.
    static void ResetStatics()
    {
        IEnumerable<Type> types = game.GetTypes().Concat(typeof(TDGManager).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters);
        if (initial.Count == 0)
            foreach (Type t in types)
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        initial[f] = f.GetValue(null);
            }
        foreach (KeyValuePair<FieldInfo, object> kv in initial)
            kv.Key.SetValue(null, kv.Value is ICollection ? Activator.CreateInstance(kv.Value.GetType()) : kv.Value);
        foreach (Type t in types.Where(t => t.IsSubclassOf(typeof(Component)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
            typeof(GetInstance<>).MakeGenericType(t).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    protected static GameObject Find(string path)
    {
        return Engine.Find(path);
    }

    protected static string TextOf(string path)
    {
        return Engine.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }
}
