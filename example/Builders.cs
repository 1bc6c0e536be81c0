// The scenes' builders: each makes only the objects, components and values that its scene's scripts use,
// with blank placeholders for art and sound, and the animator maps and events that its clips would give.
using System;
using System.Collections.Generic;
using System.Reflection;
using OBTAVEL_Prototype;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>Registers a builder for every scene that the example can play: the method named after the scene.</summary>
        public static void Register()
        {
            foreach (string scene in Enum.GetNames(typeof(Scenes)))
            {
                MethodInfo build = typeof(Builders).GetMethod(scene, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (build != null) Host.Builders[scene] = (Action)build.CreateDelegate(typeof(Action));
            }
        }

        /// <summary>BackMusic's tracks, one for each scene that has music: the map's theme, and one theme for the
        /// minigames that play no ambience of their own (blank two-minute clips). Other scenes keep what plays.</summary>
        public static List<SceneTrack> Music()
        {
            var tracks = new List<SceneTrack> { new SceneTrack { sceneName = "Scene14map", sceneTrack = AudioClip.Create("mapTheme", 120) } };
            AudioClip game = AudioClip.Create("gameTheme", 120);
            foreach (string scene in new[] { "Scene3minigame", "Scene8minigame4", "Scene8minigame4door", "Scene9minigame",
                "Scene17minigame11", "Scene18minigame12scratch", "EraserMiniGame11" })
                tracks.Add(new SceneTrack { sceneName = scene, sceneTrack = game });
            return tracks;
        }

        // ---- helpers ----

        public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = null, params Type[] types)
        {
            var go = new GameObject(name, types);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            if (tag != null) go.tag = tag;
            return go;
        }

        /// <summary>A UI object: its transform is a RectTransform.</summary>
        public static GameObject UI(string name, float x = 0, float y = 0, Transform parent = null, string tag = null) =>
            Obj(name, x, y, parent, tag, typeof(RectTransform));

        /// <summary>A particle system on an object of its own: it plays from the start unless told not to, at the given rate.</summary>
        public static ParticleSystem Particles(string name, Transform parent = null, bool playing = true, float rate = 10)
        {
            ParticleSystem p = Obj(name, 0, 0, parent).AddComponent<ParticleSystem>();
            p.playOnAwake = playing;
            p.emissionRate = rate;
            return p;
        }

        /// <summary>The box that touches and physics find the object by.</summary>
        public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>The pause button, its panel with the restart button (which also releases the sounds) and the
        /// blocker over the UI, with the listeners a minigame holds.</summary>
        public static PauseButton PauseAndRestart(UnityAction restarted = null)
        {
            PauseButton pause = UI("pauseButton", 8, 4.5f).AddComponent<PauseButton>();
            pause.animDuration = 0.3f;
            pause.GetComponent<Button>().onClick.AddListener(pause.OpenPanel);
            pause.panel = (RectTransform)UI("pausePanel").transform;
            pause.blocker = UI("blocker").AddComponent<CanvasBlocker>().gameObject;
            GameObject restart = UI("restartButton", 0, -1, pause.panel);
            restart.AddComponent<RestartButton>().GetComponent<Button>().onClick.AddListener(restart.AddComponent<AudioRelease>().RealeseSoudns);
            if (restarted != null) restart.GetComponent<Button>().onClick.AddListener(restarted);
            return pause;
        }

        public static Camera MainCamera(float size, float x = 0, float y = 0)
        {
            GameObject go = Obj("Main Camera", x, y, null, "MainCamera");
            go.transform.position = new Vector3(x, y, -10);
            Camera camera = go.AddComponent<Camera>();
            camera.orthographicSize = size;
            return camera;
        }

        public static Animator Animated(GameObject go, AnimatorMap map)
        {
            Animator animator = go.AddComponent<Animator>();
            animator.map = map;
            return animator;
        }

        /// <summary>A character's map: idle, and each trigger leads to the looping state of its name.</summary>
        public static AnimatorMap Loops(params string[] triggers)
        {
            var map = new AnimatorMap().Add("idle");
            foreach (string t in triggers) map.Add(t).OnTrigger(t, t);
            return map;
        }

        // ---- Scene1: the intro ----

        static void Scene1()
        {
            // The intro's narration: the walk off lasts as long as it does.
            Host.ClipLengths["prm-3"] = 6;
            MainCamera(7, 2, 1);
            Transform barni = Animated(Obj("barni", -3, -2), Loops("walk")).transform;
            Transform bianka = Animated(Obj("bianka", -1, -2), Loops("walk")).transform;
            Transform romeo = Animated(Obj("romeo", -2, -2.5f), Loops("walk")).transform;
            Scene1Controller c = Obj("Scene1Controller").AddComponent<Scene1Controller>();
            c.barni = barni; c.bianka = bianka; c.romeo = romeo;
            c.barniAnim = barni.GetComponent<Animator>();
            c.biankaAnim = bianka.GetComponent<Animator>();
            c.romeoAnim = romeo.GetComponent<Animator>();
        }
    }
}
