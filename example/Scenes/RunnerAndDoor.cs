// The runner (Scene8minigame4) and the door (Scene8minigame4door).
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>A jump's two clips: up by height, then back down to the run.</summary>
        static AnimatorMap Jump(AnimatorMap map, string name, float time, float height) =>
            map.Add(name, time, name + "Land", new Vector3(0, height)).Add(name + "Land", time, "run", new Vector3(0, -height));

        static GameObject Obstacle(string name, float height)
        {
            // Obstacles are tagged "Obstacle" and are returned as prefabs.
            GameObject go = Obj(name, 0, 0, null, "Obstacle");
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(1, height);
            // The offset is half the height, so the trigger rises from the pivot. The box's 2.5
            // height spans 0 to 2.5.
            box.offset = new Vector2(0, height / 2);
            go.AddComponent<Scene8Obstacle>();
            return Host.Prefab(go);
        }

        // ---- Scene8minigame4: the dog runs, taps jump the obstacles ----

        static void Scene8minigame4()
        {
            PauseAndRestart();
            MainCamera(5);
            // The dog's pivot is at its feet; the jump's ray starts 2 above it.
            GameObject romeo = Obj("romeo", -5, -3);
            BoxCollider2D body = romeo.AddComponent<BoxCollider2D>();
            body.size = new Vector2(1.5f, 1.5f);
            // Half the 1.5 height, so the body box also starts at the feet.
            body.offset = new Vector2(0, 0.75f);
            // The jump state picks the high or the low clip by jumpIndex; the crash clip ends with ActorStandUp.
            AnimatorMap map = new AnimatorMap().Add("idle").Add("talk").Add("run", 0.5f, null, default, (0.25f, "PlayFootStep"))
                .Add("jump", 0).Add("crash", 1.2f, "idle", default, (0f, "BoxHit"), (1.2f, "ActorStandUp"))
                .OnTrigger("talk", "talk").OnTrigger("exit", "idle", "talk").OnTrigger("jump", "jump", "run").OnTrigger("crash", "crash", "run")
                .When(a => a.GetBool("run"), "run", "idle").When(a => !a.GetBool("run"), "idle", "run")
                .When(a => a.GetInteger("jumpIndex") >= 3, "highJump", "jump").When(a => a.GetInteger("jumpIndex") < 3, "lowJump", "jump");
            // With jumpIndex 3 or more, the highJump clip rises 3 over 0.4 and highJumpLand falls
            // back over 0.4 into run; below 3, lowJump rises 1.5 over 0.3 each way.
            Animated(romeo, Jump(Jump(map, "highJump", 0.4f, 3), "lowJump", 0.3f, 1.5f));
            Scene8Actor actor = romeo.AddComponent<Scene8Actor>();
            actor.jumpAllowDistanceMin = 1;
            // Jumps are allowed between 1 and 5.
            actor.jumpAllowDistanceMax = 5;
            actor.doorWaypoint = Obj("doorWaypoint", 2, -3).transform;

            GameObject background = Obj("background", 0, 0, null, "parallax");
            ScrollingBackgroundSpecialEdition scrolling = background.AddComponent<ScrollingBackgroundSpecialEdition>();
            scrolling.backgroundSize = 19.2f;
            scrolling.speed = 6;
            // The second layer starts 19.2 along, exactly one backgroundSize, so it begins where
            // the first ends.
            scrolling.layers = new[] { Obj("layer1", 0, 0, background.transform).transform, Obj("layer2", 19.2f, 0, background.transform).transform };
            scrolling.startPart = Obj("startPiece", 0, 0, background.transform);
            // The end piece is not a child of the background and starts inactive.
            scrolling.endPart = Obj("endPiece", 0, 0);
            scrolling.endPart.SetActive(false);

            Scene8minigame4 game = Obj("Scene8minigame4").AddComponent<Scene8minigame4>();
            game.actor = actor;
            game.scrollingBG = scrolling;
            game.slider = Obj("bar", 0, 4).AddComponent<Slider>();
            game.levelDuration = 30;
            // Obstacles spawn at x 12, at the dog's height of -3, every 2 to 4; the level lasts
            // 30.
            game.obstacleSpawnPoint = Obj("obstacleSpawnPoint", 12, -3).transform;
            game.obstaclePrefabs = new[] { Obstacle("box", 2.5f), Obstacle("barrel", 2.2f) };
            game.minObstacleSpawnTime = 2;
            game.maxObstacleSpawnTime = 4;
        }

        // ---- Scene8minigame4door: taps spin the gauge until the door opens ----

        static void Scene8minigame4door()
        {
            PauseAndRestart();
            MainCamera(6.5f, 1.5f, 1);
            GameObject romeo = Animated(Obj("romeo", -3, -2.5f), Loops("walk", "exit", "up")).gameObject;
            romeo.AddComponent<MeshRenderer>();
            Transform door = Obj("door", 0, -1).transform;

            // The gauge's children in the order SpeedometerMinigame10 reads them: the dial, the propeller, the fill.
            GameObject gauge = Obj("gauge", -6, 4);
            Obj("dial", 0, 0, gauge.transform);
            // The propeller is animated with no named clips.
            Animated(Obj("propeller", 0, 0, gauge.transform), Loops());
            Image fill = Obj("gaugeFill", 0, 0, gauge.transform).AddComponent<Image>();
            fill.fillAmount = 0;

            Scene8minigame4door game = Obj("Scene8minigame4door").AddComponent<Scene8minigame4door>();
            // The door game's actor is the same walking Romeo made above.
            game.actor = romeo.AddComponent<Scene8Actor>();
            game.door = door;
            // The knob is a child of the door, 0.6 to its right.
            game.doorKnob = Obj("knob", 0.6f, 0, door).transform;
            game.doorWaypoint = Obj("doorWaypoint", 0.5f, -2.5f).transform;
            game.speedometer = gauge.AddComponent<SpeedometerMinigame10>();
        }
    }
}
