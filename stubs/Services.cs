// Stand-in for the UnityEngine services the scripts call (Input, Time, Screen, Application,
// PlayerPrefs, Debug, audio, GUIText, GUITexture, textures, ParticleEmitter, GUI): plain in-memory
// work fed by the host (Host.cs). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public readonly int fingerId;
        public readonly Vector2 position;
        public readonly TouchPhase phase;

        internal Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> down = new HashSet<string>();
        internal static HashSet<string> before = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get { return mouse; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set reads 0 here, whereas Unity throws an ArgumentException
            // for an axis not defined in the input settings.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>What went down since the last frame is "down" for this frame only.</summary>
        internal static void BeginFrame()
        {
            down = new HashSet<string>(held);
            down.ExceptWith(before);
            before = new HashSet<string>(held);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static bool showCursor = true;
        public static bool lockCursor;
    }

    public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.RequestLevel(Host.LevelIndex(name)); }
        public static void LoadLevel(int index) { Host.RequestLevel(index); }
        /// <summary>
        /// Only logs the address and opens nothing, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept only in memory, while Unity writes PlayerPrefs to disk so they outlast
        /// the process.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) { object value; return values.TryGetValue(key, out value) && value is string ? (string)value : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { object value; return values.TryGetValue(key, out value) && value is int ? (int)value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
    }

    public sealed class AudioClip : Object
    {
        public readonly float length;

        internal AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays its clip on start and clips given to PlayOneShot; it is playing while one has time left.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playingUntil;

        void Start() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip) playingUntil = Math.Max(playingUntil, Time.time + clip.length);
        }

        public bool isPlaying { get { return playingUntil > Time.time; } }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Texture : Object
    {
        public readonly int width;
        public readonly int height;

        internal Texture(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A blank image of a size.</summary>
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }
    }

    public sealed class Material
    {
        public Color color = Color.white;
    }

    public sealed class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Material material = new Material();
    }

    /// <summary>An image at transform x, y as fractions of the screen, plus pixelInset.</summary>
    public sealed class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        internal bool Holds(Vector3 point)
        {
            Rect r = new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return r.Contains(new Vector2(point.x, point.y));
        }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit;
    }

    public sealed class WaitForEndOfFrame { }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public sealed class GUIStyle
    {
        public TextAnchor alignment;
    }

    public sealed class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    /// <summary>Labels are added to the frame's list of what would be drawn (Host.labels).</summary>
    public static class GUI
    {
        public static int depth;
        public static GUISkin skin = new GUISkin();

        public static void Label(Rect position, Texture image) { Host.labels.Add(new KeyValuePair<Rect, object>(position, image)); }
        public static void Label(Rect position, string text) { Host.labels.Add(new KeyValuePair<Rect, object>(position, text)); }
    }
}
