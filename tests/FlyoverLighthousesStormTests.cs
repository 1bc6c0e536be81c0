/*
 * Drives scenes through a Play harness with text commands (wait, tap, click, swipe, pref, prefs)
 * and checks the printed lines and the objects in the scene. The tests cover the Scene5 flyover
 * and its run on through Scene6_1 to Scene7minigame, and the lighthouse-drop minigame in normal
 * and hard mode. They also cover the minigame's drop cooldown, its hidden drop-sound input and the
 * Scene6_2 storm. The helpers read the lit points from the LandingPoint objects and time each tap
 * to the plane's x position.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlyoverLighthousesStormTests
    {
        [Fact]
        public void TheFlyoverShowsTheRuinsLightSlowsDownAndTalksOnToTheLighthouses()
        {
            // Nothing named ruinLight exists one second in, and it appears by the three-second
            // mark.
            var play = new Play("Scene5").Do("wait 1");
            Assert.Null(GameObject.Find("ruinLight"));
            play.Do("wait 2");
            Assert.NotNull(GameObject.Find("ruinLight"));
            play.Do("wait 22");
            play.Saw("scene Scene5", "audio engine", "audio prm-24", "audio mystery", "scene Scene6_1", "audio pbn-9", "audio prm-25",
                "audio Karta", "audio prm-26", "audio pbn-10", "audio prm-27", "audio prm-28", "audio pbn-22", "scene Scene7minigame");
        }

        [Fact]
        public void AParallaxFastEnoughToStepPastTheRuinStillSlowsThere()
        {
            var play = new Play("Scene5").Do("wait 0.1");
            // 13 a second carries the ruin 0.26 a frame, and its steps skip the 0.2 round x 0.
            UnityEngine.Object.FindObjectOfType<FreeParallax>().Speed = 13;
            play.Do("wait 12");
            play.Saw("audio mystery", "scene Scene6_1");
        }

        /// <summary>
        /// Gives the x of every LandingPoint, which the drop tests use as the lit points.
        /// </summary>
        static float[] Lit() => UnityEngine.Object.FindObjectsOfType<LandingPoint>().Select(p => p.transform.position.x).ToArray();

        /// <summary>Waits out the cooldown, then taps once the plane is over a spot the test picks.</summary>
        static void DropWhere(Play play, Func<float, bool> where)
        {
            Transform plane = GameObject.Find("plane").transform;
            play.Do("wait 3");
            // Each 0.02 wait is one frame, so at most 500 of them give up after 10 seconds and tap
            // wherever the plane happens to be.
            for (int i = 0; i < 500 && !where(plane.position.x); i++) play.Do("wait 0.02");
            play.Do("tap plane");
        }

        /// <summary>
        /// The chosen spot is any plane x within 0.2 of the given one: for x = 4, that is from 3.8
        /// to 4.2.
        /// </summary>
        static void DropOn(Play play, float x) => DropWhere(play, px => Math.Abs(px - x) < 0.2f);

        [Fact]
        public void DroppingALighthouseOnEachLitPointWinsTheLighthouses()
        {
            // Won once before: the count under "3" goes up.
            var play = new Play("Scene7minigame").Do("pref 3 1", "wait 1");
            foreach (float x in Lit()) DropOn(play, x);
            play.Do("wait 4", "prefs");
            // A prior count of 1 under key 3 should be printed as 2 after the win.
            play.Saw("audio prm-38", "scene Scene14map", "pref 3 2", "pref LevelComplite 3");
        }

        [Fact]
        public void APointAlreadyFilledDoesNotCountTwice()
        {
            var play = new Play("Scene7minigame").Do("wait 1");
            float[] lit = Lit();
            DropOn(play, lit[0]);
            DropOn(play, lit[0]);
            // Only two distinct points are filled, so no win sound plays, while uiLightHouses
            // still counts all three drops.
            DropOn(play, lit[1]);
            play.Do("wait 3");
            Assert.Equal(-1, play.Index("audio prm-38"));
            Assert.Equal(3, UnityEngine.Object.FindObjectOfType<MiniGame7>().uiLightHouses.Count);
        }

        [Fact]
        public void InHardModeSpendingTheLimitLosesAndRestarts()
        {
            var play = new Play("Scene7minigame", hard: true).Do("wait 1");
            float[] lit = Lit();
            // Each drop waits until the plane is more than 1.5 from every lit point, so all five
            // drops miss.
            for (int i = 0; i < 5; i++) DropWhere(play, px => lit.All(x => Math.Abs(px - x) > 1.5f));
            play.Do("wait 5", "prefs");
            play.Saw("scene Scene7minigame", "audio prm-37", "scene Scene7minigame");
            Assert.Equal(-1, play.Index("pref LevelComplite"));
        }

        [Fact]
        public void InHardModeTheDropThatSpendsTheLimitIsJudgedOnceItHasLanded()
        {
            var play = new Play("Scene7minigame", hard: true).Do("wait 1");
            float[] lit = Lit();
            // Two misses come first, then one drop on each lit point, and the win must be heard
            // exactly once and the loss sound never.
            for (int i = 0; i < 2; i++) DropWhere(play, px => lit.All(x => Math.Abs(px - x) > 1.5f));
            foreach (float x in lit) DropOn(play, x);
            play.Do("wait 4", "prefs");
            play.Saw("audio prm-38", "scene Scene14map", "pref 3 1");
            Assert.Equal(-1, play.Index("audio prm-37"));
            Assert.Single(play.Lines, l => l.Contains("audio prm-38"));
        }

        [Fact]
        public void InHardModeALastDropThatLeavesPointsOpenLosesOnce()
        {
            var play = new Play("Scene7minigame", hard: true).Do("wait 1");
            float[] lit = Lit();
            // Four misses and one hit leave points open, and the loss sound should play exactly
            // once.
            for (int i = 0; i < 4; i++) DropWhere(play, px => lit.All(x => Math.Abs(px - x) > 1.5f));
            DropOn(play, lit[0]);
            play.Do("wait 5");
            play.Saw("audio prm-37", "scene Scene7minigame");
            Assert.Single(play.Lines, l => l.Contains("audio prm-37"));
        }

        [Fact]
        public void ADropInsideTheCooldownDoesNothing()
        {
            // The second click comes one second after the first, inside the cooldown, so it is
            // refused; 2.1 seconds later a click is accepted and the counter goes from 1 to 2.
            var play = new Play("Scene7minigame").Do("wait 1", "click dropButton", "wait 1", "tap plane", "click dropButton");
            MiniGame7 mg7 = UnityEngine.Object.FindObjectOfType<MiniGame7>();
            play.Saw("click dropButton: not clickable");
            Assert.Equal(1, mg7.LightHouseCounter);
            play.Do("wait 2.1", "click dropButton");
            Assert.Equal(2, mg7.LightHouseCounter);
        }

        [Fact]
        public void TwentyPressesThenARightSwipeTurnOnTheDropSound()
        {
            var play = new Play("Scene7minigame").Do("wait 1");
            // Nineteen presses are one short of twenty.
            for (int i = 0; i < 19; i++) play.Do("click bButton");
            // The early swipe starts the count over.
            play.Do("swipe bButton dropButton", "click bButton", "swipe bButton dropButton", "click dropButton");
            for (int i = 0; i < 20; i++) play.Do("click bButton");
            Assert.Equal(-1, play.Index("audio zz"));
            // Only after twenty presses and a swipe, with the cooldown waited out, does the drop
            // play zz.
            play.Do("swipe bButton dropButton", "wait 3", "click dropButton");
            play.Saw("audio zz");
        }

        [Fact]
        public void TheStormStrikesDivesAndTalksOnToTheRunner()
        {
            var play = new Play("Scene6_2").Do("wait 3");
            Assert.Equal(new Vector3(3.62f, -0.1f, 0), GameObject.Find("thunderBolt").transform.position);
            play.Do("wait 15");
            play.Saw("scene Scene6_2", "audio backStormEffect", "audio pbr-3", "audio prm-39", "audio Lightning1", "audio pbn-11",
                "audio prm-40", "audio pbr-4", "scene Scene6_3", "audio prm-41", "audio pbn-12", "audio pbr-5", "audio prm-42",
                "audio pbr-6", "scene Scene8minigame4");
        }
    }
}
