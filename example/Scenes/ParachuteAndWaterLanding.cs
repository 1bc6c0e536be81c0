// The parachute (Scene10, Scene10_1) and the water landing (Scene6_4, Scene11minigames, Scene12).
using System.Collections.Generic;
using System.Reflection;
using MG6and7;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>Sets a field as the inspector would, private [SerializeField] ones included.</summary>
        static void Serialized(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        static Transform At(GameObject go, float x, float y, float z)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            return go.transform;
        }

        // ---- Scene10: the rope breaks, the dog flies out ----

        static void Scene10()
        {
            MainCamera(5);
            GameObject rope = Obj("rope", 0, 2);
            Animated(rope, new AnimatorMap().Add("ropeBreak", 3, "broken", default, (2.5f, "DogFlyOut")).Add("broken"));
            rope.AddComponent<Scene10Controller>().dog = Obj("dog", 0, -1).transform;
        }

        // ---- Scene10_1: the parachute; the parallax carries spawn points past the spawner ----

        static void Scene10_1()
        {
            PauseAndRestart();
            MotionBlur blur = MainCamera(5).gameObject.AddComponent<MotionBlur>();
            GameObject parallaxGo = Obj("parallax", 0, 0, null, "parallax");
            FreeParallax parallax = parallaxGo.AddComponent<FreeParallax>();
            parallax.Speed = 120;
            parallax.layerSpeeds.Add(0.03f);
            parallax.wrapWidth = 36;
            // Three rows; the middle one passes the dog.
            Transform points = Obj("spawnPoints", 0, 0, parallaxGo.transform).transform;
            float[] rows = { 2, -0.5f, -2.5f };
            for (int i = 0; i < 9; i++)
                Box(Obj(i == 0 ? "SpawnPoint" : "SpawnPoint (" + i + ")", 4 * i - 16, rows[i % 3], points, "spawnPoint"), 1, 1, true);

            GameObject dog = Obj("dog", -7, 0, null, "Player");
            Box(dog, 1.5f, 1.5f);
            Animator dogAnimator = Animated(dog, Switches("fly", "flash", "walk"));
            Animator parachute = Animated(Obj("parachute", -7, 1.5f), Switches("on", "off"));

            GameObject rain = Obj("rain", 0, -8);
            rain.AddComponent<ParticleSystem>();
            RainSwitcherLIKEAGOD switcher = rain.AddComponent<RainSwitcherLIKEAGOD>();
            GameObject spawner = Obj("spawner", 10, 0);
            Box(spawner, 1, 7, true);

            SliderProgress progress = Obj("slider", 0, 4.5f).AddComponent<SliderProgress>();
            progress.gameObject.AddComponent<Slider>();
            progress.paralax = parallax;
            progress.spawner = spawner;
            progress.rain = rain.GetComponent<ParticleSystem>();
            progress.river = Obj("river", 0, -8).transform;

            TornadoObstacle tornado = Hazard<TornadoObstacle>("tornado");
            tornado.slider = progress; tornado.paralax = parallax; tornado.blur = blur; tornado.spawner = spawner;
            BallLightningObstacle ball = Hazard<BallLightningObstacle>("ballLightning");
            ball.slider = progress; ball.paralax = parallax; ball.blur = blur; ball.spawner = spawner; ball.dogAnimator = dogAnimator;
            // The class name's first letter is a Cyrillic С, as in the game.
            СloudObstacle cloud = Hazard<СloudObstacle>("cloud");
            cloud.gameObject.AddComponent<ParticleSystem>();
            cloud.slider = progress; cloud.rain = switcher; cloud.paralax = parallax; cloud.spawner = spawner;
            cloud.dogAnimator = dogAnimator; cloud.parachuteAnimator = parachute;

            ObjectChekerBehaviour2 checker = spawner.AddComponent<ObjectChekerBehaviour2>();
            checker.spawnChance = 0.6f;
            checker.badAnimals = new List<GameObject> { tornado.gameObject, ball.gameObject, cloud.gameObject };
            // At the view's left edge, just behind the dog: it clears what the dog has passed.
            GameObject destroyer = Obj("destroyer", -9, 0);
            Box(destroyer, 1, 7, true);
            destroyer.AddComponent<ObjectChekerBehaviour2>().CheckerState = ObjectChekerBehaviour2.Status.destroyer;

            // Fog drifts right under FreeParallaxDemo's velocity; the trigger past the right edge removes it.
            var fog = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                fog[i] = Obj("fog" + (i + 1), i == 0 ? 10.5f : -2, 4.5f, null, "fogg");
                fog[i].AddComponent<Rigidbody2D>().gravityScale = 0;
                Box(fog[i], 1, 1);
            }
            FreeParallaxDemo demo = parallaxGo.AddComponent<FreeParallaxDemo>();
            demo.parallax = parallax;
            demo.cloud = fog;
            Box(Obj("fogTrigger", 12, 4.5f), 1, 2, true).gameObject.AddComponent<DestroyTrigger>();
        }

        /// <summary>Looping states, the first one where the animator starts; each trigger leads to the state of its name.</summary>
        static AnimatorMap Switches(params string[] states)
        {
            var map = new AnimatorMap();
            foreach (string t in states) map.Add(t).OnTrigger(t, t);
            return map;
        }

        static T Hazard<T>(string name) where T : ObstacleAbstract
        {
            GameObject go = Host.Prefab(Obj(name));
            Box(go, 1, 1, true);
            return go.AddComponent<T>();
        }

        // ---- Scene6_4: the dialogue in the cabin ----

        static void Scene6_4()
        {
            MainCamera(5);
            AnimatorMap Talker() => Loops("talk").Add("stuck", 2, "idle").Add("front", 1.5f)
                .OnTrigger("stuck", "stuck").OnTrigger("front", "front").OnTrigger("exit", "idle");
            Scene6_4Conroller c = Obj("Scene6_4").AddComponent<Scene6_4Conroller>();
            c.biankaAnim = Animated(Obj("bianka", 2, -1), Talker());
            c.barniAnim = Animated(Obj("barni", -2, 0), Talker());
        }

        // ---- Scene11minigames: the landing on the river and the lanes ----

        static void Scene11minigames()
        {
            PauseAndRestart();
            // The landing lifts and pitches the rig; the lanes move the camera on it, and the plane ahead of the camera.
            Transform rig = Obj("airplane").transform;
            Camera camera = MainCamera(6);
            camera.transform.SetParent(rig, false);
            At(camera.gameObject, 0, 1, -10);
            GameObject plane = Obj("plane", 0, 0, camera.transform, "Player");
            At(plane, 0, -1, 10);
            plane.AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);
            plane.AddComponent<Rigidbody>().isKinematic = true;
            AirplaneController airplane = plane.AddComponent<AirplaneController>();
            ParticleSystem splash = Obj("splash", 0, -0.5f, plane.transform).AddComponent<ParticleSystem>();
            splash.playOnAwake = false;
            Serialized(airplane, "cameraTran", camera.transform);
            Serialized(airplane, "particlesOnWater", splash);

            // Lanes 4 apart on the water; obstacles start 60 ahead of each.
            airplane.trackLines = new Transform[3];
            var spawnLines = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                airplane.trackLines[i] = Obj("lane" + i, 4 * i - 4, 0).transform;
                spawnLines[i] = At(Obj("start" + i, 0, 0, airplane.trackLines[i]), 0, 0, 60);
            }
            ObstaclesSpawner spawner = Obj("obstacles").AddComponent<ObstaclesSpawner>();
            spawner.spawnLines = spawnLines;
            foreach (string name in new[] { "rock", "log", "barrel" })
            {
                GameObject o = Obj(name, 0, 0, spawner.transform);
                o.AddComponent<Rigidbody>().isKinematic = true;
                o.AddComponent<BoxCollider>().isTrigger = true;
                o.AddComponent<ObstaclesOnRiver>();
                o.SetActive(false);
            }

            GameObject bar = UI("speedBar");
            SpeedProgressBar speedBar = bar.AddComponent<SpeedProgressBar>();
            Serialized(speedBar, "progressBar", bar.AddComponent<Image>());
            GameObject blades = UI("blades", 0, 0, bar.transform);
            Serialized(speedBar, "engineBlades", blades.transform);

            GameObject game = Obj("game");
            AirplaneLandingOnWater landing = game.AddComponent<AirplaneLandingOnWater>();
            landing.mainTransform = rig;
            PlayerController player = game.AddComponent<PlayerController>();
            player.airplaneControll = airplane;
            player.landingOnWater = landing;
            Serialized(player, "speed", 30f);
            Serialized(player, "progressSpeedSlider", speedBar);

            // The water and the shore scroll toward the camera; the shore's tree grows as it nears.
            BackgroundScrollerOnZ scroller = Obj("background").AddComponent<BackgroundScrollerOnZ>();
            foreach (string name in new[] { "water", "shore" })
            {
                var layer = new BackgroundScrollerOnZ.BackgroundParams { tileSizeZ = 20 };
                Serialized(layer, "spritesParent", Obj(name, 0, 0, scroller.transform).transform);
                scroller.BGLayer.Add(layer);
            }
            GameObject tree = Obj("tree", 0, 0, scroller.transform.Find("shore"));
            At(tree, 8, 0, 30);
            Serialized(tree.AddComponent<ShowSpriteByDistance>(), "activeSegmentZ", new Vector2(20, 40));

            // The storm clouds hang in the sky that the camera sees from maxHeight, before the plane is pushed down.
            for (int i = 1; i <= 2; i++)
            {
                CloudController cloud = Obj("cloud" + i, i == 1 ? -6 : 6, 104).AddComponent<CloudController>();
                cloud.mainRendere = cloud.gameObject.AddComponent<SpriteRenderer>();
                cloud.lighting1 = Obj("lightning1", -1, -1, cloud.transform).transform;
                cloud.lighting2 = Obj("lightning2", 1, -1, cloud.transform).transform;
                cloud.boundsRotation = 30;
                cloud.timeDelay = 5;
                cloud.movementSpeed = 0.5f;
                cloud.movementOffsetX = 2;
            }
        }

        // ---- Scene12: the storm over the river ----

        static void Scene12()
        {
            MainCamera(5);
            Scene12 s = Obj("Scene12").AddComponent<Scene12>();
            s.barney = Animated(Obj("barney", -2, 0), Loops("exit")).gameObject;
            s.bianka = Animated(Obj("bianka", 2, 0), Loops("exit")).gameObject;
        }
    }
}
