using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>J7: Soft, Hard and Xtreme each load their file; B goes back to new game.</summary>
    public class SinglePlayerDifficultyTests
    {
        /// <summary>Splash, main menu (start game), new game (single player).</summary>
        const string ToDifficulty = "wait 5\nstart\nwait 10\na\ndown\na\nwait 5\n";

        [Fact]
        public void EachLevelLoadsItsFileAndBGoesBackToNewGame()
        {
            // the AI's inaccuracy in Soft.xml, Hard.xml, HardCore.xml (the default is 50)
            string[] levels = { "", "down\n", "down\ndown\n" };
            float[] fInaccuracy = { 60f, 35f, 15f };
            for (int i = 0; i < levels.Length; i++)
            {
                Game1 game;
                string chosen = Play.Run(ToDifficulty + levels[i] + "a\nwait 5\nshow\n", out game);
                Assert.Contains("cue play chooseyourgladiator", chosen);
                Assert.Equal(fInaccuracy[i], ((IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable))).GetGlobalVariable().fAIInaccuracy);
            }

            // B, then A on new game's first entry
            string back = Play.Run(ToDifficulty + "b\nwait 5\na\nwait 5\nshow\n");
            Assert.Contains("cue play SelbeNor_MenuBack", back);
            Assert.Contains("cue play versus", back);
        }
    }
}
