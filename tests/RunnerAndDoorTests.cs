/*
 * Plays the runner minigame and its door scene through Play, which runs wait and tap commands and
 * logs what happens as lines. The checks read that log by position and inspect live components
 * found by object name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RunnerAndDoorTests
    {
        /// <summary>
        /// GameObject.Find returns null for an unknown name, so a renamed object fails here rather
        /// than at the assertion.
        /// </summary>
        static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

        [Fact]
        public void TheRunnerCrashesOnceThenJumpsThroughToTheDoor()
        {
            // No tap: the first obstacle crashes the dog at 9.9 s; then a tap every 0.24 s.
            var play = new Play("Scene8minigame4").Do("wait 11");
            // The loop stops as soon as the door scene is logged, and 400 passes cap the run at 80
            // s of waiting.
            for (int i = 0; i < 400 && play.Index("scene Scene8minigame4door") < 0; i++) play.Do("wait 0.2", "tap romeo");
            play.Saw("scene Scene8minigame4", "audio prm-44", "audio prm-67", "scene Scene8minigame4door");
            int crash = play.Lines.FindIndex(l => l.Contains("] audio hit"));
            // The crash's hit sound must be logged after prm-67 and before the door scene.
            Assert.InRange(crash, play.Index("audio prm-67"), play.Index("scene Scene8minigame4door"));
        }

        [Fact]
        public void TapsJumpOnlyInTheRunHighWhenAnObstacleIsInReach()
        {
            var play = new Play("Scene8minigame4").Do("wait 1", "tap romeo");
            Animator dog = Get<Animator>("romeo");
            Assert.Equal("talk", dog.CurrentState);
            // The taps land at 5 s and 5.1 s.
            play.Do("wait 4", "tap romeo", "wait 0.1", "tap romeo");
            // Nothing ahead: one low jump with its sound; the tap mid-jump is ignored.
            Assert.Equal("lowJump", dog.CurrentState);
            Assert.Single(play.Lines, l => l.Contains("] audio jump"));
            // The first obstacle is in reach: a high jump, silent, over it.
            play.Do("wait 4.2", "tap romeo");
            Assert.Equal("highJump", dog.CurrentState);
            play.Do("wait 1.5");
            // The count is still one, which shows the high jump made no jump sound.
            Assert.Single(play.Lines, l => l.Contains("] audio jump"));
            Assert.DoesNotContain(play.Lines, l => l.Contains("] audio hit"));
        }

        [Fact]
        public void ACrashStopsTheBarScrollsBackAndTheRunResumesAfterTheStandUp()
        {
            // At 10 s the dog has just crashed at 9.9 s.
            var play = new Play("Scene8minigame4").Do("wait 10");
            Scene8Actor dog = Get<Scene8Actor>("romeo");
            Slider bar = Get<Slider>("bar");
            float value = bar.value;
            Assert.True(dog.stopped);
            Assert.True(Get<ScrollingBackgroundSpecialEdition>("background").speed < 0);
            play.Do("wait 1.5");
            Assert.True(dog.stopped);
            Assert.Equal(value, bar.value);
            // The crash clip's ActorStandUp at 11.1 s, then a second's pause.
            play.Do("wait 1.2");
            Assert.False(dog.stopped);
            Assert.True(bar.value > value);
            Assert.Equal("run", Get<Animator>("romeo").CurrentState);
        }

        [Fact]
        public void FastTapsOpenTheDoorAndTheDogLeavesForTheMap()
        {
            var play = new Play("Scene8minigame4door").Do("wait 1");
            // The 45 taps come with no waits between them.
            for (int i = 0; i < 45; i++) play.Do("tap door");
            play.Do("wait 9");
            play.Saw("audio prm-47", "audio door_knob", "audio dver", "audio veter", "scene Scene14map");
            // Finishing the door scene stores these PlayerPrefs values.
            Assert.Equal(4, PlayerPrefs.GetInt("LevelComplite"));
            Assert.Equal(1, PlayerPrefs.GetInt("4"));
        }

        [Fact]
        public void TheGaugeFallsBackWithoutTapsAndSlowTapsNeverOpenTheDoor()
        {
            var play = new Play("Scene8minigame4door").Do("wait 1");
            for (int i = 0; i < 20; i++) play.Do("tap knob");
            SpeedometerMinigame10 gauge = Get<SpeedometerMinigame10>("gauge");
            Assert.Equal(100, gauge.spinSpeed);
            // The last argument compares to one decimal place.
            Assert.Equal(300, Get<Transform>("knob").localEulerAngles.z, 1);
            // A second's grace, then 0.5 a frame down.
            play.Do("wait 2");
            // After one second of grace and one second of decay, the speed lies between 50 and 99.
            Assert.InRange(gauge.spinSpeed, 50, 99);
            play.Do("wait 3");
            Assert.Equal(0, gauge.spinSpeed);
            Assert.Equal(0, Get<Image>("gaugeFill").fillAmount);
            // With one tap every 1.5 s, the decay keeps the gauge near zero.
            for (int i = 0; i < 45; i++) play.Do("tap knob", "wait 1.5");
            Assert.True(gauge.spinSpeed <= 5);
            Assert.DoesNotContain(play.Lines, l => l.Contains("audio dver"));
            // The prompts come every 5 to 8 s while the door is shut.
            Assert.True(play.Lines.Count(l => l.Contains("audio prm-48") || l.Contains("audio prm-49") || l.Contains("audio prm-50")) >= 7);
        }
    }
}
