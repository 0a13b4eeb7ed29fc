using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SelbeNor.Entity;
using SelbeNor.Interace;
using SelbeNor.Main;
using SkinnedModel;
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

        /// <summary>
        /// The AI returns a ball caught in the middle third alternately diagonally (it hits the
        /// side wall on the way) and straight. The player wins the kick-off and serves straight
        /// from the middle, so the catches alternate AI, player, AI ...; the AI is set to return
        /// every ball at once and to run to where the ball comes.
        /// </summary>
        [Fact]
        public void TheAIAlternatesItsReturnsFromTheMiddle()
        {
            Queue<string> lines = new Queue<string>(MatchPlayer.ToMatch.Split(';'));
            MatchPlayer kickOff = new MatchPlayer("", "wait 1", shown => null);
            int iStep = 0;
            string output = Play.Run(() =>
            {
                if (lines.Count > 0)
                {
                    return lines.Dequeue();
                }
                GlobalVariable g = LocalMatch.Globals();
                g.fAIPerfectHitPercent = 100;
                g.fAIInaccuracy = 0;
                if (++iStep > 1600)
                {
                    return null;
                }
                if (iStep % 2 == 1)
                {
                    return "show";
                }
                return Play.LastShow().Contains(@"texture Screens\KickOff\") ? kickOff.Next() : iStep % 20 == 0 ? "x" : "wait 1";
            }, out _, fullGame: true);

            List<bool> aiDiagonal = new List<bool>();
            int iCatch = 0;
            foreach (Match m in Regex.Matches(output, "cue play SelbeNor_(Annahme|Bande)"))
            {
                if (m.Groups[1].Value == "Bande")
                {
                    aiDiagonal[aiDiagonal.Count - 1] = true;
                }
                else if (iCatch++ % 2 == 0)
                {
                    aiDiagonal.Add(false);
                }
            }
            Assert.Equal(new[] { true, false, true, false }, aiDiagonal.Take(4));
        }

        /// <summary>
        /// A fighter's round-end clip gives way to idle when idle is asked for, even on a fighter
        /// that has not walked since it was loaded; the choose pose ends a lost round's clip, so
        /// walking starts again.
        /// </summary>
        [Fact]
        public void RoundEndClipsGiveWayToIdleAndTheChoosePoseToWalking()
        {
            TankDamageTests.InMatch((game, logic, globals) =>
            {
                IGlobalVariable iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
                SkinningData skinning;
                iGlobalVariable.getGladiatorSkinningData(out skinning);
                Gladiator Fighter(AnimationType first, AnimationType then)
                {
                    Gladiator gladiator = new Gladiator(game);
                    gladiator.Animation.LoadAnimation(iGlobalVariable.GetContentManager().GLADIATOR, 0, ref game);
                    gladiator.Animation.StartAnimation(first);
                    gladiator.Animation.StartAnimation(then);
                    return gladiator;
                }
                Assert.Same(skinning.AnimationClips["idle"], Fighter(AnimationType.WinRound, AnimationType.Idle).Animation.ANIMATIONPLAYER.CurrentClip);
                Assert.Same(skinning.AnimationClips["idle"], Fighter(AnimationType.LooseRound, AnimationType.Idle).Animation.ANIMATIONPLAYER.CurrentClip);

                Gladiator loser = Fighter(AnimationType.LooseRound, AnimationType.ChoosePlayer);
                loser.Animation.StartAnimation(AnimationType.WalkLeft);
                Assert.Same(skinning.AnimationClips["run_left"], loser.Animation.ANIMATIONPLAYER.CurrentClip);
            });
        }
    }
}
