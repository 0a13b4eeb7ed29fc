//XNA Framwork
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
//SelbeNor Framwork
using SelbeNor.ScreenManager;
using SelbeNor.Entity;
using SelbeNor.Main;
using SelbeNor.ParticelSystem;
//Audio
using SelbeNor.Audio;
using SelbeNor.Interace;


namespace SelbeNor.Screens
{
    /// <summary>
    /// Screen around a _2PlayerGame component: Update turns the component's PLAYER1WIN and
    /// PLAYER2WIN flags into per-match round tallies and global match totals, and returns the next
    /// screen, TrialMode, PauseScreen or TryAgainScreen, or Null while play continues.
    /// </summary>
    public class Multiplayer : BaseScreen
    {
        //Fonts
        private SpriteFont spriteFont;
        
        private bool bKeyLockerUp;
        private bool bKeyLockerDown;
        /// <summary>
        /// Latch so that holding Start requests the pause screen once; it is cleared only after
        /// Start is released.
        /// </summary>
        private bool bKeyPauseScreenLocker;

        private int iCurrentState;

        private bool bFade;

        private _2PlayerGame C2PlayerGame;

        private ISoundManager iSoundManager;

        private int iRoundCounterPlayer1;
        private int iRoundCounterPlayer2;
        /// <summary>
        /// Guards the round tally so a win flag that stays set over several Updates, while an
        /// animation plays, is counted once.
        /// </summary>
        private bool bIncreaseRoundCounter = true;

        /// <summary>
        /// Round wins a player needs to take the match, set from the settings at the start of each
        /// Update.
        /// </summary>
        private int iRoundCounter;

        public Multiplayer(Game game, int iId) : base(game,iId)
        {
            //Load all Fonts
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");

            bKeyPauseScreenLocker = false;

            iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));

