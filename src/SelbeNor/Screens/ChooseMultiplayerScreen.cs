using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SelbeNor.Interace;
using SelbeNor.Audio;
using BravoRio.Engine.Generals;

namespace SelbeNor.Screens
{
    /// <summary>
    /// Multiplayer selection screen, the two-pad twin of ChooseSinglePlayerScreen. Every array
    /// below is indexed [0] master, [1] secondary. Each player runs through his own
    /// iChooseState on his own pad: 0 pick fighter, 1 handicap, 2 ready. Player 2 exists once a
    /// pad other than the master's pressed A or Start (SETSECONDARYCONTROLLE); when both are
    /// ready the skills are loaded and the match starts.
    /// </summary>
    public class ChooseMultiplayerScreen : BaseScreen
    {
        #region inputLocker
        /// <summary>
        /// Set by a stick push, cleared only when the stick X reads exactly 0.
        /// </summary>
        bool[] bKeyLockerStick = new bool[2];
        #endregion
        #region States
        int[] iChooseState = new int[2];
        /// <summary>
        /// (int)PlayerSkills under the player's cursor.
        /// </summary>
        short[] sDecision = new short[2];
        int[] iHandicap = { 100, 100 };
        static readonly int[] iHandicapValues = { 75, 100, 150 };
        #endregion
        #region Texture2D
        Texture2D t2DBackground;
        Texture2D t2DSmallFrame;
        Texture2D t2DBigFrame;
        Texture2D t2DAButton;
        Texture2D t2DBButton;
        Texture2D t2DHandicapLeft;
        Texture2D t2DHandicapRight;
        Texture2D[] t2DPlayer;
        /// <summary>
        /// In the order of iHandicapValues.
        /// </summary>
        Texture2D[] t2DHandicap;
        /// <summary>
        /// Cards and symbols in PlayerSkills order.
        /// </summary>
        Texture2D[] t2DFighter;
        Texture2D[] t2DSymbol;
        #endregion
        #region Positions
        // The layout of ChooseSinglePlayerScreen; the P2 marker takes the place of the AI marker.
        static readonly Vector2[] vSmallFrame = { new Vector2(214, 710), new Vector2(585, 710), new Vector2(971, 710), new Vector2(1345, 710) };
        static readonly Vector2[] vFighter = { new Vector2(219, 748), new Vector2(577, 738), new Vector2(971, 738), new Vector2(1345, 748) };
        static readonly float[][] fMarkerX = { new float[] { 173, 545, 929, 1305 }, new float[] { 473, 844, 1228, 1605 } };
        static readonly float[] fBigFrameX = { 425, 1025 };
        static readonly float[] fSymbolX = { 440, 1182 };
        static readonly float[] fHandicapX = { 562, 1158 };
        #endregion
        SpriteFont spriteFont;
        IStorageManager iStorageManager;

