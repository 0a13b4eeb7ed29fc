using SelbeNor.Interace;
using SelbeNor.Screens;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J10: the five rule sets (the trial takes the first only), and B back to new game.</summary>
    public class MultiplayerModeTests
    {
        /// <summary>Splash, main menu (start game), new game (multiplayer).</summary>
        const string ToModes = "wait 5\nstart\nwait 10\na\na\nwait 5\nshow\n";

        static short GameMode(Game1 game)
        {
            return ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable().sGameMode;
        }

        [Fact]
        public void EachEntrySetsItsModeTheTrialRefusesTheSecondAndBGoesBack()
        {
            short[] modes = { Mode.HardToMorrow, Mode.HardcoreToMorrow, Mode.FastToMorrow, Mode.PerfectToMorrow, Mode.SplotchToMorrow };
            string downs = "";
            Game1 game;
            for (int i = 0; i < modes.Length; i++, downs += "down\n")
            {
                string chosen = Play.Shows(Play.Run(ToModes + downs + "a\nwait 5\nshow\n", out game, fullGame: true))[1];
                Assert.Contains("cue play SelbeNor_MenuOK", chosen);
                Assert.Equal(modes[i], GameMode(game));
            }

            // trial: the second is refused and the screen stays; B, then new game's single player
            string[] shows = Play.Shows(Play.Run(ToModes + "down\na\nwait 5\nshow\nb\nwait 5\ndown\na\nwait 5\nshow\n", out game));
            Assert.Contains("cue play SelbeNor_MenuBack", shows[1]);
            Assert.DoesNotContain("cue play SelbeNor_MenuOK", shows[1]);
            Assert.Equal(Mode.HardToMorrow, GameMode(game));
            Assert.Contains("cue play solo", shows[2]);
        }
    }
}
