// The host's part: it makes the objects that the game keeps across scenes, registers a builder for each
// scene, loads the first one, and plays the commands: wait, tap, hold, swipe, click, send, pref, objects, prefs.
using System;
using System.Globalization;
using System.Linq;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Game
    {
        /// <summary>Starts the host afresh with the persistent objects and loads the scene on the first frame.</summary>
        public static void Start(string scene, bool hard = false, int width = 1920, int height = 1080)
        {
            // The host is started before the builders are registered and before Host.Build runs
            // the callback below that makes the persistent objects.
            Host.Start(width, height);
            Builders.Register();
            Host.Build(() =>
            {
                // The game's first scene keeps these across scenes.
                UnityEngine.Object.DontDestroyOnLoad(new GameObject("GameManager").AddComponent<GameManager>());
                new GameObject("SceneLoader").AddComponent<SceneLoader>();
                new GameObject("AudioController").AddComponent<AudioController>();
                var music = new GameObject("BackMusic", typeof(AudioSource));
                // The AudioSource is added by the GameObject constructor, so it is already on the
                // object when BackMusic is attached; sceneMusic comes from Builders.Music().
                music.AddComponent<BackMusic>().sceneMusic = Builders.Music();
                UnityEngine.Object.DontDestroyOnLoad(new GameObject("EasyTouch").AddComponent<EasyTouch>());
            });
            // The hard flag is set only after Host.Build has run the callback that creates the
            // GameManager, and before the first scene is loaded.
            GameManager.Instance.HardMode = hard;
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        }

        /// <summary>
        /// Numbers are parsed with the invariant culture, so "0.5" reads the same on every machine;
        /// bad text throws FormatException.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Returns null after printing the missing name, and each command that uses it then stops
        /// early instead of throwing.
        /// </summary>
        static GameObject Find(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) Host.Print("no object " + name);
            return go;
        }

        /// <summary>
        /// The object's world position is projected through Camera.main, and the depth is dropped
        /// in the conversion to Vector2.
        /// </summary>
        static Vector2 OnScreen(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

        /// <summary>Plays one command line; '#' starts a comment.</summary>
        public static void Command(string line)
        {
            // Everything from the first '#' is cut off, so "tap door # open it" becomes "tap door
            // ".
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the
            // empty pieces, so "  hold  door 1.5" gives ["hold", "door", "1.5"]. A command given
            // too few words throws IndexOutOfRangeException when a missing word is read.
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines that hold only a comment do nothing.
            if (w.Length == 0) return;
            GameObject target;
            switch (w[0])
            {
                case "wait":
                    Host.Run(Number(w[1]));
                    break;
                case "tap":
                case "hold":
                    // The finger goes down at the object's screen point and is lifted at the same
                    // point. "hold door 1.5" keeps it down for Host.Run(1.5), while a tap runs
                    // only 0.02; the final frame lets the release be seen.
                    if ((target = Find(w[1])) == null) return;
                    Vector2 at = OnScreen(target);
                    Host.Finger(at, true);
                    Host.Run(w[0] == "hold" ? Number(w[2]) : 0.02f);
                    Host.Finger(at, false);
                    Host.Frame();
                    break;
                case "swipe":
                    // The destination is looked up before the start, so both names are printed
                    // when both are missing.
                    GameObject to = Find(w[2]);
                    if ((target = Find(w[1])) == null || to == null) return;
                    Vector2 from = OnScreen(target), end = OnScreen(to);
                    // The loop runs 11 steps with t = 0, 0.1 … 1, one frame each, so the finger
                    // passes both ends before it is released at the destination.
                    for (int i = 0; i <= 10; i++)
                    {
                        Host.Finger(Vector2.Lerp(from, end, i / 10f), true);
                        Host.Frame();
                    }
                    Host.Finger(end, false);
                    Host.Frame();
                    break;
                case "click":
                    if ((target = Find(w[1])) == null) return;
                    Button button = target.GetComponent<Button>();
                    // onClick is invoked directly rather than through a finger. This happens only
                    // for an interactable, active and enabled Button; otherwise the reason is
                    // printed.
                    if (button != null && button.interactable && button.isActiveAndEnabled) button.onClick.Invoke();
                    else Host.Print("click " + w[1] + ": not clickable");
                    break;
                case "send":
                    // w[2] is passed to SendMessage as the name of the method to call on the
                    // target.
                    if ((target = Find(w[1])) != null) target.SendMessage(w[2]);
                    break;
                case "pref":
                    // "pref key value" stores the value as an integer; a value that is not an
                    // integer throws.
                    PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                    break;
                case "objects":
                    foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                        Host.Print("object " + go.name + " " + go.tag + " " + go.transform.position);
                    break;
                case "prefs":
                    foreach (var pair in PlayerPrefs.All) Host.Print("pref " + pair.Key + " " + pair.Value);
                    break;
                default:
                    // Unknown commands are reported and not thrown, so a script keeps running.
                    Host.Print("unknown command " + w[0]);
                    break;
            }
        }
    }
}
