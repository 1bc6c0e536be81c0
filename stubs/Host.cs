// Plain stand-in for the Unity engine's host side: what the editor or player does around the scripts.
// The example (the start) drives it: it registers scene builders, marks prefabs, runs frames and sets the finger.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Raised each frame after the fixed steps and before the scripts' Update (EasyTouch reads the finger here).</summary>
        public static event Action BeforeUpdate;
        /// <summary>Raised each frame after the scripts' Update and before LateUpdate (tweens advance here).</summary>
        public static event Action AfterUpdate;
        /// <summary>Raised when the host starts afresh: static state of the replacements is cleared.</summary>
        public static event Action Reset;

        /// <summary>A builder for each scene name: it makes the scene's objects when the scene loads.</summary>
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        /// <summary>Blank clips' lengths by name, where a job needs other than 1 s.</summary>
        public static readonly Dictionary<string, float> ClipLengths = new Dictionary<string, float>();
        /// <summary>Tests set it, so that a script's exception fails them.</summary>
        public static bool ThrowExceptions;
        public static TextWriterLike Output = Console.WriteLine;
        public delegate void TextWriterLike(string line);

        internal static void RaiseBeforeUpdate() => BeforeUpdate?.Invoke();
        internal static void RaiseAfterUpdate() => AfterUpdate?.Invoke();

        /// <summary>Prints one line as the run shows it: "[12.34] text".</summary>
        public static void Print(string text) => Output("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + text);

        /// <summary>A script's exception, as Unity logs it and goes on; tests that set ThrowExceptions fail on it.</summary>
        public static void Report(Exception e)
        {
            Print("exception " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
            if (ThrowExceptions) throw e;
        }

        /// <summary>Starts the host afresh: no objects, no prefs, time 0, the given screen.</summary>
        public static void Start(int screenWidth = 1920, int screenHeight = 1080)
        {
            Engine.Clear();
            UnityEngine.SceneManagement.SceneManager.ClearEvents();
            Builders.Clear();
            ClipLengths.Clear();
            Resources.Registered.Clear();
            Time.Clear();
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Physics2D.Clear();
            Screen.width = screenWidth;
            Screen.height = screenHeight;
            Reset?.Invoke();
        }

        /// <summary>Makes objects outside any builder (the persistent ones) wake together, as a scene's do.</summary>
        public static void Build(Action build)
        {
            Engine.building = true;
            try { build(); } finally { Engine.building = false; }
            Engine.FlushAwake();
        }

        /// <summary>Marks an object as a prefab: a template outside the scene, which only Instantiate copies.</summary>
        public static T Prefab<T>(T o) where T : Object
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            go.template = true;
            return o;
        }

        /// <summary>Runs one frame: 0.02 s of unscaled time.</summary>
        public static void Frame() => Engine.Frame();

        /// <summary>Runs frames for the given seconds of game time (unscaled when time is stopped).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Sets the finger for the next frame: its screen position and whether it is down.</summary>
        public static void Finger(Vector2 screenPosition, bool down) => Input.Set(screenPosition, down);
    }
}
