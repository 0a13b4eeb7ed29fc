using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// J9: a match against the AI, played from the kick-off through moving, shooting, items and a
    /// finisher, round after round, to its end and the try-again screen.
    /// </summary>
    public class SinglePlayerMatchTests
    {
        [Fact]
        public void MatchRunsFromTheKickOffThroughItsRoundsToTryAgain()
        {
            Game1 game;
            string tryAgain = null;
            MatchPlayer player = new MatchPlayer(MatchPlayer.ToMatch, "x,a,y,up,b,down", shown =>
            {
                tryAgain = shown;
                return null;
            });
            string output = Play.Run(player.Next, out game, fullGame: true);

            Assert.Matches(@"texture Screens\\KickOff\\(a|b|x|y) at 913,346", output);
            Assert.Contains("cue play Ingame_round1", output);
            Assert.Contains("cue play Ingame_round2", output);
            Assert.Contains("cue play SelbeNor_Abschuss", output);
            Assert.Contains("cue play SelbeNor_Tanktreffer", output);
            Assert.Contains("cue play SelbeNor_Item", output);
            Assert.Contains(@"texture Screens\KickOff\Rage", output);
            Assert.Contains("cue play SelbeNor_TankDown", output);

            // Diko's helmet on both, and a tank's health bar full until the screen of the first hit
            Assert.Contains(@"mesh Game\Gladiator\Mesh\mod_ch_gladiator mesh_helmet_diko at 0.00,0.00,150.00", output);
            Assert.Contains(@"mesh Game\Gladiator\Mesh\mod_ch_gladiator mesh_helmet_diko at 0.00,0.00,-150.00", output);
            Assert.DoesNotMatch("mesh_helmet_(nihil|gooze|isi)", output);
            const string Drained = @"Mod_As_TankHealthBar_0[01] .*fHealth=0\.";
            int iHit = output.LastIndexOf("== frame", output.IndexOf("cue play SelbeNor_Tanktreffer"));
            Assert.DoesNotMatch(Drained, output.Substring(0, iHit));
            Assert.Matches(Drained, output.Substring(iHit));

            // Diko against Diko: the winner's red picture above the loser's, and his tally of 1.
            Assert.NotNull(tryAgain);
            Assert.Contains(@"texture Screens\TryAgain\tryagain_win_red at 1094,-40", tryAgain);
            Assert.Contains(@"texture Screens\TryAgain\tryagain_lose_red at 1085,480", tryAgain);
            bool bPlayer1Wins = ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable().bPlayer1Wins;
            Assert.Contains(@"texture Screens\TryAgain\1 at " + (bPlayer1Wins ? "431" : "620") + ",364", tryAgain);
            Assert.Contains(@"texture Screens\TryAgain\0 at " + (bPlayer1Wins ? "620" : "431") + ",364", tryAgain);
        }
    }
}
