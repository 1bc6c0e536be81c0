/*
 * Covers two minigame chains. In Scene10 the storm obstacles are tapped away until the parachute
 * scene reaches the map; Scene10_1 is also loaded with the spawner's chance set to 0 so that tests
 * can place single obstacles by hand. The second half flies the water-landing minigame,
 * Scene11minigames, where Land taps the plane down and SteerIntoObstacle picks lanes toward the
 * next river obstacle. Every loop has an iteration cap and an assertion after it, so a scene that
 * stalls fails the test instead of hanging it.
 */
using System.Linq;
using MG6and7;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ParachuteAndWaterLandingTests
    {
        // ---- the parachute ----

        [Fact]
        public void TheParachutePlayedWithTapsFillsTheBarAndOpensTheMap()
        {
            var play = new Play("Scene10");
            // Seeded after the Play is made, so the spawner draws the same obstacle sequence on
            // every run.
            Random.InitState(10);
            play.Do("wait 4");
            // At most 200 rounds of 0.5 s, ending early once the map has been logged.
            for (int i = 0; i < 200 && play.Index("scene Scene14map") < 0; i++)
                play.Do("wait 0.5", "tap tornado", "tap ballLightning", "tap cloud");
            play.Saw("audio backStormEffect", "audio ropeBreak", "scene Scene10_1", "audio prm-64", "audio zalet", "scene Scene14map");
            Assert.Equal(7, PlayerPrefs.GetInt("LevelComplite"));
        }

        /// <summary>Scene10_1 with the spawner's chance at 0, so that only the obstacles a test places come.</summary>
        static Play Calm()
        {
            // The short wait lets the scene's spawner come into being before its chance is set to
            // 0.
            var play = new Play("Scene10_1").Do("wait 0.02");
            GameObject.Find("spawner").GetComponent<ObjectChekerBehaviour2>().spawnChance = 0;
            return play;
        }

        /// <summary>One of the spawner's obstacles (0 tornado, 1 ball lightning, 2 cloud) at x on the dog's row.</summary>
        static GameObject Place(int kind, float x, string name)
        {
            // Copies the spawner's own obstacle prefab, so a placed obstacle behaves like a
            // spawned one.
            GameObject o = Object.Instantiate(GameObject.Find("spawner").GetComponent<ObjectChekerBehaviour2>().badAnimals[kind]);
            o.name = name;
            // Tagged obstacle so it is counted by the FindGameObjectsWithTag check and cleared
            // with the scene's own obstacles.
            o.tag = "obstacle";
            o.transform.position = new Vector3(x, 0, 0);
            return o;
        }

        [Theory]
        [InlineData(0, 3)]
        [InlineData(1, 5)]
        public void AHitCostsProgressScrollsBackAndClearsTheObstacles(int kind, float seconds)
        {
            var play = Calm().Do("wait 6");
            Slider bar = GameObject.Find("slider").GetComponent<Slider>();
            FreeParallax parallax = GameObject.Find("parallax").GetComponent<FreeParallax>();
            GameObject spawner = GameObject.Find("spawner");
            Animator dog = GameObject.Find("dog").GetComponent<Animator>();
            // The far cloud at x 5 is never touched, so its removal later shows that a hit clears
            // every obstacle and not just the one that struck.
            Place(2, 5, "far");
            Place(kind, -6, "hit");
            float before = bar.value;
            play.Do("wait 0.5");
            // The bar gains 1/30 per second and a hit takes back the given seconds; for a tornado,
            // half a second with 3 s lost moves it by (0.5 - 3) / 30, about -0.083.
            Assert.Equal(before + (0.5f - seconds) / 30, bar.value, 3);
            // During the knock-back the background scrolls backwards and spawning is switched off.
            Assert.True(parallax.Speed < 0);
            Assert.False(spawner.activeSelf);
            if (kind == 1) Assert.Equal("flash", dog.CurrentState);
            play.Do("wait 2.5");
            Assert.Empty(GameObject.FindGameObjectsWithTag("obstacle"));
            // Three seconds after the hit the scene is back to speed 120, the spawner runs again
            // and the dog is flying.
            Assert.Equal(120, parallax.Speed, 1);
            Assert.True(spawner.activeSelf);
            Assert.Equal("fly", dog.CurrentState);
        }

        [Fact]
        public void ACloudHoldsTheBarInTheRainUntilTappedAndAnEarlyTapBringsNoRain()
        {
            var play = Calm().Do("wait 2");
            Slider bar = GameObject.Find("slider").GetComponent<Slider>();
            FreeParallax parallax = GameObject.Find("parallax").GetComponent<FreeParallax>();
            Transform rain = GameObject.Find("rain").transform;
            Place(2, 5, "far");
            // A cloud tapped while still far off goes away without rain, so the rain stays at y
            // -8.
            play.Do("tap far", "wait 1");
            Assert.Equal(-8, rain.position.y);

            Place(2, -6, "cloud");
            play.Do("wait 1");
            float held = bar.value;
            // Tapping the slider does not help; the bar holds, the rain is at y 6, scrolling stops
            // and the parachute animator is off.
            play.Do("tap slider", "wait 2");
            Assert.Equal(held, bar.value);
            Assert.Equal(6, rain.position.y);
            Assert.Equal(0, parallax.Speed);
            Assert.Equal("off", GameObject.Find("parachute").GetComponent<Animator>().CurrentState);
            // Tapping the cloud at the dog lifts the rain and brings back progress and speed.
            play.Do("tap cloud", "wait 1");
            Assert.True(bar.value > held);
            Assert.Equal(-8, rain.position.y);
            Assert.Equal(120, parallax.Speed, 1);
            play.Saw("audio zalet", "audio zalet");
        }

        // ---- the water landing ----

        /// <summary>Taps the plane down until it lands.</summary>
        static Play Land(Play play)
        {
            // Starting one line back means a landing sound logged by the last step still counts.
            int from = play.Lines.Count - 1;
            // At most 60 taps spaced 0.5 s apart, about 30 s, before the assertion gives up.
            for (int i = 0; i < 60 && play.Index("audio water_landing", from) < 0; i++) play.Do("tap plane", "wait 0.5");
            Assert.True(play.Index("audio water_landing", from) >= 0);
            return play;
        }

        /// <summary>Steers into the next obstacle on the river until it knocks the plane up.</summary>
        static void SteerIntoObstacle(Play play)
        {
            int from = play.Lines.Count - 1;
            Transform plane = GameObject.Find("plane").transform;
            for (int i = 0; i < 100 && play.Index("audio pbn-18", from) < 0; i++)
            {
                // Takes the first active obstacle with z above 40, which the test treats as the
                // next one on the river.
                ObstaclesOnRiver next = Object.FindObjectsOfType<ObstaclesOnRiver>().FirstOrDefault(o => o.IsActive && o.transform.position.z > 40);
                float dx = next == null ? 0 : next.transform.position.x - plane.position.x;
                // An obstacle more than one unit to the right gives a tap on lane2 and more than
                // one unit to the left a tap on lane0; for example, an obstacle at x 4 with the
                // plane at 0 gives dx 4 and a tap on lane2, while a nearer one just waits.
                play.Do(dx > 1 ? "tap lane2" : dx < -1 ? "tap lane0" : "wait 0.1");
            }
            Assert.True(play.Index("audio pbn-18", from) >= 0);
        }

        [Fact]
        public void TheCabinTalkLeadsToALandingAHitAndTheStormScene()
        {
            var play = new Play("Scene6_4").Do("wait 10");
            play.Saw("audio samolet_vnutri", "audio pbn-13", "audio pbr-7", "audio pbn-14", "audio pbr-8", "scene Scene11minigames", "audio pbn-15", "audio pbn-16");
            SteerIntoObstacle(Land(play));
            // Up to 200 taps one second apart keep the plane climbing until Scene12 loads.
            for (int i = 0; i < 200 && play.Index("scene Scene12") < 0; i++) play.Do("tap plane", "wait 1");
            play.Do("wait 3");
            play.Saw("audio water_landing", "audio pbr-9", "audio pbr-10", "audio pbn-18", "audio water_landing", "scene Scene12",
                "audio say1-6", "audio biankascorp", "audio dogavai", "audio say1-7", "audio barneyscorp", "audio say1-8");
            // Reaching Scene12 stores LevelComplite 6.
            Assert.Equal(6, PlayerPrefs.GetInt("LevelComplite"));
            Assert.Equal("exit", GameObject.Find("barney").GetComponent<Animator>().CurrentState);
        }

        [Fact]
        public void AKnockUpSendsThePlaneUpWithControlsOffUntilThePromptsEnd()
        {
            var play = Land(new Play("Scene11minigames").Do("wait 2.2"));
            SteerIntoObstacle(play);
            Transform rig = GameObject.Find("airplane").transform;
            play.Do("wait 1");
            // While the plane is knocked up the speed bar is removed and the rig hangs between y
            // 25 and 26.
            Assert.Null(GameObject.Find("speedBar"));
            float y = rig.position.y;
            Assert.InRange(y, 25, 26);
            play.Do("tap plane", "wait 0.5");
            Assert.True(rig.position.y > y);
            // Searches for the pbn-16 prompt only after the pbn-18 knock-up line, so an earlier
            // pbn-16 from the cabin talk is not counted.
            int prompt = play.Index("audio pbn-16", play.Index("audio pbn-18"));
            Assert.True(prompt >= 0);
            // Until the prompt has played, taps raise the plane and no prm-70 follows.
            Assert.Equal(-1, play.Index("audio prm-70", prompt));
            play.Do("wait 0.5", "tap plane", "wait 0.5");
            Assert.True(play.Index("audio prm-70", prompt) >= 0);
            // After the prompts, a tap plays prm-70, the rig drops below its hover height and the
            // plane is back at x 0.
            Assert.True(rig.position.y < y);
            Assert.Equal(0, GameObject.Find("plane").transform.position.x, 1);
        }

        [Fact]
        public void TheShoresTreeGrowsInsideItsSegmentAndNoFurther()
        {
            var play = Land(new Play("Scene11minigames").Do("wait 2.2"));
            Transform tree = GameObject.Find("tree").transform;
            // One hundred samples, 0.2 s apart, cover 20 s of the shore going by.
            var scales = Enumerable.Range(0, 100).Select(i => { play.Do("wait 0.2"); return tree.localScale.x; }).ToList();
            Assert.InRange(scales.Min(), 0.01f, 0.99f);
            // Every sampled scale stays at or below 1.001, so the tree never grows past full size
            // while passing through its segment.
            Assert.InRange(scales.Max(), 0.99f, 1.001f);
        }

        [Fact]
        public void TapsBesideThePlaneChangeLanesAndHardModeWantsSwipes()
        {
            var play = Land(new Play("Scene11minigames").Do("wait 2.2"));
            // Hiding the obstacles keeps knock-ups from disturbing the lane positions.
            GameObject.Find("obstacles").SetActive(false);
            Transform plane = GameObject.Find("plane").transform;
            play.Do("tap lane2", "wait 1.6");
            Assert.Equal(4, plane.position.x, 2);
            // Three taps on lane0 from x 4 end at x -4, so the plane stops at the outer lane and
            // does not go further.
            play.Do("tap lane0", "wait 1.6", "tap lane0", "wait 1.6", "tap lane0", "wait 1.6");
            Assert.Equal(-4, plane.position.x, 2);

            // In hard mode a tap on a lane leaves the plane at x 0; only the swipe from the plane
            // to lane2 moves it.
            play = Land(new Play("Scene11minigames", hard: true).Do("wait 2.2"));
            GameObject.Find("obstacles").SetActive(false);
            plane = GameObject.Find("plane").transform;
            play.Do("tap lane2", "wait 1.6");
            Assert.Equal(0, plane.position.x, 2);
            play.Do("swipe plane lane2", "wait 1.6");
            Assert.Equal(4, plane.position.x, 2);
            play.Saw("audio water_landing", "audio pbr-9", "audio pbr-11");
        }
    }
}
