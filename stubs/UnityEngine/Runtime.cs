// Stand-in for the Unity engine's runtime classes: time, input, application, logging, randomness,
// resources, and the components the scripts touch (no rendering, audio or physics is done).
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Time and keys come from Engine's fixed step and pressed set; LoadLevel and Quit only set
    /// flags, and Resources reads only JSON files into a TextAsset.
    /// </summary>
    public enum KeyCode { Escape, F1 }

    public static class Time
    {
        public static float deltaTime { get { return Engine.Step; } }
        public static float time { get { return (float)Engine.now; } }
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    public static class Application
    {
        public static void Quit() { Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// The float result never reaches max, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/<name>.json beside the assembly.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class BoxCollider : Component
    {
        public bool isTrigger;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        // No animation plays here.
        public void SetTrigger(string name) { }
    }
}
