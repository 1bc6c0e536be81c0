using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlaneRepairTests
    {
        /// <summary>The hit point under the first open damage of the type: where a tap lands on it.</summary>
        static string Point<T>() where T : Defect => Object.FindObjectsOfType<T>().First().transform.parent.name;

        /// <summary>Picks the tool, taps the damage (the dog flies there and mends once), then taps it in place
        /// (once more than needed, in case the flight was long); in hard mode holds it down instead.</summary>
        static Play Fix(Play play, string tool, string at, int mends, float rest = 2)
        {
            play.Do("click " + tool);
            if (GameManager.Instance.HardMode) play.Do("hold " + at + " " + (1 + 0.6f * mends).ToString(CultureInfo.InvariantCulture));
            else play.Do("tap " + at, "wait 1");
            for (int i = 0; i < mends && !GameManager.Instance.HardMode; i++) play.Do("tap " + at, "wait 0.3");
            return play.Do("wait " + rest.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The rock takes 5 mends, the fire and the screw 4 each (the builder's values).</summary>
        static Play Tutorial(Play play)
        {
            Fix(play.Do("wait 2.2"), "hammer", Point<RockHitDefect>(), 5);
            Fix(play, "extinguisher", Point<FireDefect>(), 4);
            return Fix(play, "wrench", "screw", 4);
        }

        static float Time(string line) => float.Parse(line.Substring(1, line.IndexOf(']') - 1), CultureInfo.InvariantCulture);

        [Fact]
        public void TheTutorialAndEveryWaveMendedLeadToScene10WithProgress5()
        {
            var play = new Play("Scene9minigame");
            // With this seed the last wave's damage is still on its way at a completion check.
            Random.InitState(9);
            Tutorial(play);
            for (int i = 0; i < 40 && play.Index("scene Scene10") < 0; i++)
            {
                var open = Object.FindObjectsOfType<Defect>().Where(d => d.enabled).ToList();
                play.Do("wait 1");   // a rock's dent shows once the rock arrives
                foreach (Defect d in open)
                {
                    if (d is ScrewDefect) Fix(play, "wrench", d.name, 4);
                    else Fix(play, d is FireDefect ? "extinguisher" : "hammer", d.transform.parent.name, d is FireDefect ? 4 : 5);
                }
            }
            play.Do("prefs");
            play.Saw("audio prm-56", "audio PUZZLE_Success", "audio prm-53", "audio firestopper", "audio PUZZLE_Success",
                "audio prm-59", "audio klych", "audio prm-61", "audio prm-62", "scene Scene10", "pref 5 1", "pref LevelComplite 5");
            // No wave's damage is still on its way when the repair is won.
            Assert.DoesNotContain(play.Lines.Skip(play.Index("audio prm-62")), l => l.Contains("audio Lightning") || l.Contains("audio gradHit"));
        }

        [Fact]
        public void FastHammeringMendsTheRockOnce()
        {
            var play = new Play("Scene9minigame").Do("wait 3", "click hammer", "wait 2.7");
            for (int i = 0; i < 12; i++) play.Do("tap rockDefect(Clone)", "wait 0.15");
            Assert.Single(play.Lines, l => l.Contains("audio PUZZLE_Success"));
        }

        [Fact]
        public void TutorialToolsOpenInTurnWrongTapsDoNothingAndItsDamageNeverCounts()
        {
            var play = new Play("Scene9minigame").Do("wait 1.5", "click hammer");
            string rock = Point<RockHitDefect>();
            play.Do("tap " + rock, "wait 1", "click extinguisher", "wait 0.5", "click hammer", "tap plane", "wait 1.5");
            Assert.DoesNotContain(play.Lines, l => l.Contains("audio hammer"));
            Assert.Equal(new Vector3(-6, -3, 0), GameObject.Find("dog").transform.position);
            play.Saw("click hammer: not clickable", "click extinguisher: not clickable");

            Fix(play, "hammer", rock, 5);
            string fire = Point<FireDefect>();
            play.Do("tap " + fire, "wait 1.5");         // the hammer is still in hand: the wrong tool
            Assert.DoesNotContain(play.Lines, l => l.Contains("audio firestopper"));
            Fix(play, "extinguisher", fire, 4);

            // The mended fire gives its hit point back, so new damage may land there.
            var spawner = Object.FindObjectOfType<DefectSpawner>();
            Assert.Empty(spawner.badhitPonts);
            Assert.Equal(4, spawner.hitPoints.Distinct().Count());
            Assert.Contains(spawner.hitPoints, t => t.name == fire);

            Fix(play, "wrench", "screw", 4, 1.2f);     // the panel is in; the first wave comes 2.5 s or more after
            var health = Object.FindObjectOfType<HealthController>();
            Assert.Equal(0, health.InjuryCount);
            Assert.Equal(1, health.healthBar.value);   // with no injury the bar stands
            play.Saw("audio klych", "audio prm-61", "log 0");
            // The panels slide in sideways on the canvas and keep their height.
            Assert.Equal(new Vector2(-100, 0), ((RectTransform)GameObject.Find("tools").transform).anchoredPosition);
            Assert.Equal(new Vector2(100, 4), ((RectTransform)health.transform).anchoredPosition);
        }

        [Fact]
        public void AFireAndAScrewWhoseRateTheirTapsDoNotDivideAreMendedAllTheSame()
        {
            var play = new Play("Scene9minigame").Do("wait 0.1");
            // 20 a second in three taps leaves a float remainder after the third.
            Object.FindObjectOfType<DefectSpawner>().defects[0].GetComponent<FireDefect>().tapsForDie = 3;
            GameObject.Find("screw").GetComponent<ScrewDefect>().tapsForDie = 3;
            Tutorial(play);
            play.Saw("audio firestopper", "audio PUZZLE_Success", "audio prm-59", "audio klych", "audio prm-61");
        }

        [Fact]
        public void ATapOnARockStillFlyingInMendsNothingYet()
        {
            var play = new Play("Scene9minigame");
            // With this seed the first wave's rock lands so near the dog that it gets there before the rock does.
            Random.InitState(20);
            Tutorial(play).Do("click hammer");
            RockHitDefect rock = null;
            for (int i = 0; i < 1000 && (rock = Object.FindObjectOfType<RockHitDefect>()) == null; i++) play.Do("wait 0.02");
            int before = play.Lines.Count;
            play.Do("tap " + rock.transform.parent.name, "wait 0.5");
            Assert.DoesNotContain(play.Lines.Skip(before), l => l.Contains("audio hammer"));
            Assert.Contains(play.Lines.Skip(before), l => l.Contains("audio gradHit"));   // then it lands
        }

        [Fact]
        public void DamageLeftOpenDrainsTheHealthAndReloadsTheScene()
        {
            // Hard mode: three waves, which with this seed bring more damage than there are hit points.
            var play = new Play("Scene9minigame", true);
            Random.InitState(2);
            Tutorial(play).Do("wait 400");
            play.Saw("audio prm-61", "log reload", "scene Scene9minigame", "audio prm-56");
            Assert.Equal(-1, play.Index("audio prm-62"));
        }

        [Fact]
        public void InHardModeAHeldTapMendsInPlaceOnceEveryHalfSecond()
        {
            var play = new Play("Scene9minigame", true).Do("wait 2.2", "click hammer");
            play.Do("hold " + Point<RockHitDefect>() + " 4");
            var times = play.Lines.Where(l => l.Contains("audio hammer")).Select(Time).ToList();
            Assert.Equal(5, times.Count);
            for (int i = 2; i < times.Count; i++) Assert.True(times[i] - times[i - 1] >= 0.499f, string.Join(" ", times));
            play.Saw("audio prm-56", "audio prm-55", "audio PUZZLE_Success", "audio prm-53", "audio prm-52");
        }
    }
}
