// The plane repair (Scene9minigame) with its tutorial.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    public static partial class Builders
    {
        /// <summary>
        /// Builds five blank sprites named with the given name and an index, for example injure0 to
        /// injure4.
        /// </summary>
        static Sprite[] Blanks(string name) => Enumerable.Range(0, 5).Select(i => Sprite.Blank(name + i)).ToArray();

        /// <summary>The screw and the landing gear: armed by StartAction, mended with the wrench.</summary>
        static ScrewDefect Mechanism(string name, float x, float y, Transform plane, HealthController health)
        {
            // The mechanism is a child of the plane, tagged "mecanism", and its box and its
            // ScrewDefect both start disabled.
            GameObject go = Obj(name, x, y, plane, "mecanism");
            Animated(go, Loops("broke").OnTrigger("exit", "idle"));
            Box(go, 1.2f, 1.2f).enabled = false;
            ScrewDefect s = go.AddComponent<ScrewDefect>();
            s.enabled = false;
            s.healthController = health;
            s.smoke = Particles("smoke", go.transform, false, 20);
            s.thunderbolt = Particles("thunderbolt", go.transform, false);
            // Four taps mend it.
            s.tapsForDie = 4;
            return s;
        }

        // ---- Scene9minigame: the plane repair ----

        static void Scene9minigame()
        {
            PauseAndRestart();
            MainCamera(5).gameObject.AddComponent<BloomOptimized>();

            // Prefabs: index 0 the lightning's fire, index 1 the rock's dent.
            GameObject fire = Host.Prefab(Obj("fireDefect", 0, 0, null, "fire"));
            Box(fire, 1.2f, 1.2f);
            // The fire defect, like the mechanisms, needs four taps.
            FireDefect fd = fire.AddComponent<FireDefect>();
            fd.fire = Particles("fire", fire.transform, false, 20);
            fd.thunderbolt = Particles("thunderbolt", fire.transform, false);
            fd.tapsForDie = 4;

            GameObject rock = Host.Prefab(Obj("rockDefect", 0, 0, null, "hit"));
            Box(rock, 1.2f, 1.2f);
            GameObject injure = Obj("injure", 0, 0, rock.transform);
            injure.AddComponent<SpriteRenderer>();
            Obj("casing", 0, 0, injure.transform).AddComponent<SpriteRenderer>();
            RockHitDefect rd = rock.AddComponent<RockHitDefect>();
            // The angry rock starts at (12, 3) relative to the dent.
            rd.angryRock = Obj("angryRock", 12, 3, rock.transform).transform;
            rd.sparks = Particles("sparks", rock.transform, false);
            // The dent and casing each get five blank frames.
            rd.injure = Blanks("injure");
            rd.casing = Blanks("casing");

            // The plane with its hit points, screw and landing gear.
            GameObject plane = Obj("plane");
            PlaneMinigame9 pm = plane.AddComponent<PlaneMinigame9>();
            var points = new List<Transform>();
            // There are four hit points, alternating above and below the middle; their
            // orderInLayer values are 10 to 13, so each point has its own sorting order.
            float[,] at = { { -3, 1 }, { -1.5f, -1 }, { 1.5f, 1 }, { 3, -1 } };
            for (int i = 0; i < 4; i++)
            {
                GameObject p = Obj("point" + (i + 1), at[i, 0], at[i, 1], plane.transform);
                p.AddComponent<DefectSpawnPoint>().orderInLayer = 10 + i;
                points.Add(p.transform);
            }

            // The panels stand on the UI canvas, which stands at the screen's centre as Unity's overlay canvas does.
            Transform canvas = UI("canvas", Screen.width / 2f, Screen.height / 2f).transform;

            // Health panel: bar full, heart beating once the tutorial ends.
            GameObject health = UI("health", -7, 4, canvas);
            HealthController hc = health.AddComponent<HealthController>();
            hc.healthBar = UI("healthBar", 0, 0, health.transform).AddComponent<Slider>();
            hc.healthBar.value = 1;
            // The cast needs UI to give the object a RectTransform; any other transform would
            // throw InvalidCastException.
            hc.heart = (RectTransform)UI("heart", -1, 0, health.transform).transform;

            ScrewDefect screw = Mechanism("screw", 5, 0, plane.transform, hc);
            ScrewDefect gear = Mechanism("gear", 0, -2.5f, plane.transform, hc);

            GameObject scripts = Obj("scripts", 0, 0, null, "scripts");
            DefectSpawner ds = scripts.AddComponent<DefectSpawner>();
            ds.healthController = hc;
            ds.defects = new List<GameObject> { fire, rock };
            ds.screwDefect = screw;
            ds.landingGearDefect = gear;
            // The screw and the gear point to the same spawner that holds them, so the links run
            // both ways.
            screw.defectSpawner = gear.defectSpawner = ds;
            ds.hitPoints = points;
            // The list of bad hit points starts empty.
            ds.badhitPonts = new List<Transform>();
            ds.planeMinigame9 = pm;
            // Defects come on a timer of 10 to 30, with 2 at a time and 1 to 3 injury each.
            ds.minTimer = 10;
            ds.maxTimer = 30;
            ds.spawnCount = 2;
            ds.injuryPerSpawnMin = 1;
            ds.injuryPerSpawnMax = 3;
            SpeedCalculator speed = scripts.AddComponent<SpeedCalculator>();

            // Romeo flies to the damage; his contact point is where he mends it.
            GameObject dog = Obj("dog", -6, -3);
            Animated(dog, Loops("fire", "hammer", "kluch").OnTrigger("exit", "idle"));
            FlyingDogBehaviour fdb = dog.AddComponent<FlyingDogBehaviour>();
            fdb.speedCalculator = speed;
            // The contact point sits at (1.5, 0.6) from the dog, ahead of it and a little above.
            fdb.contactPoint = Obj("contactPoint", 1.5f, 0.6f, dog.transform).transform;
            fdb.foam = Particles("foam", dog.transform, false);

            // The tool panel: a button per tool, locked until the tutorial opens it, and its highlight.
            GameObject tools = UI("tools", 8, 0, canvas);
            ToolChooser tc = tools.AddComponent<ToolChooser>();
            var buttons = new List<GameObject>();
            foreach (string t in new[] { "hammer", "wrench", "extinguisher" })
            {
                // The y position uses the count before the Add, which gives 3 for the hammer, 0
                // for the wrench and -3 for the extinguisher. These buttons have no parent, and
                // each is tagged with its tool.
                GameObject b = UI(t, 7.5f, 3 - 3 * buttons.Count, null, t);
                b.AddComponent<Button>().interactable = false;
                buttons.Add(b);
            }
            // Each button gets an inactive child named after it with "On" added, such as hammerOn;
            // buttonImage keeps the same order as buttons.
            tc.buttonImage = buttons.Select(b => { GameObject on = UI(b.name + "On", 0, 0, b.transform); on.SetActive(false); return on; }).ToArray();

            TapController tap = scripts.AddComponent<TapController>();
            tap.toolChooser = tc;
            tap.dogTransform = dog.transform;
            tap.speedCalculator = speed;
            tap.dog = fdb;

            GameObject hand = Obj("hand", 0, -4);
            Animated(Obj("handSprite", 0, 0, hand.transform), Loops("idle", "point"));
            TutorialScene9 tut = Obj("tutorial").AddComponent<TutorialScene9>();
            tut.healthController = hc;
            tut.hammer = buttons[0];
            tut.wrench = buttons[1];
            tut.extinguisher = buttons[2];
            tut.screw = screw.transform;
            tut.defectSpawner = ds;
            tut.hand = hand.transform;

            // The buttons' listeners: choose the tool, and in the tutorial point at the damage.
            System.Action[] stages = { tut.Stage2, tut.Stage6, tut.Stage4 };
            for (int i = 0; i < 3; i++)
            {
                // The button and stage are copied into locals because the loop variable i is
                // shared by all iterations. A lambda that read buttons[i] would see i = 3 after
                // the loop and throw.
                GameObject b = buttons[i];
                System.Action stage = stages[i];
                // The tool is chosen first, and then the tutorial stage runs.
                b.GetComponent<Button>().onClick.AddListener(() => { tc.ChoosTool(b); stage(); });
            }
        }
    }
}
