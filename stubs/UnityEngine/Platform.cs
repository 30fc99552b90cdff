// Stands in for Unity's engine: screen, time, input, stored prefs, scene loading, assets, sound and
// the immediate-mode GUI. What the engine would show or play is recorded for the host to print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width, height;
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Application
    {
        /// <summary>The scene is built at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void OpenURL(string url) { Engine.Event("URL opened: " + url); }
        /// <summary>
        /// Quit only records an event here, while Unity closes the running application.
        /// </summary>
        public static void Quit() { Engine.Event("quit"); }
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key)
        {
            int value;
            return Engine.prefs.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Engine.prefs[key] = value;
            Engine.Event("pref written: " + key + " = " + value);
        }
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>Missing art: a blank asset named after its path.</summary>
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
        /// <summary>
        /// Any path gives a new AudioClip named after that path here, where Unity returns the asset
        /// stored at that path, of its own type, or null when there is none.
        /// </summary>
        public static Object Load(string path) { return new AudioClip { name = path }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play() { Engine.Event("sound played: " + (clip ? clip.name : "none")); }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }

    /// <summary>Records what each frame draws; a button takes the frame's click that falls inside it.</summary>
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();

        static void Draw(Rect position, string text, Texture texture)
        {
            drawn.Add(position + " \"" + text + "\"" + (texture ? " " + texture.name : ""));
        }

        public static void Box(Rect position, string text, GUIStyle style = null)
        {
            Draw(position, text, style != null ? style.normal.background : null);
        }

        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            Draw(position, text, style != null ? style.normal.background : null);
            if (Engine.click == null || !position.Contains(Engine.click.Value))
                return false;
            Engine.click = null;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image) { Draw(position, "", image); }
    }
}
