/*
 * Runs the single-player character select: one gladiator is picked for each side from four, each
 * side gets a handicap of 75, 100 or 150, and the picks go to iGlobalVariable.LoadPlayerSkill
 * before the SinglePlayer screen name is returned. Update drives a four-step state machine in
 * iCurrentChooseState from the master gamepad: 0 picks side one, 1 sets its handicap, 2 picks side
 * two, 3 sets its handicap. A cursor in iCurrentState moves over 0, 20, 40 and 60, A goes forward
 * and B goes back. Draw turns the cursor and the locked pick into sDecisionPlayer1 and
 * sDecisionPlayer2, renders everything into an off-screen target, and copies that to the screen
 * through a brightness effect. Both methods create the two Gladiator objects lazily, because
 * leaving the screen sets them to null, and in trial mode the cursor cannot move and both
 * handicaps are forced to 150.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SelbeNor.ScreenManager;
using SelbeNor.Entity;
using SelbeNor.Audio;
using SelbeNor.Main;

namespace SelbeNor.Screens
{
    /// <summary>
    /// All selection state lives in fields so it survives between frames; both exit paths in Update
    /// reset these fields to their starting values, so each visit starts at step 0.
    /// </summary>
    public class ChooseSinglePlayerScreen : BaseScreen
    {
        //Variables 
        #region EffectNames
        const string brightness = "brightness";
        #endregion
        #region Fonts
        SpriteFont spriteFontVS, spriteFontPlayerName;
        #endregion
        #region inputLocker
        /// <summary>
        /// Edge lockers: the first frame the left stick leaves centre sets one, so one push moves
        /// the cursor or a handicap by exactly one step. Both are cleared only when the stick's X
        /// reads exactly 0, and that clearing sits in the leftward branch of Update but also ends a
        /// rightward push.
        /// </summary>
        private bool bKeyLockerLeft = false;
        private bool bKeyLockerRight = false;
        #endregion
        #region PlayerModels
        /// <summary>
        /// Hover planes drawn left and right of the VS title; the constructor gives every mesh part
        /// the info-text effect, whose matWorldViewProj, ColorMap and NormalMap parameters Draw
        /// sets each frame.
        /// </summary>
        Model mPlane1;
        Model mPlane2;
        #endregion
        #region CameraMatrix
        Matrix cameraProjectionMatrix;
        Matrix cameraViewMatrix;
        /// <summary>
        /// The camera sits 200 units in front of the origin at height 10.839 looking straight down
        /// -Z, so the gladiators at z = 0 are 200 units away, inside the near plane of 100 and far
        /// plane of 5000 set in the constructor.
        /// </summary>
        Vector3 cameraPosition = new Vector3(0, 10.839f, 200);
        Vector3 cameraLookAt = new Vector3(0, 10.839f, 0);
        #endregion
        #region Entity
        //Player
        Gladiator CPlayer1;
        Gladiator CPlayer2;
        #endregion
        #region colors
        Color cGreen = new Color(41, 148, 23);
        #endregion
        #region Texture2D
        /// <summary>
        /// Character cursor stepped by 20: 0, 20, 40 and 60 map to Diko, Nihil, Gooze and Isi, the
        /// same way in Update and Draw.
        /// </summary>
        int iCurrentState;
        /// <summary>
        /// Selection step 0 to 3, as laid out for Update; no other value is ever assigned.
        /// </summary>
        int iCurrentChooseState;

        /// <summary>
        /// Handicaps only take 75, 100 or 150; each stick push moves one value up or down and stops
        /// at the ends.
        /// </summary>
        int iHandicapPlayer1 = 100;
        int iHandicapPlayer2 = 100;

        /// <summary>
        /// Side one's cursor value, stored when A is pressed in step 1; 99 marks "not chosen yet",
        /// and Draw tests it to decide which side the cursor currently drives.
        /// </summary>
        int iPlayerDesicion = 99;

        Texture2D t2DBackground;
        Texture2D t2DSmallFrame;
        Texture2D t2DBigFrame;
        Texture2D t2DSmallBar2;
        Texture2D t2DSmallBar3;
        Texture2D t2DSmallBar4;
        Texture2D t2DInterlace;
        Texture2D t2DDikoSymbol;
        Texture2D t2DNihilSymbol;
        Texture2D t2DGoozeSymbol;
        Texture2D t2DIsiSymbol;

        Effect eInterlanceEffect;

        Texture2D t2DDiko;
        Texture2D t2DGooze;
        Texture2D t2DNihil;
        Texture2D t2DIsi;

        Texture2D t2DPlayer1;
        Texture2D t2DPlayer2;
        Texture2D t2DAButton;
        Texture2D t2DBButton;

        Texture2D t2DHandicap;
        Texture2D t2DHandicapLeft;
        Texture2D t2DHandicapRight;
        Texture2D t2DHandicap75;
        Texture2D t2DHandicap100;
        Texture2D t2DHandicap150;

        /// <summary>
        /// Top-left corner for the final copy of the render target onto the screen.
        /// </summary>
        Vector2 vRenderTarget = Vector2.Zero;

        /// <summary>
        /// Phase of the triangle wave stepped once per Update; bPos is true while the value is
        /// rising.
        /// </summary>
        float fWave = 0.01f;
        bool bPos = true;
        #endregion
        #region SpriteBatch
        //Zum drawen der 2D Texturen
        SpriteBatch effectSpriteBatch;
        /// <summary>
        /// Used for the deferred sprite passes and the final brightness copy; the animated symbols
        /// go through effectSpriteBatch instead so they can be drawn in immediate mode.
        /// </summary>
        SpriteBatch spriteBatch;
        #endregion
        #region GameTime
        /// <summary>
        /// Latest GameTime stored by Update, because Draw takes no arguments but needs
        /// TotalRealTime to animate the symbols and planes.
        /// </summary>
        GameTime gt;
        #endregion
        #region Render Target
        Texture2D renderTargetTexture;
        /// <summary>
        /// Draw renders the whole frame here first; renderTargetTexture receives its content after
        /// the target is unbound.
        /// </summary>
        RenderTarget2D renderTarget;
        #endregion
        #region Effect
        /// <summary>
        /// Brightness effect applied in the last pass of Draw; its parameter name is the brightness
        /// constant.
        /// </summary>
        Effect eMainMenuEffect;
        #endregion
        #region Color
        Color cColorGreen = new Color(41, 148, 28);
        Color cColorOrange = new Color(146, 75, 28);
        Color cColorRed = new Color(237, 28, 36);
        Color cColorRedPlayer = new Color(173, 44, 33);
        #endregion
        SpriteFont spriteFont;
        /// <summary>
        /// Character shown for each side, recomputed in Draw from the cursor; they start at 0 and
        /// are set back to 0 whenever the screen is left.
        /// </summary>
        short sDecisionPlayer1, sDecisionPlayer2;
        /// <summary>
        /// Passed by reference to both Gladiator.Draw calls and never changed in this class.
        /// </summary>
        Vector3 vBall = Vector3.Zero;
        //Constructor 
        public ChooseSinglePlayerScreen(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");
            
            //Render Target für den Helligkeitseffekt
            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;
            // The target matches the back buffer's size and the display format, so the final copy
            // at vRenderTarget covers the screen one-to-one; the 1 is the mip level count.
            renderTarget = new RenderTarget2D(
                game.GraphicsDevice, 
                pp.BackBufferWidth, 
                pp.BackBufferHeight, 
                1,
                game.GraphicsDevice.DisplayMode.Format);

            //Helligkeitseffekt
            eMainMenuEffect = game.Content.Load<Effect>(@"Effects\" + "Helligkeit");
            //2D Sprite
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
            //Fonts
            spriteFontVS = game.Content.Load<SpriteFont>(@"Fonts\" + "Decrepit72");
            spriteFontPlayerName = game.Content.Load<SpriteFont>(@"Fonts\" + "Prefix20");

            // Cursor starts on the first character, Diko.
            iCurrentState = 0;

            effectSpriteBatch = new SpriteBatch(game.GraphicsDevice);
            // Gives Draw a GameTime to read before the first Update stores the real one.
            gt = new GameTime();

            // Most textures and both models come from the shared content holder reached through
            // iGlobalVariable; only the fonts, the effects and side two's marker are loaded here
            // by asset name.
            t2DBackground = iGlobalVariable.GetContentManager().T2DBACKGROUND;
            t2DSmallFrame = iGlobalVariable.GetContentManager().T2DSMALLFRAME;
            t2DBigFrame = iGlobalVariable.GetContentManager().T2DBIGFRAME;
            t2DSmallBar2 = iGlobalVariable.GetContentManager().SMALLBAR2;
            t2DSmallBar3 = iGlobalVariable.GetContentManager().SMALLBAR3;
            t2DSmallBar4 = iGlobalVariable.GetContentManager().SMALLBAR4;
            t2DInterlace = iGlobalVariable.GetContentManager().T2DINTERLACE;

            t2DHandicapLeft = iGlobalVariable.GetContentManager().T2DHANDICAPLEFT;
            t2DHandicapRight = iGlobalVariable.GetContentManager().T2DHANDICAPRIGHT;
            t2DHandicap75 = iGlobalVariable.GetContentManager().T2DHANDICAP75;
            t2DHandicap100 = iGlobalVariable.GetContentManager().T2DHANDICAP100;
            t2DHandicap150 = iGlobalVariable.GetContentManager().T2DHANDICAP150;

            t2DGooze = iGlobalVariable.GetContentManager().T2DGOOZE;
            t2DDiko = iGlobalVariable.GetContentManager().T2DDIKO;
            t2DNihil = iGlobalVariable.GetContentManager().T2DNIHIL;
            t2DIsi = iGlobalVariable.GetContentManager().T2DISI;

            t2DDikoSymbol = iGlobalVariable.GetContentManager().T2DDIKOSYMBOL;
            t2DNihilSymbol = iGlobalVariable.GetContentManager().T2DNIHILSYMBOL;
            t2DGoozeSymbol = iGlobalVariable.GetContentManager().T2DGOOZESYMBOL;
            t2DIsiSymbol = iGlobalVariable.GetContentManager().T2DISISYMBOL;

            t2DPlayer1 = iGlobalVariable.GetContentManager().T2DPLAYER1;
            // Side two's marker has its own image, loaded by name instead of from the shared
            // holder.
            t2DPlayer2 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" + "AI");

            t2DAButton = iGlobalVariable.GetContentManager().T2DABUTTON;
            t2DBButton = iGlobalVariable.GetContentManager().T2DBBUTTON;

            
            eInterlanceEffect = game.Content.Load<Effect>(@"Effects\" + "ChoosePlayerScreenInterlaceEffect");

            // Every mesh part's effect is replaced with the info-text effect; the draw loops rely
            // on it exposing matWorldViewProj, ColorMap and NormalMap.
            mPlane1 = iGlobalVariable.GetContentManager().CHOOSEPLAYERSCREENHOVERPLANE;
            foreach (ModelMesh mesh in mPlane1.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = game.Content.Load<Effect>(@"Effects\" + "ChoosePlayerScreenEffectInfoText");
                }
            }

            // Same effect setup for the right-hand plane.
            mPlane2 = iGlobalVariable.GetContentManager().CHOOSEPLAYERSCREENHOVERPLANE;
            foreach (ModelMesh mesh in mPlane2.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = game.Content.Load<Effect>(@"Effects\" + "ChoosePlayerScreenEffectInfoText");
                }
            }

            // Fixed camera: look from cameraPosition toward cameraLookAt, with a 35.94 degree
            // vertical field of view and the viewport's aspect ratio.
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(35.94f),
                game.GraphicsDevice.Viewport.AspectRatio,
                100,
                5000);
        }

        //Functions
        #region Update
        public override ScreenManager.ScreenManager.ScreenName
            Update(ref GameTime gameTime)
        {
            // Lazy creation, because both exit paths set the players to null; side one is placed
            // at x = -38.382 with Diko's animations and side two at x = 33.382 with Gooze's, both
            // facing forward at scale 1.
            if (CPlayer1 == null)
            {
                CPlayer1 = new Gladiator(game);
                CPlayer1.model = iGlobalVariable.GetContentManager().GLADIATOR;
                CPlayer1.position = new Vector3(-38.382f, -0.0f, 0);
                CPlayer1.rotation = new Vector3(0, MathHelper.ToRadians(0), 0);
                CPlayer1.scale = 1;
                CPlayer1.bBallAttached = true;
                CPlayer1.Name = "Player1";
                CPlayer1.Animation.LoadAnimation(CPlayer1.model, (int)PlayerSkills.Diko, ref game);
            }
            if (CPlayer2 == null)
            {
                CPlayer2 = new Gladiator(game);
                CPlayer2.model = iGlobalVariable.GetContentManager().GLADIATOR;
                CPlayer2.position = new Vector3(33.382f, -0.0f, 0);
                CPlayer2.rotation = new Vector3(0, MathHelper.ToRadians(0), 0);
                CPlayer2.scale = 1;
                CPlayer2.bBallAttached = true;
                CPlayer2.Name = "Player1";
                CPlayer2.Animation.LoadAnimation(CPlayer2.model, (int)PlayerSkills.Gooze, ref game);
            }

            // Stored so Draw can read TotalRealTime from it.
            gt = gameTime;

            // Triangle wave on fWave: it rises to just over 5, then falls to just under 0, and
            // repeats.
            if (bPos)
            {
                fWave += 0.1f;
                if (fWave > 5)
                {
                    bPos = false;
                }
            }
            else
            {
                fWave -= 0.1f;
                if (fWave < 0)
                {
                    bPos = true;
                }
            }

            // Ties iInput to the master controller before the A and B flags are read further down;
            // the stick checks read MASTERPLAYER's gamepad state directly.
            iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);

            // Full version, left push: in steps 0 and 2 the cursor moves one character left, and
            // in steps 1 and 3 the edited side's handicap drops one value.
            if (!Guide.IsTrialMode)
            {
                // Any leftward deflection counts, however small; the stick must return to exactly
                // 0 before the next push registers.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.X < 0)
                {
                    if (iCurrentChooseState == 0 || iCurrentChooseState == 2)
                    {
                        // Runs on every frame the stick is held while a character is being picked,
                        // so after going back from step 3 to step 2, moving the cursor returns
                        // side two's handicap to 100.
                        iHandicapPlayer2 = 100;
                        if (!bKeyLockerLeft)
                        {
                            bKeyLockerLeft = true;
                            // The cursor drops by 20; at 0 no case matches, so it stays on the
                            // first character and no sound plays. Example: starting at 60, two
                            // separate pushes give 40 and then 20.
                            switch (iCurrentState)
                            {
                                case 40:
                                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Playerchange);
                                    iCurrentState = 20;
                                    break;
                                case 20:
                                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Playerchange);
                                    iCurrentState = 0;
                                    break;
                                case 60:
                                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Playerchange);
                                    iCurrentState = 40;
                                    break;
                            }
                        }
                    }
                    else if (iCurrentChooseState == 1 || iCurrentChooseState == 3)
                    {
                        if (!bKeyLockerLeft)
                        {
                            bKeyLockerLeft = true;
                            // Step 1 edits side one and step 3 edits side two; 100 drops to 75 and
                            // 150 to 100, while 75 has no case and stays.
                            switch (iCurrentChooseState == 1 ? iHandicapPlayer1 : iHandicapPlayer2)
                            {
                                case 100: iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_HandicapDown);
                                    if (iCurrentChooseState == 1)
                                    {
                                        iHandicapPlayer1 = 75;
                                    }
                                    else
                                    {
                                        iHandicapPlayer2 = 75;
                                    }
                                    break;
                                case 150: iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_HandicapDown);
                                    if (iCurrentChooseState == 1)
                                    {
                                        iHandicapPlayer1 = 100;
                                    }
                                    else
                                    {
                                        iHandicapPlayer2 = 100;
                                    }
                                    break;
                            }
                        }
                    }

                }
                else
                {
                    // Only an exact 0 releases the lockers; a stick resting slightly off centre
                    // keeps the current push locked.
                    if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.X == 0)
                    {
                        bKeyLockerRight = false;
                        bKeyLockerLeft = false;
                    }
                }
            }
            else
            {
                // Trial mode: a push either way only plays the back sound, once per push; the
                // cursor and handicaps never change.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.X < 0)
                {
                    if (!bKeyLockerLeft)
                    {
                        bKeyLockerLeft = true;
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                    }
                }
                else
                {
                    if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.X == 0)
                    {
                        bKeyLockerRight = false;
                        bKeyLockerLeft = false;
                    }
                }
            }

            #region PlayerRotierung rechter Stick
            // The right stick turns side one's gladiator by 2 per frame, wrapping to 0 once past
            // 360 or -360; only side one's model turns.
            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Right.X > 0)
            {
                CPlayer1.rotation.Y += 2;
                if (CPlayer1.rotation.Y > 360)
                {
                    CPlayer1.rotation.Y = 0;
                }
            }
            else if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Right.X < 0)
            {
                CPlayer1.rotation.Y -= 2;
                if (CPlayer1.rotation.Y < -360)
                {
                    CPlayer1.rotation.Y = 0;
                }
            }
            else
            {
                // With the stick centred, rotation.Y steps back by 2 per frame until it is 0.
                // Every change is 2 and every wrap resets to 0, so the value stays an even whole
                // number and lands exactly on 0: 6 returns through 4 and 2 to 0 in three frames.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Right.X == 0 && CPlayer1.rotation.Y != 0)
                {
                    if (CPlayer1.rotation.Y < 0)
                    {
                        CPlayer1.rotation.Y += 2;
                    }
                    else
                    {
                        CPlayer1.rotation.Y -= 2;
                    }
                }
            }
            #endregion

            // Full version, right push, mirroring the left block: the cursor moves up by 20 in
            // steps 0 and 2, and the handicap rises in steps 1 and 3.
            if (!Guide.IsTrialMode)
            {
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.X > 0)
                {
                    if (iCurrentChooseState == 0 || iCurrentChooseState == 2)
                    {
                        iHandicapPlayer2 = 100;
                        if (!bKeyLockerRight)
                        {
                            bKeyLockerRight = true;
                            if (!Guide.IsTrialMode)
                            {
                                // At 60 no case matches, so the cursor stops on the last
                                // character; three separate pushes from 0 reach 20, 40 and 60.
                                switch (iCurrentState)
                                {
                                    case 0:
                                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Playerchange);
                                        iCurrentState = 20;
                                        break;
                                    case 20:
                                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Playerchange);
                                        iCurrentState = 40;
                                        break;
                                    case 40:
                                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Playerchange);
                                        iCurrentState = 60;
                                        break;
                                }
                            }
                        }
                    }
                    else if (iCurrentChooseState == 1 || iCurrentChooseState == 3)
                    {
                        if (!bKeyLockerRight)
                        {
                            bKeyLockerRight = true;
                            // 75 rises to 100 and 100 to 150; 150 has no case and stays.
                            switch (iCurrentChooseState == 1 ? iHandicapPlayer1 : iHandicapPlayer2)
                            {
                                case 75: iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_HandicapUp);
                                    if (iCurrentChooseState == 1)
                                    {
                                        iHandicapPlayer1 = 100;
                                    }
                                    else
                                    {
                                        iHandicapPlayer2 = 100;
                                    }
                                    break;
                                case 100: iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_HandicapUp);
                                    if (iCurrentChooseState == 1)
                                    {
                                        iHandicapPlayer1 = 150;
                                    }
                                    else
                                    {
                                        iHandicapPlayer2 = 150;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Trial mode, right push: back sound once per push and no change of state.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.X > 0)
                {
                    if (!bKeyLockerRight)
                    {
                        bKeyLockerRight = true;
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                    }
                }
            }
            #region B Button
            // B goes back one step; from step 0 it leaves the screen.
            if (iInput.BButtonBActivate == true)
            {
                //ChooseSkill
                switch (iCurrentChooseState)
                {
                    // Leaving for the difficulty screen: every selection field returns to its
                    // starting value and both players are dropped, so the next visit starts fresh;
                    // Activate is cleared before returning.
                    case 0:
                        //Change Screen
                        this.Activate = false;
                        iCurrentState = 0;
                        iCurrentChooseState = 0;
                        iHandicapPlayer1 = 100;
                        iHandicapPlayer2 = 100;
                        iPlayerDesicion = 99;
                        iPlayerDesicion = 99;
                        sDecisionPlayer1 = 0;
                        sDecisionPlayer2 = 0;
                        CPlayer1 = null;
                        CPlayer2 = null;
                        GC.Collect();
                        iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_MenuBack);
                        return SelbeNor.ScreenManager.ScreenManager.ScreenName.SinglePlayerDifficulty;
                    // Back from side one's handicap to picking side one; the locked pick is
                    // cleared and the cursor returns to Diko. Side one's handicap is left as it
                    // was, but A in step 0 sets it to 100 again.
                    case 1:
                        iCurrentChooseState = 0;
                        iPlayerDesicion = 99;
                        iCurrentState = 0;
                        sDecisionPlayer1 = 0;
                        sDecisionPlayer2 = 0;
                        iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_MenuBack);
                        break;
                    // Back from picking side two to side one's handicap; iPlayerDesicion keeps
                    // side one's pick, while iCurrentState still holds side two's cursor position.
                    case 2:
                        iCurrentChooseState = 1;
                        iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_MenuBack);
                        break;
                    // Back from side two's handicap to picking side two; in trial mode step 0
                    // jumped straight to step 3, so going back lands on step 0 instead.
                    case 3:
                            iCurrentChooseState = 2;
                            iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_MenuBack);
                            if (Guide.IsTrialMode)
                            {
                                iCurrentChooseState = 0;
                            }
                        break;
                }
            }
            #endregion
            #region A Button
            // A goes forward one step; from step 3 it starts the match.
            if (iInput.BButtonAActivate == true)
            {
                //ChooseSkill
                switch (iCurrentChooseState)
                {
                    // Confirms side one's character: its handicap starts at 100 and its gladiator
                    // plays WinRound. Trial mode skips straight to step 3 with both handicaps at
                    // 150, leaving iPlayerDesicion at 99.
                    case 0:
                        iHandicapPlayer1 = 100;
                        iCurrentChooseState = 1;
                        CPlayer1.Animation.StartAnimation(AnimationType.WinRound);
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_PlayerChoose);
                        if (Guide.IsTrialMode)
                        {
                            iCurrentChooseState = 3;
                            iHandicapPlayer1 = 150;
                            iHandicapPlayer2 = 150;
                        }
                        break;
                    // Locks side one's character. After going back from step 2, iCurrentState
                    // holds side two's cursor, and the 99 check keeps it from overwriting side
                    // one's earlier pick; the cursor then resets to Diko for side two.
                    case 1:
                        iCurrentChooseState = 2;
                        if (iPlayerDesicion == 99)
                        {
                            iPlayerDesicion = iCurrentState;
                        }
                        iCurrentState = 0;
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_PlayerChoose);
                        break;
                    // Confirms side two's character: its handicap starts at 100 and its gladiator
                    // plays WinRound.
                    case 2:
                        iCurrentChooseState = 3;
                        iHandicapPlayer2 = 100;
                        CPlayer2.Animation.StartAnimation(AnimationType.WinRound);
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_PlayerChoose);

                        break;
                    // Side one's skill comes from the locked iPlayerDesicion and side two's from
                    // the live cursor; for example, Nihil locked as 20 and the cursor on 60 give
                    // PlayerSkills.Nihil and PlayerSkills.Isi.
                    case 3:
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_PlayerChoose);
                        //End Screen --> Start Game
                        int iPlayer1 = 0, iPlayer2 = 0;
                        switch (iPlayerDesicion)
                        {
                            case 0: iPlayer1 = (int)PlayerSkills.Diko; break;
                            case 20: iPlayer1 = (int)PlayerSkills.Nihil; break;
                            case 40: iPlayer1 = (int)PlayerSkills.Gooze; break;
                            case 60: iPlayer1 = (int)PlayerSkills.Isi; break;
                        }
                        switch (iCurrentState)
                        {
                            case 0: iPlayer2 = (int)PlayerSkills.Diko; break;
                            case 20: iPlayer2 = (int)PlayerSkills.Nihil; break;
                            case 40: iPlayer2 = (int)PlayerSkills.Gooze; break;
                            case 60: iPlayer2 = (int)PlayerSkills.Isi; break;
                        }

                        // Trial mode passes 0 for both characters and 150 for both handicaps,
                        // whatever was shown.
                        if (Guide.IsTrialMode)
                        {
                            iGlobalVariable.LoadPlayerSkill(0, 0, 150, 150);
                        }
                        else
                        {
                            iGlobalVariable.LoadPlayerSkill(iPlayer1, iPlayer2, iHandicapPlayer1, iHandicapPlayer2);
                        }
                            // Same reset as leaving with B, so coming back to this screen starts
                            // at step 0 with handicaps of 100.
                            CPlayer1 = null;
                            CPlayer2 = null;
                            GC.Collect();
                          
                            iCurrentState = 0;
                            iCurrentChooseState = 0;
                            iHandicapPlayer1 = 100;
                            iHandicapPlayer2 = 100;
                            iPlayerDesicion = 99;
                            sDecisionPlayer1 = 0;
                            sDecisionPlayer2 = 0;
                        return SelbeNor.ScreenManager.ScreenManager.ScreenName.SinglePlayer;
                }
            }
            #endregion

            // Reached only on frames that do not leave the screen; both animations advance, and
            // Null is returned on every such frame.
            CPlayer1.Animation.AnimationUpdate(gameTime);
            CPlayer2.Animation.AnimationUpdate(gameTime);
            return ScreenManager.ScreenManager.ScreenName.Null;
        }
        #endregion

        #region Draw
        public override void Draw()
        {
            // All drawing this frame goes into renderTarget, cleared to black; it reaches the
            // screen only in the brightness pass at the end.
            game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            renderTarget.GraphicsDevice.Clear(Color.Black);
            // Update nulls both players on leaving and returns before touching them again, so
            // rebuilding them here keeps the CPlayer1.Draw and CPlayer2.Draw calls below off null
            // if Draw runs first.
            if (CPlayer1 == null)
            {
                CPlayer1 = new Gladiator(game);
                CPlayer1.model = iGlobalVariable.GetContentManager().GLADIATOR;
                CPlayer1.position = new Vector3(-38.382f, -0.0f, 0);
                CPlayer1.rotation = new Vector3(0, MathHelper.ToRadians(0), 0);
                CPlayer1.scale = 1;
                CPlayer1.bBallAttached = true;
                CPlayer1.Name = "Player1";
                CPlayer1.Animation.LoadAnimation(CPlayer1.model, (int)PlayerSkills.Diko, ref game);
            }
            if (CPlayer2 == null)
            {
                CPlayer2 = new Gladiator(game);
                CPlayer2.model = iGlobalVariable.GetContentManager().GLADIATOR;
                CPlayer2.position = new Vector3(33.382f, -0.0f, 0);
                CPlayer2.rotation = new Vector3(0, MathHelper.ToRadians(0), 0);
                CPlayer2.scale = 1;
                CPlayer2.bBallAttached = true;
                CPlayer2.Name = "Player1";
                CPlayer2.Animation.LoadAnimation(CPlayer2.model, (int)PlayerSkills.Gooze, ref game);
            }

            // While side one is unlocked (99), the cursor drives side one's displayed character;
            // after the lock it drives side two's, and side one's value stays as last set. A
            // cursor value outside 0, 20, 40 and 60 leaves the value unchanged.
            if (iPlayerDesicion == 99)
            {
                switch (iCurrentState)
                {
                    case 0:
                        sDecisionPlayer1 = (int)PlayerSkills.Diko;
                        break;
                    case 20:
                        sDecisionPlayer1 = (int)PlayerSkills.Nihil;
                        break;
                    case 40:
                        sDecisionPlayer1 = (int)PlayerSkills.Gooze;
                        break;
                    case 60:
                        sDecisionPlayer1 = (int)PlayerSkills.Isi;
                        break;
                }
            }
            else
            {
                switch (iCurrentState)
                {
                    case 0:
                        sDecisionPlayer2 = (int)PlayerSkills.Diko;
                        break;
                    case 20:
                        sDecisionPlayer2 = (int)PlayerSkills.Nihil;
                        break;
                    case 40:
                        sDecisionPlayer2 = (int)PlayerSkills.Gooze;
                        break;
                    case 60:
                        sDecisionPlayer2 = (int)PlayerSkills.Isi;
                        break;
                }
            }

            #region Render

            iGlobalVariable.ClearFontRenderer();
            iGlobalVariable.ClearTextureRender();

            // At 640x576 every sprite pass is scaled to a third, so one set of layout coordinates
            // serves both sizes; the BACK caption at x 1756, for example, lands near x 585.
            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                          SpriteSortMode.Deferred,
                          SaveStateMode.SaveState,
                          Matrix.CreateScale(0.333f, 0.333f, 1));
            }
            else
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                              SpriteSortMode.Deferred,
                              SaveStateMode.SaveState);
            }
            #region 2D Render

            // First pass: background, the four names with POWER/ARMOR/SPEED labels in columns near
            // x 425, 793, 1180 and 1554, the VS title, the portraits, and the two big frames that
            // hold the chosen symbols.
            spriteBatch.Draw(t2DBackground, new Vector2(0, 0), Color.White);
            
            spriteBatch.DrawString(spriteFontPlayerName, "DIKO", new Vector2(348, 740), cColorRedPlayer);
            spriteBatch.DrawString(spriteFont, "POWER", new Vector2(425, 785), cGreen);
            spriteBatch.DrawString(spriteFont, "ARMOR", new Vector2(425, 848), cGreen);
            spriteBatch.DrawString(spriteFont, "SPEED", new Vector2(425, 908), cGreen);

            spriteBatch.DrawString(spriteFontPlayerName, "NIHIL", new Vector2(714, 740), cColorRedPlayer);
            spriteBatch.DrawString(spriteFont, "POWER", new Vector2(793, 785), cGreen);
            spriteBatch.DrawString(spriteFont, "ARMOR", new Vector2(793, 848), cGreen);
            spriteBatch.DrawString(spriteFont, "SPEED", new Vector2(793, 908), cGreen);

            spriteBatch.DrawString(spriteFontPlayerName, "GOOZE", new Vector2(1095, 740), cColorRedPlayer);
            spriteBatch.DrawString(spriteFont, "POWER", new Vector2(1180, 785), cGreen);
            spriteBatch.DrawString(spriteFont, "ARMOR", new Vector2(1180, 848), cGreen);
            spriteBatch.DrawString(spriteFont, "SPEED", new Vector2(1180, 908), cGreen);

            spriteBatch.DrawString(spriteFontPlayerName, "ISI", new Vector2(1502, 740), cColorRedPlayer);
            spriteBatch.DrawString(spriteFont, "POWER", new Vector2(1554, 785), cGreen);
            spriteBatch.DrawString(spriteFont, "ARMOR", new Vector2(1554, 848), cGreen);
            spriteBatch.DrawString(spriteFont, "SPEED", new Vector2(1554, 908), cGreen);

            spriteBatch.DrawString(spriteFontVS, "VS", new Vector2(876, 383), cColorRed);

            spriteBatch.Draw(t2DDiko, new Vector2(219, 748), Color.White);
            spriteBatch.Draw(t2DNihil, new Vector2(577, 738), Color.White);
            spriteBatch.Draw(t2DGooze, new Vector2(971, 738), Color.White);
            spriteBatch.Draw(t2DIsi, new Vector2(1345, 748), Color.White);
         
            //Bar unter/ über Player
            spriteBatch.Draw(t2DBigFrame, new Vector2(425, 110), Color.White);
            spriteBatch.Draw(t2DBigFrame, new Vector2(1025, 110), Color.White);
            
            spriteBatch.End();
            #endregion

            #region Interlance
            // Immediate sort mode is what lets the interlace effect, begun after Begin, be active
            // as each symbol is drawn; with deferred sorting the sprites would only be submitted
            // at End, after the pass had ended.
            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
            {
                effectSpriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                          SpriteSortMode.Immediate,
                          SaveStateMode.SaveState,
                          Matrix.CreateScale(0.333f, 0.333f, 1));
            }
            else
            {
                effectSpriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                              SpriteSortMode.Immediate,
                              SaveStateMode.SaveState);
            }

            eInterlanceEffect.Begin();
            eInterlanceEffect.CurrentTechnique.Passes[0].Begin();
            // Sampler slot 1 gets the interlace texture while SpriteBatch puts each symbol's own
            // texture in slot 0; fTimer is real seconds since the game started, so the pattern
            // animates.
            game.GraphicsDevice.Textures[1] = t2DInterlace;
            eInterlanceEffect.Parameters["fTimer"].SetValue((float)gt.TotalRealTime.TotalSeconds);

            // Each side's symbol is drawn inside its big frame, at x 440 for side one and x 1182
            // for side two; a value outside 0 to 3 draws no symbol.
            switch (sDecisionPlayer1)
            {
                case 0:
                    effectSpriteBatch.Draw(t2DDikoSymbol, new Vector2(440, 142), Color.White);
                    break;
                case 1:
                    effectSpriteBatch.Draw(t2DNihilSymbol, new Vector2(440, 142), Color.White);
                    break;
                case 2:
                    effectSpriteBatch.Draw(t2DGoozeSymbol, new Vector2(440, 142), Color.White);
                    break;
                case 3:
                    effectSpriteBatch.Draw(t2DIsiSymbol, new Vector2(440, 142), Color.White);
                    break;
            }
            switch (sDecisionPlayer2)
            {
                case 0:
                    effectSpriteBatch.Draw(t2DDikoSymbol, new Vector2(1182, 142), Color.White);
                    break;
                case 1:
                    effectSpriteBatch.Draw(t2DNihilSymbol, new Vector2(1182, 142), Color.White);
                    break;
                case 2:
                    effectSpriteBatch.Draw(t2DGoozeSymbol, new Vector2(1182, 142), Color.White);
                    break;
                case 3:
                    effectSpriteBatch.Draw(t2DIsiSymbol, new Vector2(1182, 142), Color.White);
                    break;
            }

            eInterlanceEffect.CurrentTechnique.Passes[0].End();
            eInterlanceEffect.End();

            effectSpriteBatch.End();
            #endregion

            #region Model
            // Plane pass states: point sprites on, source alpha blended against destination alpha,
            // and an alpha test that drops pixels whose alpha is 0 (Greater against a reference of
            // 0).
            game.GraphicsDevice.RenderState.PointSpriteEnable = true;
            game.GraphicsDevice.RenderState.PointSizeMax = 256;

            game.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            game.GraphicsDevice.RenderState.AlphaBlendOperation = BlendFunction.Add;
            game.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            game.GraphicsDevice.RenderState.DestinationBlend = Blend.DestinationAlpha;
            game.GraphicsDevice.RenderState.AlphaTestEnable = true;

            game.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.Greater;
            game.GraphicsDevice.RenderState.ReferenceAlpha = 0;

            //Depth Buffer, für 3d
            game.GraphicsDevice.RenderState.DepthBufferEnable = true;
            // Depth is tested but not written, so the translucent planes do not hide anything
            // drawn after them; writes are turned back on after both planes.
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;


            // Left plane: the yaw swings 6 degrees either side of 40 with the sine of real time,
            // and the plane bobs half a unit around (-80.2, 2.5). At t = 0 it is at (-80.2, 3.0)
            // with a yaw of 40°; at t ≈ 1.571 s the yaw is 46° and the position is (-80.7, 2.5).
            foreach (ModelMesh mesh in mPlane1.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    Matrix meshworldmatrix =
                            Matrix.CreateFromYawPitchRoll(
                                MathHelper.ToRadians(40 + (float)Math.Sin(gt.TotalRealTime.TotalSeconds) * 6),
                                0,
                                0) *
                            Matrix.CreateTranslation(-80.2f - (float)Math.Sin(gt.TotalRealTime.TotalSeconds) / 2, 2.5f + (float)Math.Cos(gt.TotalRealTime.TotalSeconds) / 2, 0);

                    Matrix projection = cameraProjectionMatrix;
                    Matrix view = cameraViewMatrix;

                    // World, then view, then projection, the row-vector order XNA matrices use.
                    effect.Parameters["matWorldViewProj"].
                        SetValue(meshworldmatrix * view * projection);
                    // ColorMap always gets the frame image and NormalMap the portrait of side
                    // one's displayed character; ContentManager hands back its cached asset for a
                    // name already loaded. For a value outside 0 to 3, NormalMap keeps its
                    // previous setting.
                    effect.Parameters["ColorMap"].
                    SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                    "Choose_player_Frame"));
                    if (sDecisionPlayer1 == 0)
                    {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Diko"));
                    }
                    else if (sDecisionPlayer1 == 1) {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Nihil"));
                    }
                    else if (sDecisionPlayer1 == 2)
                    {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Gooze"));
                    }
                    else if (sDecisionPlayer1 == 3)
                    {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Isi"));
                    }
                }
                mesh.Draw();
            }

            // The right plane mirrors the left: yaw around -40° swinging the other way, x around
            // +80.2, and a vertical bob in opposite phase, so at t = 0 it is at (80.2, 2.0) while
            // the left plane is at height 3.0.
            foreach (ModelMesh mesh2 in mPlane2.Meshes)
            {
                foreach (Effect effect in mesh2.Effects)
                {
                    Matrix meshworldmatrix =
                            Matrix.CreateFromYawPitchRoll(
                                MathHelper.ToRadians((-40 - (float)Math.Sin(gt.TotalRealTime.TotalSeconds) * 6)),
                                0,
                                0) *
                            Matrix.CreateTranslation(80.2f + (float)Math.Sin(gt.TotalRealTime.TotalSeconds) / 2, 2.5f - (float)Math.Cos(gt.TotalRealTime.TotalSeconds) / 2, 0);

                    Matrix projection = cameraProjectionMatrix;
                    Matrix view = cameraViewMatrix;

                    effect.Parameters["matWorldViewProj"].
                        SetValue(meshworldmatrix * view * projection);
                    effect.Parameters["ColorMap"].
                    SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                    "Choose_player_Frame"));
                    // NormalMap follows side two's displayed character.
                    if (sDecisionPlayer2 == 0)
                    {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Diko"));
                    }
                    else if (sDecisionPlayer2 == 1)
                    {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Nihil"));
                    }
                    else if (sDecisionPlayer2 == 2)
                    {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Gooze"));
                    }
                    else if (sDecisionPlayer2 == 3)
                    {
                        effect.Parameters["NormalMap"].
                        SetValue(game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\" +
                                        "Choose_player_Isi"));
                    }
                }
                mesh2.Draw();
            }

            // Blending off and depth writes back on before the next sprite pass and the gladiator
            // models.
            game.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;
            #endregion

            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                          SpriteSortMode.Deferred,
                          SaveStateMode.SaveState,
                          Matrix.CreateScale(0.333f, 0.333f, 1));
            }
            else
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                              SpriteSortMode.Deferred,
                              SaveStateMode.SaveState);
            }
            #region 2D Render 2nd

            // Second sprite pass over the planes: small portrait frames, side markers, button
            // hints, handicap selectors and stat bars.
            spriteBatch.Draw(t2DSmallFrame, new Vector2(214, 710), Color.White);
            spriteBatch.Draw(t2DSmallFrame, new Vector2(585, 710), Color.White);
            spriteBatch.Draw(t2DSmallFrame, new Vector2(971, 710), Color.White);
            spriteBatch.Draw(t2DSmallFrame, new Vector2(1345, 710), Color.White);

            // Side one's marker sits above the column of its displayed character; the default case
            // puts 3 and any other value on the last column.
            switch (sDecisionPlayer1)
            {
                case 0:
                    spriteBatch.Draw(t2DPlayer1, new Vector2(173, 675), Color.White);
                    break;
                case 1:
                    spriteBatch.Draw(t2DPlayer1, new Vector2(545, 675), Color.White);
                    break;
                case 2:
                    spriteBatch.Draw(t2DPlayer1, new Vector2(929, 675), Color.White);
                    break;
                default:
                    spriteBatch.Draw(t2DPlayer1, new Vector2(1305, 675), Color.White);
                    break;
            }

            // Side two's marker is drawn before side two is being picked; with sDecisionPlayer2 at
            // 0 it sits over the first column at x 473.
            switch (sDecisionPlayer2)
            {
                case 0:
                    spriteBatch.Draw(t2DPlayer2, new Vector2(473, 675), Color.White);
                    break;
                case 1:
                    spriteBatch.Draw(t2DPlayer2, new Vector2(844, 675), Color.White);
                    break;
                case 2:
                    spriteBatch.Draw(t2DPlayer2, new Vector2(1228, 675), Color.White);
                    break;
                default:
                    spriteBatch.Draw(t2DPlayer2, new Vector2(1605, 675), Color.White);
                    break;
            }

            spriteBatch.Draw(t2DAButton, new Vector2(1475, 985), Color.White);
            spriteBatch.Draw(t2DBButton, new Vector2(1698, 985), Color.White);
            spriteBatch.DrawString(spriteFont, "ACCEPT", new Vector2(1530, 997), Color.White);
            spriteBatch.DrawString(spriteFont, "BACK", new Vector2(1756, 997), Color.White);

            // Side one's handicap appears from step 1 onward, between its left and right arrows; a
            // handicap other than 75, 100 or 150 would show only the arrows.
            if (iCurrentChooseState > 0)
            {
                spriteBatch.Draw(t2DHandicapLeft, new Vector2(562, 637), Color.White);
                switch (iHandicapPlayer1)
                {
                    case 75:
                        spriteBatch.Draw(t2DHandicap75, new Vector2(584, 637), Color.White);
                        break;
                    case 100:
                        spriteBatch.Draw(t2DHandicap100, new Vector2(584, 637), Color.White);
                        break;
                    case 150:
                        spriteBatch.Draw(t2DHandicap150, new Vector2(584, 637), Color.White);
                        break;
                }
                spriteBatch.Draw(t2DHandicapRight, new Vector2(728, 637), Color.White);
            }
            // Side two's handicap selector appears only in step 3.
            if (iCurrentChooseState == 3 && iCurrentChooseState > 0)
            {
                spriteBatch.Draw(t2DHandicapLeft, new Vector2(1158, 637), Color.White);
                switch (iHandicapPlayer2)
                {
                    case 75:
                        spriteBatch.Draw(t2DHandicap75, new Vector2(1180, 637), Color.White);
                        break;
                    case 100:
                        spriteBatch.Draw(t2DHandicap100, new Vector2(1180, 637), Color.White);
                        break;
                    case 150:
                        spriteBatch.Draw(t2DHandicap150, new Vector2(1180, 637), Color.White);
                        break;
                }
                spriteBatch.Draw(t2DHandicapRight, new Vector2(1322, 637), Color.White);
            }

            // Stat bars sit under each character's POWER, ARMOR and SPEED labels (labels near y
            // 785, 848 and 908, bars near 810, 874 and 932); which bar texture fills each slot is
            // fixed here and ignores the selection.
            spriteBatch.Draw(t2DSmallBar3, new Vector2(425, 812), Color.White);
            spriteBatch.Draw(t2DSmallBar4, new Vector2(425, 875), Color.White);
            spriteBatch.Draw(t2DSmallBar2, new Vector2(425, 935), Color.White);

            spriteBatch.Draw(t2DSmallBar2, new Vector2(793, 810), Color.White);
            spriteBatch.Draw(t2DSmallBar3, new Vector2(795, 874), Color.White);
            spriteBatch.Draw(t2DSmallBar4, new Vector2(795, 932), Color.White);

            spriteBatch.Draw(t2DSmallBar4, new Vector2(1180, 810), Color.White);
            spriteBatch.Draw(t2DSmallBar2, new Vector2(1182, 874), Color.White);
            spriteBatch.Draw(t2DSmallBar3, new Vector2(1182, 932), Color.White);

            spriteBatch.Draw(t2DSmallBar3, new Vector2(1554, 810), Color.White);
            spriteBatch.Draw(t2DSmallBar3, new Vector2(1556, 874), Color.White);
            spriteBatch.Draw(t2DSmallBar3, new Vector2(1556, 932), Color.White);

            spriteBatch.End();
            #endregion

            #region 3D
            // render the player
            CPlayer1.Draw(ref cameraViewMatrix, ref cameraProjectionMatrix, sDecisionPlayer1, ref vBall);
            // Both models are drawn last, over the sprites, with the same camera as the planes;
            // each gets its side's displayed character value and vBall.
            CPlayer2.Draw(ref cameraViewMatrix, ref cameraProjectionMatrix, sDecisionPlayer2, ref vBall);
            #endregion

            #region Helligkeit
            // Unbinding the target makes its content readable through GetTexture, and the copy
            // below then goes to the back buffer.
            game.GraphicsDevice.SetRenderTarget(0, null);

            renderTargetTexture = renderTarget.GetTexture();

            // hier wird die Textur der RenderTarget auf den Bildschirm gezeichnet.
            spriteBatch.Begin(SpriteBlendMode.None,
                              SpriteSortMode.Immediate,
                              SaveStateMode.SaveState);

            // effekt anwenden
            eMainMenuEffect.Begin();
            // The pass begins after the immediate-mode Begin so it applies to the single
            // full-screen draw; SpriteBlendMode.None copies the frame without blending.
            eMainMenuEffect.CurrentTechnique.Passes[0].Begin();
            // The brightness is read from the settings each frame, so a changed value shows up on
            // the next frame.
            eMainMenuEffect.Parameters[brightness].SetValue(iGlobalVariable.getSettings().fBrightess);
            // Drawn at (0, 0) without the 640x576 scale, because the target already has the back
            // buffer's size.
            spriteBatch.Draw(renderTargetTexture, vRenderTarget, Color.White);

            eMainMenuEffect.CurrentTechnique.Passes[0].End();
            eMainMenuEffect.End();
            spriteBatch.End();
            #endregion
            #endregion
        }
        #endregion
    }
}
