using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using SelbeNor.Entity;
using SelbeNor.Interace;
using Xunit;

namespace SelbeNor.Tests
{
    /// <summary>
    /// A ball past the tank line: the shooter's damage, multiplied by his power bar, which empties;
    /// the hit fighter turns critical at his own share of his health (health / 100 × sCritcalSection).
    /// Driven through the match's Logic in a running game.
    /// </summary>
    public class TankDamageTests
    {
        /// <summary>
        /// Full game: Diko at handicap 150 against Gooze at 75 (health 165 and 67, damage 10 and 12;
        /// critical at 41.25 and 16.75); act runs on the match's first frame with the game, its Logic and globals.
        /// </summary>
        internal static void InMatch(Action<Game, Logic, GlobalVariable> act)
        {
            Queue<string> lines = new Queue<string>(
                (MatchPlayer.ToChoose + "a;right;a;right;right;a;left;a;wait 5").Split(';'));
            Play.Run(() =>
            {
                if (lines.Count > 0)
                {
                    return lines.Dequeue();
                }
                IGlobalVariable globals = (IGlobalVariable)Play.Current.Services.GetService(typeof(IGlobalVariable));
                act(Play.Current, globals.getLogic(), globals.GetGlobalVariable());
                return null;
            }, out _, fullGame: true);
        }

        static Gladiator Fighter(Game game, string strName, short sHealth, short sPowerBar, float fZ)
        {
            Gladiator gladiator = new Gladiator(game);
            gladiator.Name = strName;
            gladiator.sHealth = sHealth;
            gladiator.sPowerBar = sPowerBar;
            gladiator.position = new Vector3(0, 0, fZ);
            return gladiator;
        }

        /// <summary>The shooter's ball passes the loser's tank line (the player's at +Z, the AI's at -Z).</summary>
        static void Hit(Game game, Logic logic, Gladiator shooter, Gladiator loser)
        {
            Ball ball = new Ball(ref game);
            ball.position = new Vector3(0, 20, loser.position.Z > 0 ? 200 : -200);
            ball.bIsFlying = true;
            short sEnemyActivateItem = 0;
            logic.CollisionCheckBallTank(ref ball, ref shooter, ref loser, (short)(loser.position.Z > 0 ? 0 : 1), ref sEnemyActivateItem);
            Assert.False(ball.bIsFlying);
            Assert.True(shooter.bBallAttached);
        }

        [Fact]
        public void DamageFollowsTheShootersPowerBarWhichEmpties()
        {
            InMatch((game, logic, globals) =>
            {
                Gladiator player = Fighter(game, "Player1", 150, 0, 150);
                foreach (short sPowerBar in new short[] { 2, 5, 6 })
                {
                    Gladiator ai = Fighter(game, "AI", 75, sPowerBar, -150);
                    Hit(game, logic, ai, player);
                    Assert.Equal(0, ai.sPowerBar);
                }
                Assert.Equal(150 - 12 - 24 - 60, player.sHealth);

                Gladiator target = Fighter(game, "AI", 75, 0, -150);
                Hit(game, logic, player, target);
                Assert.Equal(75 - 10, target.sHealth);
            });
        }

        [Fact]
        public void EachSideTurnsCriticalAtItsOwnThreshold()
        {
            InMatch((game, logic, globals) =>
            {
                Gladiator player = Fighter(game, "Player1", 40, 0, 150);
                Gladiator ai = Fighter(game, "AI", 30, 0, -150);

                Hit(game, logic, ai, player);
                Assert.True(globals.bPlayer1IsCritical);

                Hit(game, logic, player, ai);
                Assert.False(globals.bPlayer2IsCritical);
                Hit(game, logic, player, ai);
                Assert.True(globals.bPlayer2IsCritical);
            });
        }
    }
}
