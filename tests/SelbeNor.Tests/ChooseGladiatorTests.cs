/*
 * Plays the game through a pad script and checks both the printed frames and the global variables
 * the fighter choice leaves behind, first in a full game, then in the trial.
 */
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J8: choose your gladiator and handicap, then the AI's; the trial fixes Diko vs Diko at 150/150.</summary>
    public class ChooseGladiatorTests
    {
        /// <summary>
        /// The pad script takes one command per line, so the semicolon-separated path to the choose
        /// screen is split into lines.
        /// </summary>
        static readonly string ToChoose = MatchPlayer.ToChoose.Replace(';', '\n');

        static GlobalVariable Globals(Game1 game)
        {
            // The game's GlobalVariable is reached through the service registered for
            // IGlobalVariable.
            return ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable();
        }

        [Fact]
        public void OwnFighterAndHandicapThenTheAIsStartTheMatch()
        {
            Game1 game;
            // wait 300 runs 300 frames, five seconds at 60 a second, before the last show prints
            // the screen that follows.
            string[] shows = Play.Shows(Play.Run(ToChoose +
                "a\nright\na\n" +                   // Diko, handicap 150
                "right\nright\na\nleft\nshow\n" +   // the AI: Gooze, handicap 75
                "a\nwait 300\nshow\n", out game, fullGame: true));

            Assert.Contains(@"texture Screens\ChoosePlayer\symbol_diko at 440,142", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\handicap_150 at 584,637", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\symbol_gooze at 1182,142", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\AI at 1228,675", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\handicap_75 at 1180,637", shows[0]);

            // Confirming the AI's choice leaves the choose screen, so none of its textures is
            // drawn any more.
            Assert.DoesNotContain("ChoosePlayer", shows[1]);
            Assert.Contains(@"texture Screens\KickOff\stand\stand_red at 115,239", shows[1]);
            Assert.Contains(@"texture Screens\KickOff\stand\stand_green at 1057,239", shows[1]);
            GlobalVariable globals = Globals(game);
            Assert.Equal(0, globals.sPlayer1Char);
            Assert.Equal(2, globals.sPlayer2Char);
            // Diko's 100 + 10 health at 150 %, Gooze's 100 - 10 at 75 %
            Assert.Equal(165, globals.sHealtBarPlayer1);
            // 110 × 1.5 gives 165, and 90 × 0.75 gives 67.5, which ends up as 67.
            Assert.Equal(67, globals.sHealtBarPlayer2);

            // The trial: the stick moves nothing and one A fixes both sides.
            shows = Play.Shows(Play.Run(ToChoose + "right\na\nshow\na\nwait 10\nshow\n", out game));

            Assert.Contains("cue play SelbeNor_MenuBack", shows[0]);
            // Diko and handicap 150 now stand at the AI's place on the right, where Gooze and 75
            // stood in the first run.
            Assert.Contains(@"texture Screens\ChoosePlayer\symbol_diko at 1182,142", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\handicap_150 at 1180,637", shows[0]);
            Assert.Contains(@"texture Screens\TrialMode\Trial_SplotchExplicationScreen", shows[1]);
            globals = Globals(game);
            Assert.Equal(0, globals.sPlayer2Char);
            Assert.Equal(165, globals.sHealtBarPlayer1);
            Assert.Equal(165, globals.sHealtBarPlayer2);
        }
    }
}
