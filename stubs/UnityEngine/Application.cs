// Stand-in for the Unity engine: Application, Time, Input, SystemInfo and the inspector attributes.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;
        public static SystemLanguage systemLanguage => Engine.Language;
        public static RuntimePlatform platform => Engine.Platform;
        public static NetworkReachability internetReachability => Engine.Reachability;
        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Engine.QuitRequested = true;
            Console.WriteLine("Quit");
        }

        // The scene loads at the end of the current frame.
        public static void LoadLevelAsync(string name)
        {
            Engine.pendingScene = name;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 30;
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class TextAreaAttribute : Attribute { }
    public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type type) { } }
}

// The game only names this namespace (using UnityEngine.SceneManagement); scenes load through Application.LoadLevelAsync.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
