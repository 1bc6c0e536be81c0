/*
 * Drives the Scene18 jungle minigames: a walk scene and a scratch scene that hand control back and
 * forth, and the eraser minigame. Two static fields, SceneIndexSaver.sceneIndex and
 * SceneIndexSaver.CurrentStage, choose which stage a scene opens with and are advanced by it. Each
 * test sets them before constructing its Play, because the scene reads them when it loads.
 * GameManager.Instance.ObstacleCountScene18 counts the obstacles that remain, so the tests read it
 * between steps to see which taps really cleared something.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Stage = SceneIndexSaver.Stage;

namespace Tests
{
    public class JungleTests
    {
        /// <summary>
        /// Looks only at lines logged after index from, so sounds from earlier steps cannot satisfy
        /// the check.
        /// </summary>
        static bool Heard(Play play, int from, string text) => play.Lines.Skip(from).Any(l => l.Contains(text));
        static int Count => GameManager.Instance.ObstacleCountScene18;
        /// <summary>
        /// GameObject.Find returns null for a missing name, so this throws rather than returning
        /// false when the object is absent.
        /// </summary>
        static bool Shown(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;

        [Fact]
        public void AWalkLeadsToStageFourWhoseTwoObstaclesTapsClearIntoTheNextWalk()
        {
            // Starting from stage5_walkIn with sceneIndex 4 makes the walk open the fourth scratch
            // stage instead of the first.
            SceneIndexSaver.sceneIndex = 4;
            SceneIndexSaver.CurrentStage = Stage.stage5_walkIn;
            var play = new Play("Scene18minigame12walk").Do("wait 4");
            // Taken before the taps, so the Heard check below judges only these four steps.
            int before = play.Lines.Count;
            // The brick's turn comes after the liana; a tap on empty space and a liana without the knife do nothing.
            play.Do("tap brick1", "tap backdrop4", "tap lian1", "wait 0.5");
            Assert.False(Heard(play, before, "stone") || Heard(play, before, "grass"));
            // After the knife is picked, the liana clears first, and only then do the two taps
            // break the brick.
            play.Do("click knife", "tap lian1", "wait 0.5", "tap brick1", "tap brick1", "wait 6");
            // The walk scene is logged twice after the clearing: it loads, plays jungle8, loads
            // itself again and plays jungle9, which leaves the stage at stage6_walkOut.
            play.Saw("audio jungle7", "scene Scene18minigame12scratch", "audio clearing4", "audio pbr-28", "log Grasslian1",
                "audio pbr-30", "scene Scene18minigame12walk", "audio jungle8", "scene Scene18minigame12walk", "audio jungle9");
            Assert.Equal(Stage.stage6_walkOut, SceneIndexSaver.CurrentStage);
        }

        [Fact]
        public void StageOneClearsLianasOneAtATimeThenBricksAndStonePilesInTurn()
        {
            SceneIndexSaver.sceneIndex = 1;
            // The second liana is tapped while the first one is still being cut, so the expected
            // count drops by only one.
            var play = new Play("Scene18minigame12scratch").Do("wait 0.5", "click knife", "tap lian1", "tap lian2", "wait 0.5");
            Assert.Equal(9, Count);
            // No Grasslian2 line shows that the early tap on lian2 was dropped and not queued.
            Assert.Equal(-1, play.Index("log Grasslian2"));
            // Tapping lian1 again clears nothing; lian2, lian3 and lian4 take the count from 9 to
            // 6.
            play.Do("tap lian1", "tap lian2", "wait 0.3", "tap lian3", "wait 0.3", "tap lian4", "wait 0.3");
            Assert.Equal(6, Count);
            // brick2 is out of turn while brick1 still stands, so the count stays 6.
            play.Do("tap brick2", "tap brick2", "wait 1");
            Assert.Equal(6, Count);
            // Two taps per brick, in order 1, 2, 3, take the count from 6 to 3.
            foreach (string b in new[] { "brick1", "brick2", "brick3" }) play.Do("tap " + b, "tap " + b, "wait 0.7");
            Assert.Equal(3, Count);
            // One tap on a stone pile is not enough, so the count stays 3.
            play.Do("tap stones1", "wait 1.2");
            Assert.Equal(3, Count);
            play.Do("tap stones1", "wait 1.2", "tap stones2", "tap stones2", "wait 1.2", "tap stones3", "tap stones3", "wait 3");
            play.Saw("audio clearing1", "audio pbr-28", "log Grasslian1", "log Grasslian2", "log Grasslian4", "audio pbr-30",
                "audio pbr-29", "scene Scene18minigame12walk");
            // Clearing stage one moves sceneIndex from 1 to 2 for the next visit.
            Assert.Equal(2, SceneIndexSaver.sceneIndex);
        }

        [Fact]
        public void TheWalkCyclesItsStagesOverTwoVisitsAndTheSkipButtonGoesStraightOn()
        {
            SceneIndexSaver.CurrentStage = Stage.stage1_walkIn;
            var play = new Play("Scene18minigame12walk").Do("wait 7");
            play.Saw("audio jungle1", "audio pbn-21", "audio pbr-19", "audio pbn-22", "scene Scene18minigame12scratch");
            Assert.Equal(Stage.stage1_walkOut, SceneIndexSaver.CurrentStage);

            // On the second visit the walk starts from stage1_walkOut, loads itself again for the
            // next stage, and the skip button goes to the scratch scene at once.
            play = new Play("Scene18minigame12walk").Do("wait 3.2", "click skipButton", "wait 0.1");
            play.Saw("audio jungle2", "scene Scene18minigame12walk", "audio jungle3", "scene Scene18minigame12scratch");
            // About 3.3 s of waits have passed, so the scratch scene was reached through the skip
            // and not by waiting.
            Assert.True(Time.time < 3.5f);
            Assert.Equal(Stage.stage2_walkOut, SceneIndexSaver.CurrentStage);
        }

        [Fact]
        public void TheLastWalkSavesAndEndsOnTheMapOrInScene19AfterTheRopes()
        {
            SceneIndexSaver.CurrentStage = Stage.stage7_walkOut;
            // At stage7_walkOut the skip button is removed, so the click finds no object and the
            // walk goes on to the map.
            var play = new Play("Scene18minigame12walk").Do("wait 1", "click skipButton", "wait 3");
            play.Saw("audio jungle12", "no object skipButton", "scene Scene14map");
            // The last walk stores FinalScene1, key 10 and LevelComplite 10 before the map opens.
            Assert.True(PlayerPrefs.GetInt("FinalScene1") == 1 && PlayerPrefs.GetInt("10") == 1 && PlayerPrefs.GetInt("LevelComplite") == 10);
            Assert.Equal(Stage.stage7_walkOut, SceneIndexSaver.CurrentStage);

            SceneIndexSaver.sceneIndex = 7;
            // With FinalScene2 set, the same walk goes to Scene19 and resets both the stage and
            // sceneIndex to their first values.
            play = new Play("Scene18minigame12walk").Do("pref FinalScene2 1", "wait 4");
            play.Saw("audio jungle12", "scene Scene19");
            Assert.Equal(Stage.stage1_walkIn, SceneIndexSaver.CurrentStage);
            Assert.Equal(1, SceneIndexSaver.sceneIndex);
        }

        [Fact]
        public void TheEraserClearsEachCoverWithItsToolOnlyPastThePercent()
        {
            SceneIndexSaver.sceneIndex = 2;
            // With sceneIndex 2 the eraser opens on the cover that the maul cannot clear.
            var play = new Play("EraserMiniGame11").Do("wait 3", "click maul");
            int before = play.Lines.Count;
            play.Do("swipe dust1b1 dust1b5");
            Assert.True(Heard(play, before, "audio pbr-21") && Shown("dust1"));
            // The wrong tool's hint plays once for the press, not on every step of the rub.
            Assert.Single(play.Lines.Skip(before), l => l.Contains("audio pbr-21"));
            // A 0.2 s hold with the right tool leaves dust1 visible, because too little of the
            // cover has been rubbed.
            play.Do("click knife", "hold dust1 0.2");
            Assert.True(Shown("dust1"));
            // The swipe across dust1a1 to dust1a5 rubs past the percent, so the cover hides and
            // hint2 and backdrop2 show.
            play.Do("swipe dust1a1 dust1a5", "wait 3");
            Assert.False(Shown("dust1"));
            Assert.NotNull(GameObject.Find("hint2"));
            Assert.NotNull(GameObject.Find("backdrop2"));
            play.Do("click maul", "swipe dust2c1 dust2c5");
            Assert.False(Shown("dust2"));
        }
    }
}
