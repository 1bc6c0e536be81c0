/*
 * Checks that Scene1 has logged no audio prm-3 after three seconds, and that by twenty seconds it
 * has logged jungleSound, prm-3 and Scene2 in order, with no exception lines.
 */
using Xunit;

namespace Tests
{
    public class IntroTests
    {
        [Fact]
        public void TheIntroZoomsNarratesAndWalksOffToScene2()
        {
            var play = new Play("Scene1").Do("wait 3");
            Assert.Equal(-1, play.Index("audio prm-3"));
            play.Do("wait 17");
            play.Saw("scene Scene1", "audio jungleSound", "audio prm-3", "scene Scene2");
            Assert.DoesNotContain(play.Lines, l => l.Contains("exception"));
        }
    }
}
