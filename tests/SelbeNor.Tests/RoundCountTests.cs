using System;
using System.Text.RegularExpressions;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// Rounds and matches against the AI: with 3 rounds set in the options a match is won with 2
    /// rounds, with 5 with 3; each round counts once, the match once for its winner.
    /// </summary>
    public class RoundCountTests
    {
        [Theory]
        [InlineData(3, 2, "")]
        [InlineData(5, 3, "down;a;wait 5;right;b;wait 5;up;")]  // options: rounds 5, back, start game
        public void AMatchIsWonWithTheRoundsTheOptionsAskFor(int iRounds, int iRoundsToWin, string options)
        {
            Game1 game;
            float fRoundsCounted = 0;
            MatchPlayer player = new MatchPlayer(MatchPlayer.ToMatch.Replace("start;wait 30;", "start;wait 30;" + options), "a,y", shown =>
            {
                fRoundsCounted = ((IGlobalVariable)Play.Current.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable().iGlobalRoundCounter;
                return null;
            });
            string output = Play.Run(player.Next, out game, fullGame: true);

            IGlobalVariable globals = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            Assert.Equal(iRounds, globals.getSettings().iRoundCount);
            int iPlayer1Rounds = Regex.Matches(output, "cue play Ingame_player1wins").Count;
            int iAIRounds = Regex.Matches(output, "cue play Ingame_player1yousuck").Count;
            Assert.Equal(iRoundsToWin, Math.Max(iPlayer1Rounds, iAIRounds));
            Assert.True(Math.Min(iPlayer1Rounds, iAIRounds) < iRoundsToWin);
            Assert.Equal(iPlayer1Rounds + iAIRounds, fRoundsCounted);
            GlobalVariable g = globals.GetGlobalVariable();
            Assert.Equal(g.bPlayer1Wins, iPlayer1Rounds > iAIRounds);
            Assert.Equal(g.bPlayer1Wins ? 1 : 0, g.iRoundCounterPlayer1Number0);
            Assert.Equal(g.bPlayer1Wins ? 0 : 1, g.iRoundCounterPlayer2Number0);
        }
    }
}
