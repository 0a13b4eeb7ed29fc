//XNA Framwork
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
//SelbeNor Framwork
using SelbeNor.Main;
using SelbeNor.Interace;
//Audio
using SelbeNor.Audio;


namespace SelbeNor.Screens
{
    /// <summary>
    /// Match screen for one player against the AI, the twin of Multiplayer for _1PlayerGame. It
    /// tallies round wins, hands off to the pause and try-again screens, and keeps the global
    /// match tally in two decimal digits.
    /// </summary>
    public class SinglePlayer : BaseScreen
    {
        #region Declerations

        private _1PlayerGame C1PlayerGame;

        /// <summary>
        /// Set while Start is held so one press opens the pause screen only once.
        /// </summary>
        private bool bKeyPauseScreenLocker;

        private int iRoundCounterPlayer1;
        private int iRoundCounterAIPlayer;
        /// <summary>
        /// Guards the once-per-round scoring. It stays false from the frame a win is first seen
        /// until the round animation finishes or the match is reset.
        /// </summary>
        private bool bIncreaseRoundCounter = true;

        #endregion

        public SinglePlayer(Game game, int iId)
            : base(game, iId)
        {
            C1PlayerGame = new _1PlayerGame(game, game.Content);
            C1PlayerGame.Enabled = false;
            C1PlayerGame.Visible = false;
        }

        /// <summary>
        /// Resets the match and the round tallies for a fresh match. The two-digit match tallies
        /// are kept. ScreenManager calls this on every way out of a match.
        /// </summary>
        public void ReInitGame()
        {
            C1PlayerGame.ReInit();
            C1PlayerGame.Enabled = false;
            C1PlayerGame.Visible = false;

            iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter = 0;

            iRoundCounterPlayer1 = 0;
            iRoundCounterAIPlayer = 0;
            bIncreaseRoundCounter = true;
        }

        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            if (C1PlayerGame.SPLATTERCOUNTER)
            {
                C1PlayerGame.Enabled = false;
                return ScreenManager.ScreenManager.ScreenName.TrialMode;
            }

            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).Buttons.Start == ButtonState.Pressed)
            {
                if (bKeyPauseScreenLocker == false)
                {
                    bKeyPauseScreenLocker = true;

                    C1PlayerGame.Enabled = false;
                    return ScreenManager.ScreenManager.ScreenName.PauseScreen;
                }
            }
            else
            {
                bKeyPauseScreenLocker = false;
            }

            if (C1PlayerGame.PLAYER1WIN)
            {
                if (RoundWon(ref iRoundCounterPlayer1, AudioFile.Ingame_player1wins, 1, gameTime))
                {
                    return ScreenManager.ScreenManager.ScreenName.TryAgainScreen;
                }
            }
            else if (C1PlayerGame.AIPLAYERWIN)
            {
                if (RoundWon(ref iRoundCounterAIPlayer, AudioFile.Ingame_player1yousuck, 0, gameTime))
                {
                    return ScreenManager.ScreenManager.ScreenName.TryAgainScreen;
                }
            }
            else
            {
                // Re-shown every frame after the pause or the round animations disabled it.
                C1PlayerGame.Enabled = true;
                C1PlayerGame.Visible = true;
            }

            iSoundManager.PlayMusik(AudioFile.IngameMusik);
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// <summary>
        /// Scores a won round once, then plays the round animation and starts the next round, or
        /// on match point the die animation. sLoser is 0 when player 1 lost, 1 when the AI lost.
        /// Returns true once the die animation has finished and the match is over.
        /// </summary>
        private bool RoundWon(ref int iRoundCounterWinner, AudioFile audioFile, short sLoser, GameTime gameTime)
        {
            GlobalVariable globalVariable = iGlobalVariable.GetGlobalVariable();
            if (bIncreaseRoundCounter == true)
            {
                bIncreaseRoundCounter = false;
                iRoundCounterWinner++;
                iSoundManager.PlaySfxWithoutCue(audioFile);
                globalVariable.iGlobalRoundCounter++;
            }

            // Wins needed: best of 3 needs 2, best of 5 needs 3.
            if (iRoundCounterWinner < (iGlobalVariable.getSettings().iRoundCount == 5 ? 3 : 2))
            {
                if (C1PlayerGame.playLooseRoundAnimation(sLoser, gameTime) == false)
                {
                    bIncreaseRoundCounter = true;
                    C1PlayerGame.ReInit();
                }
                return false;
            }

            globalVariable.bPlayer1Wins = sLoser == 1;
            if (C1PlayerGame.playDieAnimation(sLoser, gameTime))
            {
                return false;
            }

            if (globalVariable.bPlayer1Wins)
            {
                AddMatchWin(ref globalVariable.iRoundCounterPlayer1Number0, ref globalVariable.iRoundCounterPlayer1Number1);
            }
            else
            {
                AddMatchWin(ref globalVariable.iRoundCounterPlayer2Number0, ref globalVariable.iRoundCounterPlayer2Number1);
            }
            C1PlayerGame.Enabled = false;
            return true;
        }

        /// <summary>
        /// Counts one match win in the two-digit tally: Number0 rolls over at 10 into Number1.
        /// </summary>
        private static void AddMatchWin(ref int iNumber0, ref int iNumber1)
        {
            iNumber0++;
            if (iNumber0 == 10)
            {
                iNumber0 = 0;
                iNumber1++;
            }
        }
    }
}