        /// <summary>
        /// Leaving the screen starts the next visit as a fresh one. Whether player 2 has joined
        /// lives in GlobalVariable, so he stays in after a match (TryAgain, choose fighters).
        /// </summary>
        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                if (value == false)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        ResetPlayer(i);
                    }
                }
            }
        }

        public ChooseMultiplayerScreen(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");
            sb = new SpriteBatch(game.GraphicsDevice);
            iStorageManager = (IStorageManager)game.Services.GetService(typeof(IStorageManager));

            t2DBackground = iGlobalVariable.GetContentManager().T2DBACKGROUND;
            t2DSmallFrame = iGlobalVariable.GetContentManager().T2DSMALLFRAME;
            t2DBigFrame = iGlobalVariable.GetContentManager().T2DBIGFRAME;
            t2DAButton = iGlobalVariable.GetContentManager().T2DABUTTON;
            t2DBButton = iGlobalVariable.GetContentManager().T2DBBUTTON;
            t2DHandicapLeft = iGlobalVariable.GetContentManager().T2DHANDICAPLEFT;
            t2DHandicapRight = iGlobalVariable.GetContentManager().T2DHANDICAPRIGHT;
            t2DHandicap = new Texture2D[] {
                iGlobalVariable.GetContentManager().T2DHANDICAP75, iGlobalVariable.GetContentManager().T2DHANDICAP100,
                iGlobalVariable.GetContentManager().T2DHANDICAP150 };
            t2DPlayer = new Texture2D[] { iGlobalVariable.GetContentManager().T2DPLAYER1, iGlobalVariable.GetContentManager().T2DPLAYER2 };
            t2DFighter = new Texture2D[] {
                iGlobalVariable.GetContentManager().T2DDIKO, iGlobalVariable.GetContentManager().T2DNIHIL,
                iGlobalVariable.GetContentManager().T2DGOOZE, iGlobalVariable.GetContentManager().T2DISI };
            t2DSymbol = new Texture2D[] {
                iGlobalVariable.GetContentManager().T2DDIKOSYMBOL, iGlobalVariable.GetContentManager().T2DNIHILSYMBOL,
                iGlobalVariable.GetContentManager().T2DGOOZESYMBOL, iGlobalVariable.GetContentManager().T2DISISYMBOL };
        }

        void ResetPlayer(int i)
        {
            iChooseState[i] = 0;
            sDecision[i] = (short)PlayerSkills.Diko;
            iHandicap[i] = 100;
            bKeyLockerStick[i] = false;
        }

        //Functions
        #region Update
        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            if (!iGlobalVariable.GetGlobalVariable().SETSECONDARYCONTROLLE)
            {
                JoinPlayer2();
            }

            // B at the master's first step leaves the screen and drops player 2.
            if (UpdatePlayer(0, eController.Master, iGlobalVariable.GetGlobalVariable().MASTERPLAYER))
            {
                if (iGlobalVariable.GetGlobalVariable().SETSECONDARYCONTROLLE)
                {
                    iStorageManager.KillPlayer2();
                }
                this.Activate = false;
                return ScreenManager.ScreenManager.ScreenName.MultiplayerMode;
            }

            // B at player 2's first step drops only him; another pad may join in his place.
            if (iGlobalVariable.GetGlobalVariable().SETSECONDARYCONTROLLE &&
                UpdatePlayer(1, eController.Secondary, iGlobalVariable.GetGlobalVariable().SECONDARYPLAYER))
            {
                iStorageManager.KillPlayer2();
            }

            if (iChooseState[0] == 2 && iChooseState[1] == 2)
            {
                //End Screen --> Start Game
                if (Guide.IsTrialMode)
                {
                    // Trial mode always starts the same match at handicap 150 each.
                    iGlobalVariable.LoadPlayerSkill(0, 0, 150, 150);
                }
                else
                {
                    iGlobalVariable.LoadPlayerSkill(sDecision[0], sDecision[1], iHandicap[0], iHandicap[1]);
                }
                return ScreenManager.ScreenManager.ScreenName.Multiplayer;
            }
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// <summary>
        /// A pad other than the master's pressing A or Start becomes the secondary controller.
        /// CInput sees a newly assigned pad without its old presses, so the joining A does not
        /// also pick his fighter.
        /// </summary>
        void JoinPlayer2()
        {
            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
            {
                GamePadState state = GamePad.GetState(pad);
                if (pad != iGlobalVariable.GetGlobalVariable().MASTERPLAYER &&
                    (state.Buttons.A == ButtonState.Pressed || state.Buttons.Start == ButtonState.Pressed))
                {
                    iGlobalVariable.GetGlobalVariable().SECONDARYPLAYER = pad;
                    iGlobalVariable.GetGlobalVariable().SETSECONDARYCONTROLLE = true;
                    ResetPlayer(1);
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                    return;
                }
            }
        }

        /// <summary>
        /// One player's stick, B and A, read from his own pad. Returns true for B at his first
        /// step.
        /// </summary>
        bool UpdatePlayer(int i, eController controller, PlayerIndex pad)
        {
            iInput.AsignePlayerIndex(controller);

            float fStickX = GamePad.GetState(pad).ThumbSticks.Left.X;
            if (fStickX == 0)
            {
                bKeyLockerStick[i] = false;
            }
            else if (!bKeyLockerStick[i])
            {
                bKeyLockerStick[i] = true;
                StepChoice(i, fStickX < 0 ? -1 : 1);
            }

            #region B Button
            if (iInput.BButtonBActivate == true)
            {
                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_MenuBack);
                if (iChooseState[i] == 0)
                {
                    return true;
                }
                // Trial mode reached ready straight from 0, so going back also jumps to 0.
                iChooseState[i] = Guide.IsTrialMode ? 0 : iChooseState[i] - 1;
            }
            #endregion
            #region A Button
            if (iInput.BButtonAActivate == true && iChooseState[i] < 2)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_PlayerChoose);
                if (iChooseState[i] == 0)
                {
                    iHandicap[i] = 100;
                }
                iChooseState[i]++;
                if (Guide.IsTrialMode)
                {
                    // Trial mode skips the handicap and fixes it at 150; the fighter stays Diko.
                    iHandicap[i] = 150;
                    iChooseState[i] = 2;
                }
            }
            #endregion
            return false;
        }

        /// <summary>
        /// A stick push moves the fighter cursor (step 0) or the handicap (step 1); both stop at
        /// their ends. In trial mode the choice is fixed and the push only plays the back sound.
        /// </summary>
        void StepChoice(int i, int iDirection)
        {
            if (Guide.IsTrialMode)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                return;
            }
            if (iChooseState[i] == 0)
            {
                int iFighter = sDecision[i] + iDirection;
                if (iFighter >= (int)PlayerSkills.Diko && iFighter <= (int)PlayerSkills.Isi)
                {
                    sDecision[i] = (short)iFighter;
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Playerchange);
                }
            }
            else if (iChooseState[i] == 1)
            {
                int iIndex = Array.IndexOf(iHandicapValues, iHandicap[i]) + iDirection;
                if (iIndex >= 0 && iIndex < iHandicapValues.Length)
                {
                    iHandicap[i] = iHandicapValues[iIndex];
                    iSoundManager.PlaySfxImmediate(iDirection < 0 ? AudioFile.SelbeNor_HandicapDown : AudioFile.SelbeNor_HandicapUp);
                }
            }
        }
        #endregion

        #region Draw
        public override void Draw()
        {
            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
            {
                sb.Begin(SpriteBlendMode.AlphaBlend,
                          SpriteSortMode.Deferred,
                          SaveStateMode.SaveState,
                          Matrix.CreateScale(0.333f, 0.333f, 1));
            }
            else
            {
                sb.Begin(SpriteBlendMode.AlphaBlend,
                              SpriteSortMode.Deferred,
                              SaveStateMode.SaveState);
            }

            sb.Draw(t2DBackground, new Vector2(0, 0), Color.White);
            for (int iFighter = 0; iFighter < t2DFighter.Length; iFighter++)
            {
                sb.Draw(t2DSmallFrame, vSmallFrame[iFighter], Color.White);
                sb.Draw(t2DFighter[iFighter], vFighter[iFighter], Color.White);
            }
            sb.Draw(t2DBigFrame, new Vector2(fBigFrameX[0], 110), Color.White);
            sb.Draw(t2DBigFrame, new Vector2(fBigFrameX[1], 110), Color.White);

            DrawPlayer(0);
            if (iGlobalVariable.GetGlobalVariable().SETSECONDARYCONTROLLE)
            {
                DrawPlayer(1);
            }
            else
            {
                sb.DrawString(spriteFont, "PRESS A TO JOIN", new Vector2(fSymbolX[1], 383), Color.White);
            }

            sb.Draw(t2DAButton, new Vector2(1475, 985), Color.White);
            sb.Draw(t2DBButton, new Vector2(1698, 985), Color.White);
            sb.DrawString(spriteFont, "ACCEPT", new Vector2(1530, 997), Color.White);
            sb.DrawString(spriteFont, "BACK", new Vector2(1756, 997), Color.White);
            sb.End();
        }

        /// <summary>
        /// The player's marker over the card under his cursor, that fighter's symbol in his big
        /// frame, his handicap from step 1 on, and READY once he is done.
        /// </summary>
        void DrawPlayer(int i)
        {
            sb.Draw(t2DPlayer[i], new Vector2(fMarkerX[i][sDecision[i]], 675), Color.White);
            sb.Draw(t2DSymbol[sDecision[i]], new Vector2(fSymbolX[i], 142), Color.White);

            if (iChooseState[i] > 0)
            {
                sb.Draw(t2DHandicapLeft, new Vector2(fHandicapX[i], 637), Color.White);
                sb.Draw(t2DHandicap[Array.IndexOf(iHandicapValues, iHandicap[i])], new Vector2(fHandicapX[i] + 22, 637), Color.White);
                sb.Draw(t2DHandicapRight, new Vector2(fHandicapX[i] + 166, 637), Color.White);
            }
            if (iChooseState[i] == 2)
            {
                sb.DrawString(spriteFont, "READY", new Vector2(fHandicapX[i] + 40, 580), Color.White);
            }
        }
        #endregion
    }
}
