// Builders of the flyover (Scene5, Scene6_1), the lighthouses (Scene7minigame) and the
// storm (Scene6_2, Scene6_3).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>A speaker in a dialogue: idle; "talk" loops until "exit"; each one-shot clip (trigger, length) returns to idle.</summary>
        static Animator DialogueActor(string name, float x, params (string clip, float length)[] oneShots)
        {
            var map = new AnimatorMap().Add("idle").Add("talk").OnTrigger("talk", "talk").OnTrigger("exit", "idle");
            foreach (var (clip, length) in oneShots) map.Add(clip, length, "idle").OnTrigger(clip, clip);
            return Animated(Obj(name, x, -1), map);
        }

        // ---- Scene5: the flyover ----

        static void Scene5()
        {
            MainCamera(5);
            // The parallax carries the ruin left; it comes round from the right (past x 17) and stops near x 0.
            FreeParallax parallax = Obj("parallax").AddComponent<FreeParallax>();
            parallax.Speed = 4;
            GameObject ruin = Obj("ruin", -12, -2, Obj("ruins", 0, 0, parallax.transform).transform);
            Obj("ruinLight", 0, 1, ruin.transform).SetActive(false);
            GameObject lightWall = Obj("lightWall");
            lightWall.SetActive(false);
            GameObject c = Obj("Scene5Controller");
            AudioSource engine = c.AddComponent<AudioSource>();
            engine.clip = AudioClip.Create("engine", 2f);
            engine.loop = true;
            Scene5Controller s = c.AddComponent<Scene5Controller>();
            s.ruin = ruin; s.parallax = parallax; s.lightWall = lightWall;
            s.plane = Obj("plane", -10, 1).transform;
        }

        // ---- Scene6_1: the dialogue in the plane ----

        static void Scene6_1()
        {
            MainCamera(5);
            Scene6_1Controller c = Obj("Scene6_1Controller").AddComponent<Scene6_1Controller>();
            c.biankaAnim = DialogueActor("bianka", -2, ("yeah", 1.5f));
            c.romeoAnim = DialogueActor("romeo", 2, ("map", 3));
        }

        // ---- Scene7minigame: the lighthouses ----

        static void Scene7minigame()
        {
            PauseAndRestart();
            BloomOptimized bloom = MainCamera(5).gameObject.AddComponent<BloomOptimized>();
            MiniGame7 mg7 = Obj("MiniGame7").AddComponent<MiniGame7>();
            mg7.pointsToSpawn = 3;
            mg7.lightHouseLimit = 5;
            mg7.uiPanel = Obj("lighthousePanel", 6, 4);
            mg7.uiLightHouses = Enumerable.Range(1, 5).Select(i => Obj("uiLighthouse" + i, i * 0.5f, 0, mg7.uiPanel.transform)).ToList();
            // Landing points on the ground, lit by MiniGame7; each blink of the light calls LighthouseSound.
            mg7.landingPoints = new List<GameObject>();
            for (int i = 0; i < 4; i++)
            {
                GameObject p = Obj("point" + (i + 1), -6 + i * 4, -3);
                Box(p, 1.5f, 1);
                p.GetComponent<BoxCollider2D>().isTrigger = true;
                Obj("spot", 0, 0, p.transform);
                Obj("glow", 0, 0.5f, p.transform);
                Animated(p, new AnimatorMap().Add("blink", 1, null, default, (0.5f, "LighthouseSound")));
                p.AddComponent<LandingPoint>().mg7 = mg7;
                p.SetActive(false);
                mg7.landingPoints.Add(p);
            }
            // The plane loops across the top, carrying the lighthouse.
            PlaneMinigame7 plane = Obj("plane", -10, 3).AddComponent<PlaneMinigame7>();
            plane.speed = 4;
            plane.lighthouse = Obj("lighthouse", 0, -0.5f, plane.transform);
            plane.lighthouse.AddComponent<Rigidbody2D>().isKinematic = true;
            Box(plane.lighthouse, 0.5f, 1);
            LighthouseScript l = plane.lighthouse.AddComponent<LighthouseScript>();
            l.mg7 = mg7; l.plane = plane; l.bloom = bloom;
            // The drop button: its fill shows the cooldown; its sound (zz) is off until BScript turns it on.
            GameObject drop = Obj("dropButton", 7, -4);
            drop.AddComponent<Image>();
            Button button = drop.AddComponent<Button>();
            CoolDownButton cd = drop.AddComponent<CoolDownButton>();
            cd.loading = Obj("loading", 0, 0, drop.transform).AddComponent<Image>();
            cd.pm7 = plane;
            cd.zz = drop.AddComponent<AudioSource>();
            cd.zz.clip = AudioClip.Create("zz", 1);
            button.onClick.AddListener(cd.StartCD);
            // A hidden button that counts presses for BScript.
            GameObject b = Obj("bButton", -7, 4);
            BScript bs = b.AddComponent<BScript>();
            bs.z = cd;
            b.AddComponent<Button>().onClick.AddListener(bs.Press);
        }

        // ---- Scene6_2: the storm ----

        static void Scene6_2()
        {
            BloomOptimized bloom = MainCamera(5).gameObject.AddComponent<BloomOptimized>();
            GameObject c = Obj("Scene6_2Controller");
            WeatherControll weather = c.AddComponent<WeatherControll>();
            weather.thunderBolt = Obj("thunderBolt", 0, 3).AddComponent<ParticleSystem>();
            weather.thunderBolt.playOnAwake = false;
            weather.flash = bloom;
            Scene6_2Controller s = c.AddComponent<Scene6_2Controller>();
            s.plane = Obj("plane");
            s.barney = DialogueActor("barney", -3);
            s.bianka = DialogueActor("bianka", 0);
            s.romeo = DialogueActor("romeo", 3);
        }

        // ---- Scene6_3: the dialogue after the strike ----

        static void Scene6_3()
        {
            MainCamera(5);
            Scene6_3Conroller c = Obj("Scene6_3Conroller").AddComponent<Scene6_3Conroller>();
            c.barniAnim = DialogueActor("barni", -3);
            c.biankaAnim = DialogueActor("bianka", 0);
            c.romeoAnim = DialogueActor("romeo", 3, ("stuck", 2));
        }
    }
}
