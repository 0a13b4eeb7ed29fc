/*
 * Plays a full game scripted from the main menu to the choice of gladiators, where the first pad
 * picks and readies and the second pad joins and picks with its own presses. The test checks both
 * sides of the choose screen in the show before the second pad readies. It then checks the
 * kick-off show and the global variables the two choices leave behind.
 */
using Microsoft.Xna.Framework;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J11: choose two gladiators; the second pad joins.</summary>
    public class ChooseTwoGladiatorsTests
    {
        [Fact]
        public void SecondPadJoinsAndEachPicksFighterAndHandicapOnHisOwnPad()
        {
            Game1 game;
            // shows[0] is taken while pad two is still unready, so it holds both sides of the
            // choose screen; his last "2 a" readies him, and shows[1] follows the screen's exit.
            string[] shows = Play.Shows(Play.Run(
                "wait 5\nstart\nwait 10\na\na\na\na\nwait 5\n" + // main menu → new game: multiplayer → the first mode → local
                "right\na\nright\na\n" +                       // master: Nihil, handicap 150, ready
                "2 a\n2 right\n2 right\n2 a\n2 left\nshow\n" +  // pad two joins: Gooze, handicap 75
                "2 a\nwait 10\nshow\n", out game, fullGame: true));

            Assert.Contains(@"texture Screens\ChoosePlayer\P1 at 545,675", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\symbol_nihil at 440,142", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\handicap_150 at 584,637", shows[0]);
            Assert.Contains("text \"READY\" at 602,580", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\P2 at 1228,675", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\symbol_gooze at 1182,142", shows[0]);
            Assert.Contains(@"texture Screens\ChoosePlayer\handicap_75 at 1180,637", shows[0]);
            Assert.DoesNotContain("PRESS A TO JOIN", shows[0]);

            // With both pads ready the choose screen has gone entirely and the kick-off is drawn.
            Assert.DoesNotContain("ChoosePlayer", shows[1]);
            Assert.Contains(@"texture Screens\KickOff\kickoff", shows[1]);

            // The choices live in the IGlobalVariable service's shared GlobalVariable, read after
            // the run.
            GlobalVariable gv = ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable();
            Assert.Equal(PlayerIndex.Two, gv.SECONDARYPLAYER);
            Assert.True(gv.SETSECONDARYCONTROLLE);
            Assert.Equal(1, gv.sPlayer1Char);
            Assert.Equal(2, gv.sPlayer2Char);
            // Nihil's base 100 at 150 %, Gooze's 100 - 10 at 75 %
            Assert.Equal(150, gv.sHealtBarPlayer1);
            // 90 × 0.75 = 67.5 is stored as 67, so the fraction is dropped.
            Assert.Equal(67, gv.sHealtBarPlayer2);
        }
    }
}
