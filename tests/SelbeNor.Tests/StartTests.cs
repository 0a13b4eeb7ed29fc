/*
 * Runs Game1 on a pad script that waits on the splash, presses Start on the second pad, and checks
 * the screen printed before and after that press.
 */
using Microsoft.Xna.Framework;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J1: the splash, the master pad, then the menu video and music.</summary>
    public class StartTests
    {
        [Fact]
        public void SplashWaitsForStartAndThatPadBecomesMaster()
        {
            Game1 game;
            // The leading 2 presses Start on pad two, so shows[0] is the splash before any press
            // and shows[1] the screen after it.
            string[] shows = Play.Shows(Play.Run("wait 10\nshow\n2 start\nwait 10\nshow\n", out game));

            Assert.Contains(@"texture Screens\SplashScreen\SplashScreen at 0,0", shows[0]);
            Assert.DoesNotContain(@"Video\MainMenu", shows[0]);
            Assert.DoesNotContain("GammaSlam", shows[0]);

            // The pad that pressed Start on the splash becomes master.
            Assert.Equal(PlayerIndex.Two, ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable().MASTERPLAYER);
            Assert.DoesNotContain("SplashScreen", shows[1]);
            Assert.Contains(@"texture Video\MainMenu at 0,0 size 1920x1080", shows[1]);
            Assert.Contains("cue play SelbeNor-GammaSlam", shows[1]);
        }
    }
}
