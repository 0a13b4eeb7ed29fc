using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// The rules the matches rest on, read from the data files by the game's IGlobalVariable
    /// service: a fighter's bonus on the base, scaled by the handicap; a difficulty's AI values
    /// surviving the fighter load; game mode 1 taking its base from HardCore2Morrow.xml.
    /// </summary>
    public class GameDataTests
    {
        static IGlobalVariable Service()
        {
            Game1 game;
            Play.Run("", out game);
            return (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
        }

        [Fact]
        public void FighterBonusIsAddedToTheBaseAndTheHealthScaledByTheHandicap()
        {
            IGlobalVariable service = Service();
            service.LoadPlayerSkill(0, 2, 75, 150);
            GlobalVariable g = service.GetGlobalVariable();

            // Diko.xml: +2 ball damage; Nihl.xml: +25 speed; base 100 health, 10 damage, 250 speed.
            Assert.Equal(12, g.sBallDamagePlayer1);
            Assert.Equal(75, g.sHealtBarPlayer1);
            Assert.Equal(10, g.sBallDamagePlayer2);
            Assert.Equal(150, g.sHealtBarPlayer2);
            Assert.Equal(275f, g.fPlayer2Speed);
        }

        [Fact]
        public void DifficultyKeepsItsAiValuesThroughTheFighterLoad()
        {
            IGlobalVariable service = Service();
            service.loadDifficulty("Soft");
            service.LoadPlayerSkill(0, 0, 100, 100);
            GlobalVariable g = service.GetGlobalVariable();

            Assert.Equal(60f, g.fAIInaccuracy);
            Assert.Equal(50f, g.fAIFinisherFailPercent);
            Assert.Equal(0, g.sGameMode);
            Assert.Equal(300f, g.fBallSpeed);
        }

        [Fact]
        public void HardcoreModeTakesItsBaseFromHardCore2Morrow()
        {
            IGlobalVariable service = Service();
            service.GetGlobalVariable().sGameMode = 1;
            service.LoadPlayerSkill(3, 3, 100, 100);
            GlobalVariable g = service.GetGlobalVariable();

            Assert.Equal(1, g.sGameMode);
            Assert.Equal(400f, g.fBallSpeed);
            Assert.Equal(20, g.sBallDamagePlayer1);
        }
    }
}
