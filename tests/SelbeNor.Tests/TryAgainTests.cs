/*
 * Plays full-game matches against the AI through a MatchPlayer and checks three try-again choices.
 * Each time its callback fires, the callback records the shown text and the current output length,
 * then returns the next scripted answer, whose steps are separated by semicolons. The recorded
 * lengths cut the output into one slice per choice, which is checked for a rematch, choosing
 * fighters again and the main menu, with the player's tally rising each time.
 */
using System.Collections.Generic;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// J14: after a match against the AI, try again: a rematch, choosing the fighters again, or the
    /// main menu; the match tally counts on.
    /// </summary>
    public class TryAgainTests
    {
        [Fact]
        public void RematchChooseAgainAndMainMenuWithTheTally()
        {
            string[] answers = { "a", "down;a;wait 10;show;a;a;a;a", "down;down;a;wait 30;show;quit" };
            List<string> tryAgain = new List<string>();
            List<int> marks = new List<int>();
            MatchPlayer player = new MatchPlayer(MatchPlayer.ToMatch, "a,y", shown =>
            {
                tryAgain.Add(shown);
                marks.Add(Play.ShownLength());
                // After the add, Count 1 picks answers[0]; a fourth call finds Count 4 and gets
                // null.
                return tryAgain.Count <= answers.Length ? answers[tryAgain.Count - 1] : null;
            });
            string output = Play.Run(player.Next, out _, fullGame: true);

            Assert.Equal(3, tryAgain.Count);
            // Each slice runs from one callback's output length to the next, so this one spans
            // only the rematch.
            string rematch = output.Substring(marks[0], marks[1] - marks[0]);
            string chooseAgain = output.Substring(marks[1], marks[2] - marks[1]);
            string mainMenu = output.Substring(marks[2]);

            // The player wins every match; his tally is drawn at 431,364, the AI's at 620,364.
            Assert.Contains(@"texture Screens\TryAgain\1 at 431,364", tryAgain[0]);
            Assert.Contains(@"texture Screens\TryAgain\0 at 620,364", tryAgain[0]);
            Assert.Contains(@"texture Screens\KickOff\Count3", rematch);
            Assert.Contains("cue play Ingame_round1", rematch);
            Assert.DoesNotContain("ChoosePlayer", rematch);

            Assert.Contains(@"texture Screens\TryAgain\2 at 431,364", tryAgain[1]);
            Assert.Contains(@"texture Screens\ChoosePlayer\symbol_diko", chooseAgain);
            Assert.Contains("cue play chooseyourgladiator", chooseAgain);
            Assert.Contains("cue play Ingame_round1", chooseAgain);

            Assert.Contains(@"texture Screens\TryAgain\3 at 431,364", tryAgain[2]);
            Assert.Contains(@"texture Video\MainMenu", mainMenu);
            Assert.Contains("cue play SelbeNor-GammaSlam", mainMenu);
            // Only the text from the last frame marker on is checked, since earlier frames of this
            // slice may still hold the try-again screen.
            Assert.DoesNotContain("TryAgain", mainMenu.Substring(mainMenu.LastIndexOf("== frame")));
        }
    }
}
