// The jungle walk (Scene18minigame12walk), the jungle clearing (Scene18minigame12scratch) and the
// dust erasing (EraserMiniGame11, a scene of its own).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Eraser = EraserMiniGame11;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>
        /// Makes a named object whose Button calls the given action on every click.
        /// </summary>
        static GameObject UIButton(string name, UnityAction click)
        {
            GameObject go = Obj(name);
            go.AddComponent<Button>().onClick.AddListener(click);
            return go;
        }

        /// <summary>A tool button, tagged with its tool, that hands itself to ToolsController.ChooseTool.</summary>
        static GameObject ToolButton(string tool, ToolsController kit)
        {
            // The lambda captures go, so ChooseTool receives this very button. The tool name
            // serves as both the object's name and its tag.
            GameObject go = Obj(tool, 0, 0, null, tool);
            go.AddComponent<Button>().onClick.AddListener(() => kit.ChooseTool(go));
            return go;
        }

        /// <summary>Backdrops shown by the scripts, each with its sound when one is named.</summary>
        static List<GameObject> Backdrops(int count, string sound = null)
        {
            var list = new List<GameObject>();
            // Backdrops are numbered from 1, so list index 0 holds backdrop1. With sound "jungle",
            // backdrop3's soundName is "jungle3".
            for (int i = 1; i <= count; i++)
            {
                GameObject b = Obj("backdrop" + i);
                if (sound != null) b.AddComponent<BackgroundSoundsChooser>().soundName = sound + i;
                // Every backdrop starts inactive.
                b.SetActive(false);
                list.Add(b);
            }
            return list;
        }

        /// <summary>
        /// Bianca and Barney share this map: walk and talk loop, and the exit trigger returns to
        /// idle.
        /// </summary>
        static AnimatorMap Walker() => Loops("walk", "talk").OnTrigger("exit", "idle");

        // ---- Scene18minigame12walk: the pair walks between the clearings ----

        static void Scene18minigame12walk()
        {
            MainCamera(5);
            BackgroundChooser c = Obj("BackgroundChooser").AddComponent<BackgroundChooser>();
            c.backgrounds = Backdrops(12, "jungle").ToArray();
            // These are nine way points, wayPoint0 to wayPoint8, all at y -2; the length of x sets
            // the length of the array.
            float[] x = { -12, -9, -10, 0, -1, -2, 0, 9, 8 };
            c.wayPoints = new Transform[x.Length];
            for (int i = 0; i < x.Length; i++) c.wayPoints[i] = Obj("wayPoint" + i, x[i], -2).transform;
            c.biankaAnimator = Animated(Obj("bianca"), Walker());
            c.barneyAnimator = Animated(Obj("barney"), Walker());
            // The transforms are taken from the animators, so bianca and biankaAnimator always sit
            // on the same object, and the same holds for Barney.
            c.bianca = c.biankaAnimator.transform;
            c.barney = c.barneyAnimator.transform;
            c.skipButton = UIButton("skipButton", c.SceneBackgroundSeceltorFast);
        }

        // ---- Scene18minigame12scratch: each stage's obstacles under its backdrop: lianas, then bricks, then stone piles ----

        static void Scene18minigame12scratch()
        {
            PauseAndRestart();
            MainCamera(5);
            ToolsController kit = Obj("tools").AddComponent<ToolsController>();
            GameObject knife = ToolButton("knife", kit);
            // The knife button starts hidden; every stage's SoundHelp holds this same knife.
            knife.SetActive(false);
            Scene12Controller c = Obj("Scene12Controller").AddComponent<Scene12Controller>();
            c.toolChooser = kit;
            c.bianka = Animated(Obj("bianka", -3, -4), Loops("walk")).gameObject;
            c.barni = Animated(Obj("barni", 3, -4), Loops("walk")).gameObject;
            c.arrows = Obj("arrow", 7, -4, null, "arrow");
            c.arrows.AddComponent<ArrowScript>();
            Box(c.arrows, 1, 1);
            // The arrow gets a 1 by 1 box and the "arrow" tag, and it starts inactive.
            c.arrows.SetActive(false);
            // The grass object becomes a prefab with a ParticleSystem, and every lian receives it
            // as its particle.
            GameObject grass = Host.Prefab(Obj("Grass"));
            grass.AddComponent<ParticleSystem>();
            c.background = Backdrops(6, "clearing");
            // There is one count per stage, matching the six backdrops; a longer array would index
            // past the list.
            int[] counts = { 10, 18, 11, 2, 27, 22 };
            for (int s = 0; s < counts.Length; s++)
            {
                Transform b = c.background[s].transform;
                // Each stage's obstacles are split into thirds. Lians take the rounded-up third
                // and bricks the next, and stones take the rest. For n = 10 that gives 4 lians, 3
                // bricks and 3 stones; for n = 2 it gives 1, 1 and 0; for n = 27 it gives 9, 9 and
                // 9.
                int n = counts[s], lians = (n + 2) / 3, bricks = (n + 1) / 3;
                SoundHelp help = b.gameObject.AddComponent<SoundHelp>();
                help.knife = knife;
                help.lian = n;
                help.brick = n - lians;
                // rocks is -1 when a stage has no stones. For n = 2, 1 + 1 is not below 2, so
                // rocks is -1; for n = 10 it is 3.
                help.rocks = lians + bricks < n ? n - lians - bricks : -1;
                BushController bush = Obj("bush", 0, 4, b).AddComponent<BushController>();
                // The bush's count equals the bricks plus stones, which is n - lians, 6 for n =
                // 10.
                bush.obstacleCountToOff = n - lians;
                bush.mooveTo = 12;
                for (int i = 0; i < n; i++)
                {
                    // Obstacles fill rows of nine from x -7.2 to 7.2 in steps of 1.8, and each row
                    // drops 2 from y 2.5 through integer division. For example, i = 10 lands at
                    // (-5.4, 0.5), and 27 obstacles fill rows at 2.5, 0.5 and -1.5.
                    GameObject o = Obj("", -7.2f + i % 9 * 1.8f, 2.5f - i / 9 * 2, b);
                    if (i < lians)
                    {
                        // Names are numbered from 1 within each kind, so the first brick is brick1
                        // whatever its index i is.
                        o.name = "lian" + (i + 1);
                        o.AddComponent<LianSpecialEdition>();
                        Lian lian = o.AddComponent<Lian>();
                        lian.scene12 = c;
                        lian.particle = grass;
                        lian.particlePos = new Transform[3];
                        // Three particle points are placed at local heights 0.6, 0 and -0.6 on the
                        // lian.
                        for (int k = 0; k < 3; k++) lian.particlePos[k] = Obj("point" + k, 0, 0.6f - k * 0.6f, o.transform).transform;
                        Box(o, 1, 1.6f);
                    }
                    else if (i < lians + bricks)
                    {
                        o.name = "brick" + (i - lians + 1);
                        Brick brick = o.AddComponent<Brick>();
                        // obstacleCountToOn counts the obstacles from this one to the end. For n =
                        // 10 the first brick (i = 4) gets 6, which equals the bush's count, and
                        // the last brick gets 4.
                        brick.obstacleCountToOn = n - i;
                        brick.cloud = Particles("cloud", o.transform);
                        brick.cloud2 = Particles("cloud2", o.transform);
                        brick.hit = Obj("crack", 0, 0, o.transform).AddComponent<SpriteRenderer>();
                        brick.hit.enabled = false;
                        brick.brickParts = new[] { Obj("part1", -0.2f, 0, o.transform).transform, Obj("part2", 0.2f, 0, o.transform).transform };
                        Animated(o, new AnimatorMap().Add("idle").Add("destroy", 0.5f).OnTrigger("destroy", "destroy"));
                        // Brick and stone boxes start disabled, while lian boxes start enabled.
                        Box(o, 1, 1).enabled = false;
                    }
                    else
                    {
                        o.name = "stones" + (i - lians - bricks + 1);
                        StonesPile pile = o.AddComponent<StonesPile>();
                        // The same count is used for stones; for n = 10 the first stone (i = 7)
                        // gets 3.
                        pile.obstacleCountToOn = n - i;
                        o.AddComponent<SpriteRenderer>();
                        pile.parts = new GameObject[4];
                        for (int k = 0; k < 4; k++) pile.parts[k] = Obj("stone" + k, 0, 0, o.transform).AddComponent<SpriteRenderer>().gameObject;
                        pile.rocks1 = Particles("rocks1", o.transform);
                        pile.rocks2 = new[] { Particles("rocks2", o.transform), Particles("rocks3", o.transform) };
                        Box(o, 1, 1).enabled = false;
                    }
                }
            }
        }

        // ---- EraserMiniGame11: two covered objects a stage, each with a 3x5 grid of check colliders (dust1a1 .. dust1c5) ----

        static void EraserMiniGame11()
        {
            PauseAndRestart();
            MainCamera(5);
            ToolsController kit = Obj("tools").AddComponent<ToolsController>();
            ToolButton("knife", kit);
            ToolButton("maul", kit);
            Obj("InputManager").AddComponent<InputManager>();
            MaskCameraGame11 mask = Obj("MaskCameraGame11").AddComponent<MaskCameraGame11>();
            mask.knifeParticles.Add(Particles("chips"));
            mask.maulParticles.Add(Particles("crumbs"));
            Obj("CleaningGame11").AddComponent<CleaningGame11>().toolsController = kit;
            Eraser game = Obj("EraserMiniGame11").AddComponent<Eraser>();
            game.paintMaterial = new Material();
            // These six backdrops have no sounds, and each one becomes a stage.
            game.background = Backdrops(6);
            var stages = new List<Eraser.Data>();
            foreach (GameObject b in game.background)
            {
                var data = new Eraser.Data();
                var checks = new MaskCameraGame11.StageColliders();
                for (int k = 1; k <= 2; k++)
                {
                    // The first dust sits at x -4 and is tagged for the knife; the second sits at
                    // x 4 and is tagged for the maul.
                    GameObject dust = Obj("dust" + k, k == 1 ? -4 : 4, 0, b.transform, k == 1 ? "knifeObstacle" : "maulObstacle");
                    dust.AddComponent<SpriteRenderer>();
                    Box(dust, 4, 1.8f);
                    Obj("hint" + k, 0, 1.5f, dust.transform).SetActive(false);
                    var spots = new MaskCameraGame11.ObjectColliders();
                    for (int r = 0; r < 3; r++)
                        for (int col = 0; col < 5; col++)
                            spots.colliders.Add(Box(Obj(dust.name + "abc"[r] + (col + 1), -1.6f + col * 0.8f, 0.6f - r * 0.6f, dust.transform), 0.8f, 0.6f));
                    data.topObjects.Add(dust);
                    checks.objects.Add(spots);
                }
                // stages and coralColiders are filled in the same loop, so index i of each
                // describes backdrop i + 1.
                stages.Add(data);
                mask.coralColiders.Add(checks);
            }
            // The stage data is handed to the game through its field named _topObject.
            Serialized(game, "_topObject", stages);
        }
    }
}
