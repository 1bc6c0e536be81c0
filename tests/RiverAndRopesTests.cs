/*
 * Plays the river minigame, Scene16minigame9, with its side trip to the propeller scene and the
 * drop down the waterfall, and then the rope-cutting scene, Scene17minigame11.
 * GameManager.Instance.Minigame9Progress carries the river bar through the propeller scene and
 * back. The river tests time their waits against the log schedule in the class comment; the rope
 * tests replay fixed cutting sequences and count the chainHolder objects that remain.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RiverAndRopesTests
    {
        // The river: levelDuration 15 s; each visit's first log comes 3.5 s in and reaches the dog at 6.9 s.
        static readonly string[] SpinUp = Enumerable.Repeat("tap actor", 10).ToArray();

        static float Bar() => GameObject.Find("progressBar").GetComponent<Slider>().value;

        [Fact]
        public void TheRiverCrashesSpinsUpReturnsAndDropsDownTheWaterfallToTheMap()
        {
            // The first log reaches the dog at 6.9 s with no jump, so it crashes into the
            // propeller scene, ten taps spin up and return, and one later jump carries the river
            // on to the waterfall and the map.
            var play = new Play("Scene16minigame9").Do("wait 7.5").Do(SpinUp).Do("wait 9.4", "tap actor", "wait 12", "prefs");
            play.Saw("scene Scene16minigame9", "audio river", "audio prm-66", "audio prm-67", "scene Scene16minigame10",
                "audio prm-70", "scene Scene16minigame9", "audio water_landing", "scene Scene16",
                "audio Vodopad", "audio zalet", "scene Scene14map", "pref 8 1", "pref LevelComplite 8");
        }

        [Fact]
        public void TheProgressSurvivesTheTripToThePropellerAndBack()
        {
            var play = new Play("Scene16minigame9").Do("wait 7.5");
            // The bar is kept in GameManager, and about half of the 15 s level has run when the
            // log hits.
            float kept = GameManager.Instance.Minigame9Progress;
            Assert.InRange(kept, 0.4f, 0.5f);
            Assert.Equal(kept, Bar());
            // Taps spin the propeller up, the waves follow it; without taps it falls back.
            var gauge = Object.FindObjectOfType<SpeedometerMinigame10>();
            play.Do("tap actor", "tap actor", "tap actor");
            // Each tap adds 20 to the spin, so three taps give 60, matched by the wave emission
            // and 0.6 animation speed.
            Assert.Equal(60, gauge.spinSpeed);
            Assert.Equal(60, GameObject.Find("waves1").GetComponent<ParticleSystem>().emissionRate);
            Assert.Equal(0.6f, GameObject.Find("actor").GetComponent<Animator>().speed, 3);
            play.Do("wait 3");
            Assert.Equal(0, gauge.spinSpeed);
            Assert.Equal(-1, play.Index("scene Scene16minigame9", 1));
            play.Do(SpinUp).Do("wait 3.1");
            play.Saw("scene Scene16minigame10", "scene Scene16minigame9");
            // Back on the river, the bar has resumed from the kept value and moved less than 0.05.
            Assert.InRange(Bar() - kept, 0, 0.05f);
        }

        [Fact]
        public void AJumpClearsALogAndATapInMidAirIsIgnored()
        {
            // The jump at 6.5 s clears the log due at 6.9 s; the tap 0.2 s later comes in mid-air.
            var play = new Play("Scene16minigame9").Do("wait 6.5", "tap actor", "wait 0.2", "tap actor", "wait 1.5");
            Assert.Single(play.Lines, l => l.Contains("audio jump"));
            Assert.Equal(-1, play.Index("log МОЯ ОСТАНОВОЧКА"));
            play.Saw("audio water_landing");
            // The log has passed behind the actor, and no crash line was logged.
            Assert.True(GameObject.Find("log(Clone)").transform.position.x < GameObject.Find("actor").transform.position.x);
        }

        // The ropes: cutting the left one first swings Romeo over the platform, the right one first over the mushroom.
        static readonly string[] ToPlatform = { "swipe left top", "wait 0.5", "swipe right top" };
        static readonly string[] ToMushroom = { "swipe right top", "wait 0.5", "swipe left top", "wait 4" };

        static int Ropes() => GameObject.FindGameObjectsWithTag("chainHolder").Length;

        [Theory]
        [InlineData(0, "Scene14map")]
        [InlineData(1, "Scene19")]
        public void CuttingTheLeftRopeFirstLandsOnThePlatformAndEnds(int finalScene1, string next)
        {
            // The swipe from mushroom to platform crosses no rope, so both ropes remain.
            var play = new Play("Scene17minigame11").Do("pref FinalScene1 " + finalScene1, "wait 3", "swipe mushroom platform");
            Assert.Equal(2, Ropes());
            play.Do(ToPlatform).Do("wait 1.5");
            Assert.Equal(-2.5f, GameObject.Find("actor").transform.position.y, 1);
            play.Do("wait 12", "prefs");
            play.Saw("audio prm-71", "audio ogonki", "audio prm-73", "audio prm-76", "scene " + next, "pref 9 1", "pref FinalScene2 1");
            // FinalScene1 chooses the next scene, while the platform ending always stores 9 and
            // FinalScene2 and never plays prm-74.
            Assert.Equal(-1, play.Index("audio prm-74"));
        }

        [Fact]
        public void ACutNearTheFarEndOfTheSwingStillLandsOnThePlatform()
        {
            // Cutting the second rope 1.8 s after the first, late in the swing, still lands on the
            // platform.
            var play = new Play("Scene17minigame11").Do("wait 3", "swipe left top", "wait 1.8", "swipe right vine", "wait 3");
            Assert.Equal(0, Ropes());
            play.Saw("audio prm-76");
        }

        [Fact]
        public void AMushroomLandingBringsRomeoBackOnNewRopes()
        {
            var play = new Play("Scene17minigame11").Do("wait 3").Do(ToMushroom);
            play.Saw("audio prm-74", "audio boink", "audio prm-75");
            Assert.Equal(2, Ropes());
            // After a mushroom landing two new ropes hang and the actor is back at the origin.
            Assert.Equal(Vector3.zero, GameObject.Find("actor").transform.position);
            play.Do(ToPlatform).Do("wait 3");
            play.Saw("audio prm-75", "audio prm-76");
        }

        [Fact]
        public void AfterTheThirdBounceOneCutFreesRomeo()
        {
            // Two mushroom rounds and one cut leave one rope.
            var play = new Play("Scene17minigame11").Do("wait 3").Do(ToMushroom).Do(ToMushroom).Do("swipe right top");
            Assert.Equal(1, Ropes());
            play.Do("wait 0.5", "swipe left top", "wait 4", "swipe right top");
            Assert.Equal(0, Ropes());
            play.Do("wait 3");
            // After the third bounce a single cut frees the actor, logs the DEUS EX MACHINA line
            // and ends on the platform.
            play.Saw("log DEUS EX MACHINA", "audio prm-76");
            Assert.Equal(3, play.Lines.Count(l => l.Contains("audio boink")));
        }
    }
}
