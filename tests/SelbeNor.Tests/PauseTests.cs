using System.Text.RegularExpressions;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// J13: a match is paused with Start and resumed; paused again, it is quit to the main menu
    /// after "are you sure".
    /// </summary>
    public class PauseTests
    {
        /// <summary>
        /// Splash, main menu (start game), new game (single player), difficulty (Soft), the trial's
        /// Diko vs Diko, and past the match's trial info screen.
        /// </summary>
        const string ToMatch = "wait 5\nstart\nwait 30\na\nwait 30\ndown\nwait 30\na\nwait 30\na\nwait 30\na\nwait 30\na\nwait 30\na\nwait 60\n";
        const string Pause = "start\nwait 10\nshow\n";

        static bool GamePause(Game1 game)
        {
            return ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable().GAMEPAUSE;
        }

        /// <summary>
        /// What the match drew under an overlay (the lines after the frame number), but for the
        /// shaders' clocks, which the draw code runs on.
        /// </summary>
        static string Match(string show)
        {
            int iStart = show.IndexOf('\n');
            return Regex.Replace(show.Substring(iStart, show.IndexOf(@"Screens\ChoosePlayer\Menu_Back") - iStart), @" fTimer=\S+", "");
        }

        [Fact]
        public void PauseResumeAndQuitToMainMenu()
        {
            Game1 game;
            Play.Run(ToMatch + Pause, out game);
            Assert.True(GamePause(game));

            string[] shows = Play.Shows(Play.Run(ToMatch + Pause + "a\nwait 10\nshow\n" + Pause
                + "down\nwait 10\nshow\na\nwait 10\nshow\na\nwait 30\nshow\n", out game));

            Assert.Contains(@"texture Screens\PauseScreen\Pause_Resume_select", shows[0]);
            Assert.Contains(@"texture Screens\PauseScreen\Pause_Quit at", shows[0]);

            Assert.DoesNotContain(@"Screens\PauseScreen", shows[1]);
            Assert.Contains("texture RenderTarget", shows[1]);

            Assert.Contains(@"texture Screens\PauseScreen\Pause_Quit_select", shows[3]);
            Assert.Contains(@"texture Screens\AreYouSure\AreYouSure_Yes_select", shows[4]);
            Assert.Equal(Match(shows[3]), Match(shows[4]));

            Assert.Contains(@"texture Video\MainMenu", shows[5]);
            Assert.Contains("cue play SelbeNor-GammaSlam", shows[5]);
            Assert.DoesNotContain("AreYouSure", shows[5]);
            Assert.DoesNotContain("RenderTarget", shows[5]);
            Assert.False(GamePause(game));
        }
    }
}
