// Stand-in for the Unity engine: saved values (in memory), input that the host sets, cursor,
// application, sound and art placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Saved values, kept in memory; a value of another type reads as the default.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    }

    public struct Touch
    {
        public Vector2 deltaPosition { get; }
        public float deltaTime { get; }
    }

    /// <summary>Axes and buttons hold the values that the host sets; there are no touches.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Touch[] touches => new Touch[0];

        /// <summary>For the host: holds an axis or button at a value until it is set again.</summary>
        public static void Set(string name, float value) => axes[name] = value;

        internal static void Reset() => axes.Clear();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        [Obsolete("Use Cursor.lockState instead.")]
        public static bool lockCursor { get; set; }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>For the host: how many sounds this source has played.</summary>
        public int played { get; private set; }

        public void PlayOneShot(AudioClip clip) => played++;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name)
        {
            this.name = name;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : new Color(0f, 0f, 0f, 0f);
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
    }

    public class Renderer : Behaviour
    {
        public Material[] materials { get; set; } = new Material[1];
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class TrailRenderer : Renderer
    {
    }
}
