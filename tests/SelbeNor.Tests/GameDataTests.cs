using System;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// The rules the matches rest on, read from the data files by the game's IGlobalVariable
    /// service: a fighter's profile on the base, its health scaled by the handicap; a difficulty's AI values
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
        public void FightersPlayTheProfileTheirBarsShowAndTheHealthScaledByTheHandicap()
        {
            IGlobalVariable service = Service();
            // the choose screen's POWER, ARMOR, SPEED bars of Diko (0), Nihil (1), Gooze (2); bar 3
            // is the base, which Isi (3) plays with
            int[,] bars = { { 3, 4, 2 }, { 2, 3, 4 }, { 4, 2, 3 } };
            float[] sums = new float[3];
            for (int iFighter = 0; iFighter < 3; iFighter++)
            {
                service.LoadPlayerSkill(iFighter, 3, 100, 100);
                GlobalVariable g = service.GetGlobalVariable();
                float[] diff = { g.sBallDamagePlayer1 - g.sBallDamagePlayer2, g.sHealtBarPlayer1 - g.sHealtBarPlayer2, g.fPlayer1Speed - g.fPlayer2Speed };
                for (int iBar = 0; iBar < 3; iBar++)
                {
                    Assert.Equal(bars[iFighter, iBar] - 3, Math.Sign(diff[iBar]));
                    sums[iBar] += diff[iBar];
                }
            }
            // a bar 2 takes off what a bar 4 adds
            Assert.Equal(new float[3], sums);

            // base 100 health: Diko's 110 at 75 %, Gooze's 90 at 150 %
            service.LoadPlayerSkill(0, 2, 75, 150);
            Assert.Equal(82, service.GetGlobalVariable().sHealtBarPlayer1);
            Assert.Equal(135, service.GetGlobalVariable().sHealtBarPlayer2);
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
