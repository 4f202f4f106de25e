// The start: does Unity's part as host - registers the scenes, loads home, runs frames on typed input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    // The scenes the game loads, and the loading scene going on by itself; after each Engine.Reset (the tests call it too).
    public static void RegisterScenes()
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "scenes");
        Engine.RegisterScene("home", Path.Combine(dir, "home.json"));
        Engine.RegisterScene("loading", Path.Combine(dir, "loading.json"));
        Engine.RegisterScene("Passloading", Path.Combine(dir, "loading.json"));
        Engine.RegisterScene("game", Path.Combine(dir, "game.json"));
        // The loading scene goes on by itself after a second: home when cur_level is 122, else the game scene.
        float shown = 0;
        Engine.AddTicker(() =>
        {
            shown = Engine.Find("loading") == null ? 0 : shown + Time.deltaTime;
            if (shown >= 1)
            {
                shown = 0;
                Application.LoadLevelAsync(GameManager.cur_level == 122 ? "home" : "game");
            }
            return true;
        });
    }

    static void Main()
    {
        string hosts = GameServers.Start();
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_HOSTS")))
            Environment.SetEnvironmentVariable("GAME_HOSTS", hosts);
        Engine.Reset();
        RegisterScenes();
        Engine.LoadScene("home");
        Engine.Run(1.5f);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] a = line.Trim().Split(' ', 2);
            string arg = a.Length > 1 ? a[1] : "";
            switch (a[0])
            {
                case "click":
                    Engine.Click(arg);
                    break;
                case "slide":
                    int i = arg.LastIndexOf(' ');
                    Engine.Slide(arg.Substring(0, i), float.Parse(arg.Substring(i + 1), CultureInfo.InvariantCulture));
                    break;
                case "type":
                    string[] p = arg.Split(' ', 2);
                    Engine.Type(p[0], p.Length > 1 ? p[1] : "");
                    break;
                case "wait":
                    Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "tree":
                    Console.Write(Engine.Tree());
                    break;
                case "prefs":
                    string file = Path.Combine(Engine.DataPath, "prefs.json");
                    Console.WriteLine(File.Exists(file) ? File.ReadAllText(file) : "{}");
                    break;
                case "quit":
                    return;
            }
            Engine.Run(0.5f);
        }
    }
}
