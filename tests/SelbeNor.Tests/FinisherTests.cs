using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// The finisher against the AI: the player presses the shown combo; a wrong button starts his
    /// combo over, and the first to three points wins the duel.
    /// </summary>
    public class FinisherTests
    {
        /// <summary>
        /// Plays a match until it has started the finisher from "Finisher ready". In the finisher,
        /// press answers each line MatchPlayer would play with the last show (null ends the game);
        /// the game also ends on the first show after the finisher. Returns everything shown.
        /// </summary>
        static string PlayFinisher(Func<string, string, string> press)
        {
            MatchPlayer player = new MatchPlayer(MatchPlayer.ToMatch, "x,a,y,up,b,down", shown => null);
            bool bFinisher = false;
            return Play.Run(() =>
            {
                string line = player.Next();
                if (line == "show")
                {
                    return line;
                }
                bool bRage = Play.LastShow().Contains(@"texture Screens\KickOff\Rage at");
                if (bFinisher && !bRage)
                {
                    return null;
                }
                bFinisher = bRage;
                return bRage ? press(line, Play.LastShow()) : line;
            }, out _, fullGame: true);
        }

        [Fact]
        public void AWrongButtonStartsThePlayersComboOver()
        {
            string atWrong = null;
            string output = PlayFinisher((line, last) =>
            {
                if (atWrong != null)
                {
                    return null;
                }
                if (line.Length == 1 && last.Contains(@"Trigger_01 at 796,550"))
                {
                    atWrong = last;
                    return line == "a" ? "x" : "a";
                }
                return line;
            });
            string afterWrong = output.Substring(output.LastIndexOf("== frame"));

            Assert.NotNull(atWrong);
            Assert.Contains(@"texture Screens\KickOff\Trigger_01 at 796,320", afterWrong);
            Assert.Contains("cue play SelbeNor_QteFalse", afterWrong);
            Assert.Contains(@"texture Screens\KickOff\Rage at", afterWrong);
        }

        [Fact]
        public void TheFirstToThreePointsWinsTheDuel()
        {
            string output = PlayFinisher((line, last) => line);
            string duel = output.Substring(output.IndexOf("cue play Ingame_Finisher"));
            string after = duel.Substring(duel.LastIndexOf("== frame"));

            Assert.Equal(3, Regex.Matches(duel, "cue play Punch").Count);
            Assert.DoesNotContain("Rage", after);
            Assert.Contains("cue play SelbeNor_Lifebarload", after);
        }

        /// <summary>
        /// The local match's finisher opens with a trigger round (its random numbers start the
        /// same every match): face buttons count for nothing there, the triggers win the point.
        /// Pad 1 earns three perfect returns in a rally with pad 2, who is made critical at once.
        /// </summary>
        [Fact]
        public void TheTwoPlayerTriggerRoundIgnoresFaceButtonsAndScoresOnTheTriggers()
        {
            const string Catch = "cue play SelbeNor_Annahme";
            IEnumerable<string> ToTriggerRound()
            {
                LocalMatch.Globals().fCriticalPercentPlayer2 = 1000;
                for (int i = 0; i < 4; i++)
                {
                    foreach (string line in new[] { "x" }.Concat(LocalMatch.Until(Catch)).Concat(new[] { "2 x" }).Concat(LocalMatch.Until(Catch)))
                        yield return line;
                }
                foreach (string line in LocalMatch.Until(@"texture Game\Finisher_ready").Concat(new[] { "b" }).Concat(LocalMatch.Until(@"texture Screens\KickOff\LT_0")))
                    yield return line;
            }
            IEnumerable<string> presses = Enumerable.Repeat("a", 5).Concat(Enumerable.Repeat(new[] { "lt", "rt" }, 20).SelectMany(l => l)).Concat(new[] { "show" });
            string output = Play.Run(LocalMatch.Script(LocalMatch.PlayUntil(LocalMatch.ToMatch(0), "wait 1", last => last.Contains("cue play Ingame_round1"))
                .Concat(ToTriggerRound()).Concat(presses)), out _, fullGame: true);
            string trigger = output.Substring(output.LastIndexOf(@"texture Screens\KickOff\LT_0"));

            Assert.DoesNotContain("cue play SelbeNor_QteFalse", trigger);
            Assert.Contains("cue play Punch", trigger);
        }
    }
}
