using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// J15: a trial match ends on the buy screen; A there signs the master in, then opens the
    /// marketplace, which buys nothing; B goes back to the main menu.
    /// </summary>
    public class TrialEndTests
    {
        /// <summary>New game, single player, Soft, the trial's Diko vs Diko, past its info page.</summary>
        const string ToMatch = "wait 5\nstart\nwait 30\na\nwait 30\ndown\nwait 30\na\nwait 30\na\nwait 30\na\nwait 30\na\nwait 30\na\nwait 60";
        const string OnBuyScreen = "a\nwait 5\nshow\na\nwait 5\nshow\nb\nwait 5\nshow";

        [Fact]
        public void MatchEndsOnTheBuyScreenASignsInThenShowsTheMarketplaceBGoesBack()
        {
            Queue<string> script = new Queue<string>(ToMatch.Split('\n'));
            bool bOnBuyScreen = false;
            int iSteps = 0;
            Game1 game;
            string output = Play.Run(() =>
            {
                if (script.Count > 0)
                    return script.Dequeue();
                if (bOnBuyScreen || ++iSteps > 4000)
                    return null;
                if (iSteps % 2 == 1)
                    return "show";
                string shown = Play.LastShow();
                if (shown.Contains(@"texture Screens\TrialMode\BuyFullgame"))
                {
                    bOnBuyScreen = true;
                    foreach (string line in OnBuyScreen.Split('\n'))
                        script.Enqueue(line);
                    return script.Dequeue();
                }
                // Play on: the kick-off's button, A on the end of the trial's page, else shoot.
                Match kickOff = Regex.Match(shown, @"texture Screens\\KickOff\\([abxy]) ");
                return kickOff.Success ? kickOff.Groups[1].Value : shown.Contains("end_of_trail") ? "a" : "x";
            }, out game);

            Assert.True(bOnBuyScreen);
            string[] shows = Play.Shows(output)[^3..];
            Assert.Contains("guide signin One", shows[0]);
            Assert.Contains("guide marketplace One", shows[1]);
            Assert.Contains(@"texture Screens\TrialMode\BuyFullgame", shows[1]);
            Assert.DoesNotContain("BuyFullgame", shows[2]);
            Assert.Contains(@"texture Video\MainMenu", shows[2]);
            Assert.Contains("cue play SelbeNor-GammaSlam", shows[2]);
        }
    }
}
