// The river (Scene16minigame9, Scene16minigame10, Scene16) and the ropes (Scene17minigame11).
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Builders
    {
        // ---- the river's shared parts ----

        static ParticleEmissionChanger RiverEmission(string name, Transform parent) =>
            Particles(name, parent).gameObject.AddComponent<ParticleEmissionChanger>();

        /// <summary>The dog on the river; the map is what its controller gives the scene.</summary>
        static Scene16Actor RiverActor(float x, AnimatorMap map)
        {
            GameObject go = Obj("actor", x, -2);
            Animated(go, map);
            go.AddComponent<BoxCollider2D>();
            return go.AddComponent<Scene16Actor>();
        }

        // ---- Scene16minigame9: slipping down the river, jumping obstacles ----

        static void Scene16minigame9()
        {
            MainCamera(5);
            // Each jump clip lifts the dog 3 up and lands it; JumpEnd marks the landing.
            var jump = new AnimatorMap().Add("slipping")
                .Add("jump", 0.5f, "landing", new Vector3(0, 3, 0))
                .Add("landing", 0.5f, "slipping", new Vector3(0, -3, 0), (0.5f, "JumpEnd"))
                .Add("crash").OnTrigger("jump", "jump").OnTrigger("crash", "crash");
            Scene16Actor actor = RiverActor(-4, jump);
            FreeParallax parallax = Obj("river", 0, 0, null, "parallax").AddComponent<FreeParallax>();
            parallax.Speed = 8;
            GameObject log = Host.Prefab(Obj("log", 0, 0, null, "Obstacle"));
            Box(log, 0.5f, 1, true);
            log.AddComponent<Obstacle>();
            // Coins drift in as the logs do, on the dog's row or above it where a jump reaches; the dog picks them up.
            GameObject coin = Host.Prefab(Obj("coin", 0, 0, null, "Coin"));
            Box(coin, 0.5f, 0.5f, true);
            coin.AddComponent<Obstacle>();

            Scene16minigame9 game = Obj("Scene16minigame9").AddComponent<Scene16minigame9>();
            game.actor = actor;
            game.parallax = parallax;
            game.slider = Obj("progressBar", 0, 4.5f).AddComponent<Slider>();
            game.levelDuration = 15;
            game.obstacleSpawnPoint = Obj("obstacleSpawn", 10, -2).transform;
            game.obstaclePrefabs = new[] { log };
            game.minObstacleSpawnTime = 3;
            game.maxObstacleSpawnTime = 5;
            game.coinSpawnPoint = Obj("coinSpawn", 10, -1).transform;
            game.coinPrefab = coin;
            game.minCoinSpawnTime = 2;
            game.maxCoinSpawnTime = 4;
            game.waterParticles1 = Particles("spray", actor.transform);
            game.waterParticles2 = Particles("wake", actor.transform);
            game.waterParticles3 = Particles("splash", actor.transform, false);
            PauseAndRestart(game.ResetProgress);
        }

        // ---- Scene16minigame10: spinning the propeller up ----

        static void Scene16minigame10()
        {
            MainCamera(5);
            Scene16Actor actor = RiverActor(-2, new AnimatorMap().Add("swim").Add("splashUp", 1, "swim").OnTrigger("splashUp", "splashUp"));
            // The gauge's children: the dial, the propeller (its animator spins with the speed) and the fill.
            GameObject gauge = Obj("speedometer", 6, 3);
            Obj("dial", 0, 0, gauge.transform);
            Animated(Obj("propeller", 0, 0, gauge.transform), Loops());
            Image fill = Obj("fill", 0, 0, gauge.transform).AddComponent<Image>();
            fill.fillAmount = 0;
            SpeedometerMinigame10 speedometer = gauge.AddComponent<SpeedometerMinigame10>();
            speedometer.spinSpeedDelta = 20;

            Scene16minigame10 game = Obj("Scene16minigame10").AddComponent<Scene16minigame10>();
            game.actor = actor;
            game.speedometer = speedometer;
            game.slider = Obj("progressBar", 0, 4.5f).AddComponent<Slider>();
            game.waves1 = RiverEmission("waves1", actor.transform);
            game.waves2 = RiverEmission("waves2", actor.transform);
            game.waves3 = Particles("waves3", actor.transform, false);
            game.spray1 = RiverEmission("spray1", actor.transform);
            game.spray2 = RiverEmission("spray2", actor.transform);
            PauseAndRestart(game.ResetProgress);
        }

        // ---- Scene16: the waterfall ----

        static void Scene16()
        {
            Transform cam = MainCamera(5).transform;
            Animator doge = Animated(Obj("doge", 12, -1), Loops("drop"));
            Animator parachute = Animated(Obj("parachute", 12, 2), Loops("predrop"));
            GameObject rope = Obj("parachuteRope", 0, 0.5f, doge.transform);
            rope.AddComponent<LineRenderer>().positionCount = 2;
            rope.AddComponent<Rope>().node = parachute.transform;
            Scene16Controller c = Obj("Scene16Controller").AddComponent<Scene16Controller>();
            c.mainCam = cam;
            c.doge = doge.transform;
            c.dogeAnim = doge;
            c.parachute = parachute;
            c.water1 = Particles("water1");
            c.water2 = Particles("water2");
        }

        // ---- Scene17minigame11: cutting the ropes ----

        static void Scene17minigame11()
        {
            PauseAndRestart();
            MainCamera(5);
            // Romeo hangs from two ropes; straight below is the platform, to the left the mushroom, which stands
            // half a unit higher over the platform's end: every fall from the swing lands on one of them.
            GameObject actor = Obj("actor");
            actor.AddComponent<Rigidbody2D>();
            actor.AddComponent<BoxCollider2D>();
            GameObject romeo = Obj("romeo", 0, 0, actor.transform);
            romeo.AddComponent<MeshRenderer>();
            Animated(romeo, new AnimatorMap().Add("hang").Add("fly", 1, "hang").Add("down", 0.5f, "hang").Add("stand").Add("talk").Add("walk")
                .OnTrigger("fly", "fly").OnTrigger("down", "down").OnTrigger("talk", "talk").OnTrigger("walk", "walk")
                .When(a => a.GetBool("onPlatform"), "stand", "hang"));
            Scene17Actor dog = actor.AddComponent<Scene17Actor>();
            GameObject platform = Obj("platform", 3.5f, -3.5f, null, "platform");
            Box(platform, 11, 1);
            Box(Obj("mushroom", -5, -3, null, "mushroom"), 8, 1, true);
            // Where a swipe starts and ends: left to top crosses the left rope, right to top the right one.
            Obj("left", -4, 0); Obj("top", 0, 2.5f); Obj("right", 4, 0);

            GameObject hand = Obj("hand", 0, 0, Obj("tipHand", 0, 1).transform);
            Animated(hand, Loops("slide"));
            hand.SetActive(false);
            GameObject game = Obj("Scene17minigame11");
            RuntimeRope ropes = game.AddComponent<RuntimeRope>();
            ropes.actor = actor.GetComponent<Rigidbody2D>();
            ropes.anchors = new[] { Obj("leftAnchor", -3, 3).transform, Obj("rightAnchor", 3, 3).transform };
            Scene17minigame11 c = game.AddComponent<Scene17minigame11>();
            c.actor = dog;
            c.ropesCount = 2;
            c.platformHighlight = Particles("platformLights", platform.transform, false);
            c.ropeCutter = Obj("ropeCutter").AddComponent<RopeCutter>();
            c.tipHand = hand.transform.parent.gameObject.AddComponent<TipHand>();
            // A vine that holds the platform up.
            GameObject vine = Obj("vine", 5, 5);
            vine.AddComponent<LineRenderer>().positionCount = 2;
            vine.AddComponent<LineRender>().node = platform.transform;
        }
    }
}
