using System;
using System.Collections.Generic;
using System.Linq;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J12: a local two-player match under the chosen mode's rules, to Try again.</summary>
    public class LocalMatchTests
    {
        [Fact]
        public void HardcoreMatchPlaysARoundAfterEachKickOffThenTryAgain()
        {
            const string TryAgain = @"texture Screens\TryAgain\tryagain at";
            Game1 game;
            string[] rounds = Play.Run(LocalMatch.Script(LocalMatch.PlayUntil(LocalMatch.ToMatch(1), LocalMatch.Shots,
                last => last.Contains(TryAgain))), out game, fullGame: true).Split("cue play Ingame_player1wins");

            Assert.Equal(3, rounds.Length);
            Assert.Contains(@"texture Screens\KickOff\kickoff", rounds[0]);
            Assert.Contains(@"texture Screens\KickOff\kickoff", rounds[1]);
            Assert.Contains("cue play Ingame_round2", rounds[1]);
            Assert.Contains(@"texture Screens\TryAgain\1 at 431,364", Play.LastShow());
            GlobalVariable g = LocalMatch.Globals();
            // mode 1 plays on HardCore2Morrow.xml: ball speed 400, damage 20 (Diko adds none)
            Assert.Equal(1, g.sGameMode);
            Assert.Equal(400f, g.fBallSpeedOriginal);
            Assert.Equal(20, g.sBallDamagePlayer1);
            Assert.True(g.bPlayer1Wins);
            Assert.Equal(1, g.iRoundCounterPlayer1Number0);
        }
    }

    /// <summary>The way to a local match and ways to play it, for Play.Run's answering script.</summary>
    static class LocalMatch
    {
        /// <summary>Pad 2 stands aside while pad 1 shoots straight at his tank.</summary>
        public const string Shots = "hold 40 2 up,x,wait 30";

        /// <summary>
        /// Main menu (after the option presses given) → new game: multiplayer → the mode
        /// `iModeSteps` down → local → the master and the joining second pad ready on Diko at 100
        /// (the trial's fixed choice takes fewer presses; the spare ones do nothing) → A past the
        /// trial's info page (the full game's kick-off takes no notice).
        /// </summary>
        public static string ToMatch(int iModeSteps, string strOptions = "")
        {
            return "wait 5;start;wait 10;" + strOptions + "a;a;wait 5;" + string.Concat(Enumerable.Repeat("down;", iModeSteps))
                + "a;a;a;a;a;2 a;2 a;2 a;wait 5;a";
        }

        /// <summary>The match as MatchPlayer plays it, until `done` is true for the last show.</summary>
        public static IEnumerable<string> PlayUntil(string strToMatch, string moves, Func<string, bool> done)
        {
            MatchPlayer player = new MatchPlayer(strToMatch, moves, shown => null);
            string line;
            for (int i = 0; i < 5000 && !done(Play.LastShow()) && (line = player.Next()) != null; i++)
            {
                yield return line;
            }
        }

        /// <summary>Shows the next frames until one contains `strText` (at most 600).</summary>
        public static IEnumerable<string> Until(string strText)
        {
            for (int i = 0; i < 600; i++)
            {
                yield return "wait 1";
                yield return "show";
                if (Play.LastShow().Contains(strText))
                {
                    yield break;
                }
            }
        }

        public static Func<string> Script(IEnumerable<string> lines)
        {
            IEnumerator<string> e = lines.GetEnumerator();
            return () => e.MoveNext() ? e.Current : null;
        }

        public static GlobalVariable Globals()
        {
            return ((IGlobalVariable)Play.Current.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable();
        }
    }
}
