/*
 * Exercises the map scene and shared helpers. The map unlocks levels and draws path pieces from
 * the LevelComplite and per-level keys that each test writes with "pref" commands before the scene
 * settles. Other tests check the map's idle motion, the pause panel in Scene3minigame, the single
 * BackMusic player, how the camera fits the screen's shape, and small helper components. Positions
 * are read through GameObject.Find, so every name must exist in the loaded scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MapAndHelpersTests
    {
        static GameObject Get(string name) => GameObject.Find(name);
        static Vector3 At(string name) => Get(name).transform.position;
        static bool Usable(string level) => Get(level).GetComponent<Button>().interactable;
        /// <summary>
        /// Counts the active children of the pathN object, that is, how many pieces of that path
        /// are shown.
        /// </summary>
        static int Shown(int path) => Get("path" + path).transform.Cast<Transform>().Count(p => p.gameObject.activeSelf);

        [Fact]
        public void TheMapOpensTheNextChapterPieceByPieceAndKeepsFinishedOnesOpen()
        {
            // LevelComplite 3 with keys 1 to 3 set marks the first three levels as finished.
            var play = new Play("Scene14map").Do("pref LevelComplite 3", "pref 1 1", "pref 2 1", "pref 3 1", "wait 0.3");
            // At 0.3 s the newest path, path3, shows one piece while path1 already shows all four;
            // by 1.1 s path3 shows four too.
            Assert.Equal(1, Shown(3));
            Assert.True(Usable("level1") && Usable("level2") && Usable("level3"));
            Assert.Equal(4, Shown(1));
            play.Do("wait 0.8");
            Assert.Equal(4, Shown(3));
            // The level3 button's width is no longer 100 once its path is drawn.
            Assert.NotEqual(100, ((RectTransform)Get("level3").transform).sizeDelta.x);
            Assert.False(Usable("level4") || Usable("level9"));
            Assert.Equal(0, Shown(4));
            // level5 is locked, so its click is logged as not clickable, while level3 loads
            // Scene6_2.
            play.Do("click level5", "click level3", "wait 0.1");
            play.Saw("click level5: not clickable", "scene Scene6_2");
        }

        [Fact]
        public void CloudsDriftBackAndForthWavesRunEverySevenSecondsRipplesJitter()
        {
            var play = new Play("Scene14map").Do("wait 0.1");
            float ripple = At("ripple1").x;
            play.Do("wait 0.1");
            // Compared to 3 decimals, so a ripple must move at least about 0.001 in 0.1 s.
            Assert.NotEqual(ripple, At("ripple1").x, 3);
            play.Do("wait 6.5");
            // At 6.7 s wave1 has left -8 while wave2 still rests at -5; a second later wave2 has
            // started.
            Assert.True(At("wave1").x > -8 && At("wave2").x == -5);
            play.Do("wait 1");
            Assert.True(At("wave2").x > -5);
            play.Do("wait 12.2");
            // At about 19.9 s cloud1 lies between -5.01 and -3.99, and cloud2 lies in the same
            // range.
            Assert.InRange(At("cloud1").x + 6, 0.99f, 2.01f);
            Assert.InRange(At("cloud2").x + 2, -3.01f, -1.99f);
            float there = At("cloud1").x;
            play.Do("wait 20");
            // Twenty seconds later cloud1 has moved left by 1 to 2 units, so the clouds drift back
            // the other way.
            Assert.InRange(At("cloud1").x - there, -2.01f, -0.99f);
        }

        static float Bar => Get("bar").GetComponent<Slider>().value;
        static AudioSource Engine => Get("plane").GetComponent<AudioSource>();

        [Fact]
        public void PauseStopsTimeAndSoundUntilTheButtonOrTheBlockerClosesIt()
        {
            var play = new Play("Scene3minigame").Do("wait 4", "click pauseButton", "wait 0.4");
            Assert.True(Get("pausePanel") != null && Get("blocker") != null);
            // A timeScale of 0 freezes the bar, and the engine sound stops too.
            Assert.Equal(0, Time.timeScale);
            Assert.False(Engine.isPlaying);
            float bar = Bar;
            // The tap on the plane while paused neither moves the bar nor plays prm-10.
            play.Do("wait 2", "tap plane");
            Assert.Equal(bar, Bar);
            Assert.Equal(-1, play.Index("audio prm-10"));
            // A second click on the pause button resumes: time runs at 1, the engine plays and the
            // bar grows again.
            play.Do("click pauseButton", "wait 0.4");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Engine.isPlaying && Bar > bar);
            Assert.Null(Get("pausePanel"));
            // Clicking the blocker behind the panel also closes the pause and removes the blocker.
            play.Do("click pauseButton", "wait 0.4", "click blocker", "wait 0.4");
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Get("blocker"));
        }

        [Fact]
        public void PauseThenRestartReloadsKeepsTheTrackAndLeavesTimeRunning()
        {
            var play = new Play("Scene3minigame").Do("wait 4", "click pauseButton", "wait 0.5", "click restartButton", "wait 0.1");
            // Scene3minigame is logged twice, once at the start and once for the restart.
            Assert.Equal(2, play.Lines.Count(l => l.EndsWith("scene Scene3minigame")));
            Assert.Equal(1, Time.timeScale);
            // gameTheme is logged once over both loads, so the restart keeps the running track
            // instead of starting it again.
            Assert.Single(play.Lines, l => l.Contains("audio gameTheme"));
            Assert.True(BackMusic.Instance.GetComponent<AudioSource>().isPlaying);
            play.Do("wait 4");
            Assert.True(Bar > 0);
            play.Saw("scene Scene3minigame", "audio prm-8", "scene Scene3minigame", "audio prm-8");
        }

        [Fact]
        public void OneMusicPlaysEachScenesTrackAndKeepsItWhereASceneHasNone()
        {
            var play = new Play("Scene14map").Do("pref LevelComplite 1", "wait 0.5");
            // A second BackMusic object is made while one already exists.
            var second = new GameObject("BackMusic", typeof(AudioSource)).AddComponent<BackMusic>();
            play.Do("wait 0.1", "click level1", "wait 0.1");
            AudioSource music = BackMusic.Instance.GetComponent<AudioSource>();
            // In Unity a destroyed component compares equal to null, so this shows the newcomer
            // was removed and the first instance kept.
            Assert.True(second == null && BackMusic.Instance != null);
            // Scene4 brings no track of its own, so mapTheme keeps playing after the move.
            Assert.True(music.isPlaying && music.clip.name == "mapTheme");
            play.Saw("audio mapTheme", "scene Scene4");
        }

        [Fact]
        public void MusicOffPlaysNoTrackAndMutes()
        {
            // With music_on 0 no map track is logged, and MusicMute sent to BackMusic sets mute on
            // its AudioSource.
            var play = new Play("Scene14map").Do("pref music_on 0", "wait 0.5", "send BackMusic MusicMute");
            Assert.Equal(-1, play.Index("audio mapTheme"));
            Assert.True(BackMusic.Instance.GetComponent<AudioSource>().mute);
        }

        [Fact]
        public void TheCompanionAppButtonOpensTheStorePage()
        {
            // The click is expected to log an open command for exactly that page address.
            new Play("Scene14map").Do("wait 0.1", "click appButton")
                .Saw("open https://play.google.com/store/apps/details?id=com.ValnoVik.BirthdayParty&hl=ru");
        }

        [Theory]
        [InlineData(1920, 1080, 5, 3.5, 8)]
        [InlineData(1024, 768, 6.6, 5, 6.5)]
        [InlineData(2400, 1080, 4.8, 3.5, 8)]
        public void ScreenFitZoomsByShapeAndMovesTheResizeObjectsOn4To3(int width, int height, float zoom, float skyY, float appX)
        {
            // The width and height set the screen shape: 1920x1080 is 16:9, 1024x768 is 4:3 and
            // 2400x1080 is wider than 16:9.
            new Play("Scene14map", false, width, height).Do("wait 0.1");
            Assert.Equal(zoom, Camera.main.orthographicSize, 3);
            Assert.Equal(skyY, At("sky").y, 3);
            Assert.Equal(appX, At("appButton").x, 3);
            // Only the 4:3 case moves the app button to x 6.5 and scales it to 1.3; the wide cases
            // keep x 8 and scale 1.
            Assert.Equal(appX == 8 ? 1 : 1.3f, Get("appButton").transform.localScale.x, 3);
        }

        [Fact]
        public void TheSceneHelpersMoveTurnFlyOutFollowAndCount()
        {
            var play = new Play("Scene14map").Do("wait 1.1");
            Assert.True(Get("hand").GetComponent<Animation>().isPlaying);
            play.Do("wait 0.9");
            Assert.Equal(-5.8f, At("balloon").x, 2);
            Assert.Equal(1.1f, At("balloon").y, 2);
            // Adding 360 and taking the remainder brings the angle into 0 to 360, so a turn
            // reported as -90 still reads about 270.
            Assert.InRange((Get("windmill").transform.eulerAngles.z + 360) % 360, 269, 271);
            foreach (string line in new[] { "line", "rope" })
                Assert.True(Vector3.Distance(At("balloon") - At(line), Get(line).GetComponent<LineRenderer>().GetPosition(1)) < 0.01f);
            Assert.Equal(Vector3.zero, Get("line").GetComponent<LineRenderer>().GetPosition(0));   // it starts at its own object
            // Two seconds after the start the timer reads 58; after PauseTimer it still reads 58
            // another 1.1 s later.
            Assert.Equal(58, Get("timer").GetComponent<SimpleTimer>().GetCurrentTime(), 1);
            play.Do("send timer PauseTimer", "wait 1.1");
            Assert.Equal(58, Get("timer").GetComponent<SimpleTimer>().GetCurrentTime(), 1);
            Assert.Null(Get("title"));
        }
    }
}
