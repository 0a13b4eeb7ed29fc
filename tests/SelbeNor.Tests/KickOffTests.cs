using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// The kick-off against the AI: the first press decides it; the shown button wins it for the
    /// player, any other hands it to the AI at once.
    /// </summary>
    public class KickOffTests
    {
        /// <summary>
        /// Diko against Gooze in the full game, then waits for the kick-off's button and presses the
        /// shown one or another. Returns the show with the button and the show after the press.
        /// </summary>
        static string[] PressAtKickOff(bool bShownButton)
        {
            Queue<string> lines = new Queue<string>(
                (MatchPlayer.ToChoose + "a;a;right;right;a;a").Split(';'));
            string atButton = null;
            string afterPress = null;
            bool bLooked = false;
            Play.Run(() =>
            {
                if (lines.Count > 0)
                {
                    return lines.Dequeue();
                }
                bLooked = !bLooked;
                if (bLooked)
                {
                    return "show";
                }
                if (atButton != null)
                {
                    afterPress = Play.LastShow();
                    return null;
                }
                Match button = Regex.Match(Play.LastShow(), @"texture Screens\\KickOff\\(a|b|x|y) at 913,346");
                if (!button.Success)
                {
                    return "wait 1";
                }
                atButton = Play.LastShow();
                string shown = button.Groups[1].Value;
                return bShownButton ? shown : (shown == "a" ? "x" : "a");
            }, out _, fullGame: true);
            return new[] { atButton, afterPress };
        }

        [Fact]
        public void TheShownButtonWinsTheKickOff()
        {
            string[] shows = PressAtKickOff(true);

            Assert.Contains(@"texture Screens\KickOff\stand\stand_green at 1057,239", shows[0]);
            Assert.Contains(@"texture Screens\KickOff\schlag\punch_red at 458,239", shows[1]);
            Assert.Contains(@"texture Screens\KickOff\treffer\hit_green at 1072,286", shows[1]);
            Assert.Contains("cue play Punch", shows[1]);
            Assert.DoesNotMatch(@"texture Screens\\KickOff\\(a|b|x|y) at", shows[1]);
        }

        [Fact]
        public void AnotherButtonHandsTheKickOffToTheAIAtOnce()
        {
            string[] shows = PressAtKickOff(false);

            Assert.Contains(@"texture Screens\KickOff\treffer\hit_red at 99,286", shows[1]);
            Assert.Contains(@"texture Screens\KickOff\schlag\punch_green at 730,239", shows[1]);
            Assert.DoesNotMatch(@"texture Screens\\KickOff\\(a|b|x|y) at", shows[1]);
        }
    }
}
