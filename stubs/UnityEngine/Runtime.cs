// Stand-in for Unity's runtime services: Time, Input, Screen, Application, Debug, Resources,
// ScriptableObject, the asset types (TextAsset, AudioClip, Sprite, Material) and the inspector
// attributes. Plain: the start sets the input and registers the assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => Engine.FrameTime;
        public static int frameCount { get; internal set; }
    }

    /// <summary>The mouse, as the start (a player's typed commands) sets it.</summary>
    public static class Input
    {
        static readonly bool[] buttons = new bool[3];
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => buttons[button];
        public static void SetMouseButton(int button, bool down) => buttons[button] = down;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        /// <summary>The save folder: the setting PERSISTENT_DATA_PATH, else a folder in the user's data.</summary>
        public static string persistentDataPath { get; set; } = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CutGame");
    }

    /// <summary>Writes the log to Debug.output (standard error unless the start says otherwise).</summary>
    public static class Debug
    {
        public static TextWriter output = Console.Error;
        public static readonly List<string> errors = new List<string>();
        public static void Log(object message) => output.WriteLine(message);
        public static void LogError(object message) { errors.Add(message?.ToString()); output.WriteLine("Error: " + message); }
        public static void LogException(Exception e) => LogError(e);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => assets[path] = asset;

        /// <summary>A registered asset, else a text file under Resources/ beside the program, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object asset)) return asset as T;
            if (typeof(T) != typeof(TextAsset)) return null;
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : Color.white;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }
}
