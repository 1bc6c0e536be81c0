/*
 * Tests the Scene3minigame plane, whose taps raise a speed that the bar turns into a take-off, and
 * the photo hunt in Scene4 and Scene4minigame. In the hunt the spawner's goodAnimals list holds
 * the wanted animals, and a good shot removes one from it. Risen polls the scene until an animal
 * of the asked-for kind sits in the shot zone with the camera overlay open, so that the test taps
 * at a moment the game accepts. Several tests read PlayerPrefs keys 1 and 2 and LevelComplite to
 * see which levels were recorded as finished.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PlaneAndPhotoTests
    {
        /// <summary>
        /// A batch of n plane taps passed to Do as one step.
        /// </summary>
        static string[] Taps(int n) => Enumerable.Repeat("tap plane", n).ToArray();

        [Fact]
        public void TapsSpeedThePlaneUpUntilItTakesOffToTheMap()
        {
            var play = new Play("Scene3minigame").Do("wait 2", "tap plane", "wait 2");
            Assert.Equal(-1, play.Index("audio prm-10"));
            // Five quick taps give speed 5, which shows as fill between 0.3 and 0.5, screw speed
            // between 0.5 and 0.6, engine volume 0.125 and drag alpha 0.4.
            play.Do(Taps(5)).Do("wait 0.9");
            var plane = GameObject.Find("plane").GetComponent<PlaneController>();
            Assert.Equal(5, plane.speedControll.Speed);
            Assert.InRange(GameObject.Find("fill").GetComponent<Image>().fillAmount, 0.3f, 0.5f);
            Assert.InRange(GameObject.Find("screw").GetComponent<Animator>().speed, 0.5f, 0.6f);
            Assert.Equal(0.125f, plane.engine.volume, 3);
            Assert.Equal(0.4f, plane.airResistanceSprite.color.a, 3);
            play.Do("wait 2");
            // Two seconds without taps let the speed fall back to 0.
            Assert.Equal(0, plane.speedControll.Speed);
            play.Do(Taps(10)).Do("wait 8");
            play.Saw("audio engine", "audio prm-8", "audio prm-9", "audio prm-10", "log left", "audio pbn-7", "scene Scene14map");
            // The take-off to the map stores key 1 and LevelComplite 1.
            Assert.Equal(1, PlayerPrefs.GetInt("1"));
            Assert.Equal(1, PlayerPrefs.GetInt("LevelComplite"));
        }

        [Fact]
        public void TwoFillsOfTheBarRestartThenTakeOffOnAutopilotOnce()
        {
            // Left alone for 29 s, the bar fills twice, each fill followed by its prompts, and the
            // plane ends up turned round with a negative x scale.
            var play = new Play("Scene3minigame").Do("wait 29");
            play.Saw("audio pbn-4", "audio prm-11", "audio pbn-5", "audio prm-12");
            Assert.True(GameObject.Find("plane").transform.localScale.x < 0);
            // A tap during the climb starts no second take-off.
            play.Do("wait 19.5", "tap plane", "wait 8");
            play.Saw("audio pbn-8", "audio prm-13", "log right", "scene Scene14map");
            // The autopilot take-off uses pbn-8 and the right-hand path, so pbn-7 never plays and
            // right is logged once.
            Assert.Equal(-1, play.Index("audio pbn-7"));
            Assert.Single(play.Lines, l => l.EndsWith("log right"));
            Assert.Equal(1, PlayerPrefs.GetInt("1"));
        }

        [Fact]
        public void HardModeReloadsTheSceneOnTheSecondFill()
        {
            // In hard mode the second fill loads the scene again, so no autopilot line plays and
            // key 1 is never written.
            var play = new Play("Scene3minigame", hard: true).Do("wait 49");
            play.Saw("audio prm-12", "scene Scene3minigame", "audio prm-8");
            Assert.Equal(-1, play.Index("audio pbn-8"));
            Assert.False(PlayerPrefs.HasKey("1"));
        }

        static ObjectChekerBehaviour Spawner => GameObject.Find("spawner").GetComponent<ObjectChekerBehaviour>();
        /// <summary>
        /// An animal is wanted when an object in goodAnimals carries its tag.
        /// </summary>
        static bool Wanted(string tag) => Spawner.goodAnimals.Exists(g => g.CompareTag(tag));

        /// <summary>Waits until the first animal of a kind (wanted or not) is rising in view, with the camera ready; its name.</summary>
        static string Risen(Play play, bool wanted)
        {
            // At most 5000 steps of 0.02 s, about 100 s of play, before giving up.
            for (int i = 0; i < 5000; i++)
            {
                foreach (string a in new[] { "parrot", "monkey", "toucan", "snake", "frog" })
                {
                    GameObject go = GameObject.Find(a);
                    // An enabled collider and y within 0.17 of -1.72, that is between -1.89 and
                    // -1.55, with |x| under 7, mark an animal that has risen in view; the overlay
                    // must be open with no photo on screen.
                    if (go != null && go.GetComponent<BoxCollider2D>().enabled && Mathf.Abs(go.transform.position.y + 1.72f) < 0.17f
                        && Mathf.Abs(go.transform.position.x) < 7 && Wanted(a) == wanted
                        && GameObject.Find("overlay") != null && GameObject.Find("photo") == null) return a;
                }
                play.Do("wait 0.02");
            }
            throw new Xunit.Sdk.XunitException("no animal rose");
        }

        [Fact]
        public void PhotosOfEveryWantedAnimalEndTheHuntInScene4ThenTheMap()
        {
            var play = new Play("Scene4").Do("wait 12");
            Assert.Equal(3, Spawner.goodAnimals.Count);
            Assert.Equal(3, GameObject.Find("panel").transform.childCount);
            // Each of the three wanted animals is shot once, with a 2.5 s wait so the photo clears
            // before the next search.
            for (int i = 0; i < 3; i++) play.Do("tap " + Risen(play, true), "wait 2.5");
            play.Do("wait 6");
            play.Saw("audio shot", "scene Scene4minigame", "audio prm-14", "audio prm-15", "audio prm-16",
                "audio shot", "audio Galochka", "audio prm-23", "scene Scene4", "audio shot", "scene Scene14map");
            // EndsWith matches whole line endings, so the after-shot clip must be logged exactly
            // three times.
            Assert.Equal(3, play.Lines.Count(l => l.EndsWith("audio Galochka 1s")));
            Assert.Equal(1, PlayerPrefs.GetInt("2"));
            // GoToMap is cleared again once the hunt has handed over to the map.
            Assert.False(GameManager.Instance.GoToMap);
        }

        [Fact]
        public void WrongShotsAndAClosedCameraLeaveTheWantedListAlone()
        {
            var play = new Play("Scene4minigame").Do("wait 8");
            var wanted = Spawner.goodAnimals.ToList();
            play.Do("tap panel", "wait 2.5");
            play.Do("tap " + Risen(play, false), "wait 2.5");
            // The empty tap on the panel and the unwanted animal each give one prm-22 and one no.
            Assert.Equal(2, play.Lines.Count(l => l.EndsWith("audio prm-22 1s")));
            Assert.Equal(2, play.Lines.Count(l => l.EndsWith("audio no 1s")));
            Assert.Equal(wanted, Spawner.goodAnimals);
            Assert.All(GameObject.Find("panel").GetComponentsInChildren<Image>(), i => Assert.Equal(Color.white, i.color));
            // The camera button closes the overlay: taps shoot nothing; a second click opens it again.
            play.Do("click cameraButton", "tap panel", "wait 1");
            Assert.Null(GameObject.Find("overlay"));
            // The tap made while the overlay is closed adds no third shot.
            Assert.Equal(2, play.Lines.Count(l => l.EndsWith("audio shot 1s")));
            play.Do("click cameraButton", "wait 0.5");
            Assert.NotNull(GameObject.Find("overlay"));
        }

        [Fact]
        public void HardModeShootsOnlyAfterAHoldOfCatchTime()
        {
            var play = new Play("Scene4minigame", hard: true).Do("wait 8");
            Assert.NotNull(GameObject.Find("flashRing"));
            string animal = Risen(play, true);
            // A 0.5 s hold is shorter than the catch time, so the view zooms but does not shoot,
            // and the ring empties again.
            play.Do("hold " + animal + " 0.5", "wait 0.6");
            play.Saw("audio prm-17", "audio zoom");
            Assert.Equal(-1, play.Index("audio shot"));
            Assert.Equal(0, GameObject.Find("flashRing").GetComponent<Image>().fillAmount);
            Assert.True(Wanted(animal));
            play.Do("hold " + Risen(play, true) + " 1.1", "wait 1");
            play.Saw("audio zoom", "audio shot", "audio Galochka");
            // The 1.1 s hold shoots, taking goodAnimals from 3 to 2.
            Assert.Equal(2, Spawner.goodAnimals.Count);
        }
    }
}