            C2PlayerGame = new _2PlayerGame(game,game.Content);
            C2PlayerGame.Enabled = false;
            C2PlayerGame.Visible = false;
            C2PlayerGame.SpriteBatch = sb;
        }
        /// <summary>
        /// Called from Update when no game component exists; builds it hidden and disabled, as the
        /// constructor does.
        /// </summary>
        public void LoadGame()
        {
            C2PlayerGame = new _2PlayerGame(game, game.Content);
            C2PlayerGame.Enabled = false;
            C2PlayerGame.Visible = false;
            C2PlayerGame.SpriteBatch = sb;
        }

        public override void DisposeGame()
        {
           
        }

        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set {
                bIsScreenActivate = value;
                // Leaving the screen clears both key latches and sets the state value to 20.
                if (value == false)
                {
                    bKeyLockerUp = false;
                    bKeyLockerDown = false;
                    iCurrentState = 20;
                }
            }
        }

        /// <summary>
        /// Resets the game, the current match's round tallies and the global round counter, and
        /// rearms win counting; the global match totals in the Number0 and Number1 fields are not
        /// touched.
        /// </summary>
        public void ReInitGame()
        {
            C2PlayerGame.ReInit();
            C2PlayerGame.Enabled = false;
            C2PlayerGame.Visible = false;

            iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter = 0;

            iRoundCounterPlayer1 = 0;
            iRoundCounterPlayer2 = 0;
            bIncreaseRoundCounter = true;

        }


        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            if (C2PlayerGame == null)
            {
                LoadGame();
            }

            // Three rounds need 2 wins and five rounds need 3; any other setting keeps the
            // previous value.
            if (iGlobalVariable.getSettings().iRoundCount == 3)
            {
                iRoundCounter = 2;
            }
            else if (iGlobalVariable.getSettings().iRoundCount == 5)
            {
                iRoundCounter = 3;
            }

            // When the component raises SPLATTERCOUNTER, it is disabled and the screen switches to
            // trial mode before any input or win handling.
            if (C2PlayerGame.SPLATTERCOUNTER)
            {
                C2PlayerGame.Enabled = false;
                return ScreenManager.ScreenManager.ScreenName.TrialMode;
            }

            GamePadState padState = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER);
            GamePadButtons buttons = padState.Buttons;

            if (buttons.Start == ButtonState.Pressed)
            {
                if (bKeyPauseScreenLocker == false)
                {
                    bKeyPauseScreenLocker = true;

                    C2PlayerGame.Enabled = false;
                    return ScreenManager.ScreenManager.ScreenName.PauseScreen;
                }
            }
            else
            {
                // The latch is cleared only once Start reads as released, so the next press pauses
                // again.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).Buttons.Start == ButtonState.Released)
                {
                    bKeyPauseScreenLocker = false;
                }
            }

            if (C2PlayerGame.PLAYER1WIN == true || C2PlayerGame.PLAYER2WIN == true)
            {
                if (C2PlayerGame.PLAYER1WIN == true)
                {
                    // Counts this round once, plays the win sound and bumps the global round
                    // counter; later Updates with the flag still set skip this.
                    if (bIncreaseRoundCounter == true)
                    {
                        bIncreaseRoundCounter = false;
                        iRoundCounterPlayer1++;
                        iSoundManager.PlaySfxWithoutCue(AudioFile.Ingame_player1wins);
                        iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter++;
                    }
                    // Match won: with five rounds set, iRoundCounter is 3, so player 1's third
                    // round win reaches here.
                    if (iRoundCounterPlayer1 == iRoundCounter)
                    {
                        iGlobalVariable.GetGlobalVariable().bPlayer1Wins = true;
                        // While playDieAnimation returns true, nothing is returned here and Update
                        // ends with the music and Null; once it returns false, the match is
                        // recorded and the screen moves on.
                        if (C2PlayerGame.playDieAnimation(1, gameTime) == false)
                        {
                            // Number0 acts as a units digit carrying into Number1: a win at 9 sets
                            // it to 0 and increments Number1.
                            iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer1Number0++;
                            if (iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer1Number0 == 10)
                            {
                                iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer1Number0 = 0;
                                iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer1Number1++;
                            }

                            bIncreaseRoundCounter = true;
                            C2PlayerGame.Enabled = false;
                            iRoundCounterPlayer1 = 0;
                            iRoundCounterPlayer2 = 0;
                            // iRoundCounter is set again from the settings at the start of the
                            // next Update.
                            iRoundCounter = 0;
                            iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter = 0;
                            return ScreenManager.ScreenManager.ScreenName.TryAgainScreen;
                        }
                    }
                    else
                    {
                        // Round won but match not over: once the round animation finishes,
                        // counting is rearmed and ReInit starts the next round.
                        if (C2PlayerGame.playLooseRoundAnimation(1, gameTime) == false)
                        {
                            bIncreaseRoundCounter = true;
                            C2PlayerGame.ReInit();
                        }
                    }
                }
                else
                {
                    if (bIncreaseRoundCounter == true)
                    {
                        bIncreaseRoundCounter = false;
                        iRoundCounterPlayer2++;
                        iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter++;
                       
                        iSoundManager.PlaySfxWithoutCue(AudioFile.Ingame_player2wins);
                    }
                    // Mirrors the player 1 branch with player 2's tally, passing 0 instead of 1 to
                    // the animations and clearing bPlayer1Wins.
                    if (iRoundCounterPlayer2 == iRoundCounter)
                    {
                        iGlobalVariable.GetGlobalVariable().bPlayer1Wins = false;
                        if (C2PlayerGame.playDieAnimation(0, gameTime) == false)
                        {
                            iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer2Number0++;
                            if (iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer2Number0 == 10)
                            {
                                iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer2Number0 = 0;
                                iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer2Number1++;
                            }

                            bIncreaseRoundCounter = true;
                            C2PlayerGame.Enabled = false;
                            iRoundCounterPlayer1 = 0;
                            iRoundCounterPlayer2 = 0;
                            iRoundCounter = 0;
                            iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter = 0;
                            return ScreenManager.ScreenManager.ScreenName.TryAgainScreen;

                        }
                    }
                    else
                    {
                        if (C2PlayerGame.playLooseRoundAnimation(0, gameTime) == false)
                        {
                            bIncreaseRoundCounter = true;
                            C2PlayerGame.ReInit();
                        }
                    }
                }
            }
            else
            {
                // No winner yet: the component is enabled and shown, which also undoes the
                // disabling done when pausing.
                C2PlayerGame.Enabled = true;
                C2PlayerGame.Visible = true;
            }

            // Reached on every Update that does not switch screens, so the music call repeats on
            // each of them.
            iSoundManager.PlayMusik(AudioFile.IngameMusik);
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        public override void Draw()
        {
            
        }
    }
}
