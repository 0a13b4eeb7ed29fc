/*
 * Drives a 3D menu screen. The camera drifts over a rotating cylinder model, a description plane
 * shows a texture for the selected entry, and the finished scene is combined with a video frame
 * through a post effect. Update advances the timers and reads the master gamepad's left stick to
 * move iCurrentState between 20, 40 and 60. It turns the cylinder in 45-degree steps and returns
 * the next screen's name when A or B is pressed. Draw only reads what Update leaves in fields
 * (view matrix, rotation, plane scale, state, timer value).
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using SelbeNor.ScreenManager;
using SelbeNor.Interace;
using Microsoft.Xna.Framework.Input;
using SelbeNor.Audio;

namespace SelbeNor.Screens
{
    public class NewGame : BaseScreen
    {
        private SpriteFont spriteFont;
        /// <summary>
        /// Edge lockers are set when the stick is pushed and cleared only when its Y axis reads
        /// exactly zero. So holding the stick moves the selection one step per push, not one step
        /// per update.
        /// </summary>
        private bool bKeyLockerUp;
        private bool bKeyLockerDown;
        /// <summary>
        /// Selected entry: 20 is multiplayer, 40 single player and 60 tutorial, matching the
        /// screens Update returns on A and the textures Draw picks. 0 is written when the screen is
        /// left.
        /// </summary>
        private int iCurrentState;
        private bool bKeyLockerEnter;
        private bool bKeyLockerLeave;

        /// <summary>
        /// Camera start position. cameraPositionOriginal differs only in Z, and it is the value the
        /// intro restart in Update puts back.
        /// </summary>
        private Vector3 cameraPosition = new Vector3(-13.599f, -0.041f, -7.41f);
        private Vector3 cameraPositionOriginal = new Vector3(-13.599f, -0.041f, -7.041f);
        private Vector3 cameraLookAt = new Vector3(-9.513f, 0.059f, -2.066f);
        private Matrix cameraProjectionMatrix;
        private Matrix cameraViewMatrix;
        /// <summary>
        /// Vertical field of view in degrees. It is converted to radians when the constructor
        /// builds the projection, which happens once.
        /// </summary>
        private float fCameraAngle = 41.28f ;
        /// <summary>
        /// Cylinder rotation about Z, in radians. Each entry's target angle is 45 degrees further
        /// negative: 0, -45, -90, -135.
        /// </summary>
        private float fMainMenuRotationZ = 0f;

        private Model mNewGame;

        private Model mTextPlane;

        private Texture2D t2dMainMenu;

        private Rectangle screen;

        private Effect eMainMenuEffect;

        private Texture2D t2DMultyPlayer  ;
        private Texture2D t2DSinglePlayer ;
        private Texture2D t2DTutorial     ;

        /// <summary>
        /// Y scale of the description plane, kept between 0 and 1: 0 flattens it and 1 is full
        /// size.
        /// </summary>
        private float fTextPlaneScaling = 0.0f;

        /// <summary>
        /// 0 until the first stick move, 1 after a down push (turn toward more negative angles), 2
        /// after an up push (turn back).
        /// </summary>
        private short sMenuDirection = 0;
        private bool bTextScale = false;

        private GameTime gt;

        /// <summary>
        /// Milliseconds since the last intro restart. It drives the camera drift in Update.
        /// </summary>
        private int iMovieTimer;

        /// <summary>
        /// Turning the screen off puts the selection back on entry 20 and clears the up, enter and
        /// leave lockers, so the next visit starts on the first entry.
        /// </summary>
        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                if (value == false)
                {
                    iCurrentState = 20;
                    bKeyLockerUp = false;
                    bKeyLockerEnter = false;
                    bKeyLockerLeave = false;
                }
            }
        }

        /// <summary>
        /// Loads all content and builds the view and projection matrices. The projection uses the
        /// viewport aspect ratio at this moment and is not rebuilt anywhere else in this class.
        /// </summary>
        public NewGame(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");
            iCurrentState = 20;
            bKeyLockerUp = false;
            bKeyLockerEnter = false;
            bKeyLockerLeave = false;

            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);  
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(fCameraAngle),
                                                                 game.GraphicsDevice.Viewport.AspectRatio,
                                                                 0.0001f, 5000.0f);

            sb = new SpriteBatch(game.GraphicsDevice);
            mNewGame = game.Content.Load<Model>("Screens\\MainMenu\\Mod_MainMenu_Cylinder");
            mTextPlane = game.Content.Load<Model>("Screens\\MainMenu\\Mod_MainMenuInfo_Plane_00");

            eMainMenuEffect = game.Content.Load<Effect>("Effects\\Demo");

            // Full-viewport rectangle that Draw uses to stretch the video texture over the whole
            // screen.
            screen = new Rectangle(
              this.game.GraphicsDevice.Viewport.X,
              this.game.GraphicsDevice.Viewport.Y,
              this.game.GraphicsDevice.Viewport.Width,
              this.game.GraphicsDevice.Viewport.Height);

            t2DMultyPlayer = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Multiplayer");
            t2DSinglePlayer = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Singleplayer");
            t2DTutorial = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Tutorial");
        }

        /// <summary>
        /// Moves the plane's Y scale by 0.5 per call. Direction 0 shrinks it (1 to 0.5 to 0; the
        /// next call clamps it to 0 and clears bTextScale); any other value grows it (0 to 0.5 to
        /// 1, then clamps). Update passes 0 while the cylinder is still turning and 1 once it has
        /// snapped to its target, so the text collapses during a turn and opens again afterwards.
        /// </summary>
        private void TextBoxScaling(short sDirection)
        {
            if (sDirection== 0)
            {
                if (fTextPlaneScaling > 0.0f)
                {
                    fTextPlaneScaling -= 0.5f;
                }
                else
                {
                    fTextPlaneScaling = 0.0f;
                    bTextScale = false;
                }
            }
            else
            {
                if (fTextPlaneScaling < 1.0f)
                {
                    fTextPlaneScaling += 0.5f;
                }
                else
                {
                    fTextPlaneScaling = 1.0f;
                }
            }
        }

        private void setValueBack()
        {
        }

        /// <summary>
        /// Real-time accumulator for the opening grow of the description plane.
        /// </summary>
        private float fTextPlaneTimer;
        /// <summary>
        /// Game-time seconds in a repeating four-second cycle that sets the fTimer value sent to
        /// the plane's shader.
        /// </summary>
        private float fTextFieldTimer;
        private float fTextFieldInterlaceValue = 1.0f;
        private bool bStartGameTextScaling;
        /// <summary>
        /// The order of steps matters. Timers and the camera run first, then the rotation for the
        /// direction set on an earlier update, then B, then A, then the stick. A stick push
        /// therefore starts turning the cylinder only on the next update, and B wins over A when
        /// both are active.
        /// </summary>
        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            // Called on every update, before any of the input flags below are read.
            iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);
            gt = gameTime;
            fTextFieldTimer += (float)gt.ElapsedGameTime.TotalSeconds;
            // Between 3 and 4 seconds the shader gets the last frame's real elapsed ticks as a
            // float; otherwise it gets 0. Past 4 seconds the cycle restarts. Exactly 3.0 and
            // exactly 4.0 both fall into the final else and give 0.
            if (fTextFieldTimer > 3.0 && fTextFieldTimer < 4)
            {
                fTextFieldInterlaceValue = (float)gt.ElapsedRealTime.Ticks;
            }
            else if (fTextFieldTimer > 4)
            {
                fTextFieldTimer = 0.0f;
                fTextFieldInterlaceValue = 0.0f;
            }
            else
            {
                fTextFieldInterlaceValue = 0.0f;
            }

            // Camera drift: from 300 to 3980 ms, X and Z each move by -0.001 per update; from 3980
            // to 7600 ms they move back by +0.001. The step is per update, not per second, so the
            // distance depends on frame rate: at 60 updates per second that is about 220 updates,
            // or 0.22 units, each way. At exactly 3980 the first branch runs. After 7600 the
            // camera stays still.
            iMovieTimer += gt.ElapsedGameTime.Milliseconds;
            if (iMovieTimer > 300 && iMovieTimer <= 3980)
            {
                cameraPosition.X -= 0.001f;
                cameraPosition.Z -= 0.001f;
            }
            else if (iMovieTimer >= 3980 && iMovieTimer <= 7600)
            {
                cameraPosition.X += 0.001f;
                cameraPosition.Z += 0.001f;
            }

            // A global flag restarts the intro. It is set back to false here, so each request
            // restarts only once, rewinding the timer and moving the camera to
            // cameraPositionOriginal.
            if (iGlobalVariable.GetGlobalVariable().bMainMenuStart)
            {
                iGlobalVariable.GetGlobalVariable().bMainMenuStart = false;
                iMovieTimer = 0;
                cameraPosition = cameraPositionOriginal;
            }
            // Rebuilt on every update because cameraPosition may have changed above.
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);

            // Opening grow of the plane. Each time more than 0.01 s of real time has built up, the
            // scale rises by 0.1 until it reaches 1 (about ten steps). Then the flag stops this
            // block, and nothing in this class sets the flag back to false.
            if (!bStartGameTextScaling)
            {
                fTextPlaneTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;
                if (fTextPlaneTimer > 0.01)
                {
                    fTextPlaneTimer = 0;
                    if (fTextPlaneScaling < 1.0f)
                        fTextPlaneScaling += 0.1f;
                    else
                        bStartGameTextScaling = true;
                }
            }
        
                // Down direction: turn 2 degrees per update toward the entry's angle. From 0 to
                // -45 that is 22 steps to -44 and one more to -46. On the next update the check
                // fails, the angle snaps to exactly -45 and the plane starts growing. State 20 has
                // no downward target.
                if (sMenuDirection == 1)
                {
                    switch (iCurrentState)
                    {
                        case 20:
                            break;
                        case 40:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -45.0f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.0f);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-45.0f);
                                TextBoxScaling(1);
                            }
                            break;
                        case 60:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -90.0f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.0f);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-90.0f);
                                TextBoxScaling(1);
                            }
                            break;
                        case 80:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -135.0f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.0f);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-135.0f);
                                TextBoxScaling(1);
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Mirrors the down block: add 2 degrees while the angle is still below the entry's
                // target, then snap to that target and regrow the plane.
                if (sMenuDirection == 2)
                {
                    switch (iCurrentState)
                    {
                        case 20:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < 0.0f)
                                {
                                    fMainMenuRotationZ += MathHelper.ToRadians(2.0f);
                                    TextBoxScaling(0);
                                }
                                else 
                                { 
                                    fMainMenuRotationZ = MathHelper.ToRadians(0.0f);
                                    TextBoxScaling(1);
                                }
                            break;
                        case 40:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -45.0f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.0f);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-45.0f);
                                TextBoxScaling(1);
                            }
                            break;
                        case 60:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -90.0f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.0f);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-90.0f);
                                TextBoxScaling(1);
                            }
                            break;
                        case 80:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) <-135.0f)
                                {
                                    fMainMenuRotationZ += MathHelper.ToRadians(2.0f);
                                    TextBoxScaling(0);
                                }
                                else 
                                { 
                                    fMainMenuRotationZ = MathHelper.ToRadians(-135.0f); 
                                    TextBoxScaling(1);
                                }
                            break;
                        default:
                            break;
                    }
                }

                // B is checked before A. Leaving resets the state and rotation before returning
                // the main menu's name.
                if (iInput.BButtonBActivate == true)
                {
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                    iCurrentState = 0;
                    fMainMenuRotationZ = 0.0f;
                    return ScreenManager.ScreenManager.ScreenName.MainMenu;
                }

                // A confirms the current entry and returns the matching screen. Any state other
                // than 20, 40 or 60 ignores A.
                switch (iCurrentState)
                {
                        case 20:
                            if (iInput.BButtonAActivate == true)
                            {
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                                iCurrentState = 0;
                                fMainMenuRotationZ = 0.0f;
                                return ScreenManager.ScreenManager.ScreenName.MultiplayerMode;
                            }
                            break;
                        case 40:
                            if (iInput.BButtonAActivate == true)
                            {
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                                iCurrentState = 0;
                                fMainMenuRotationZ = 0.0f;
                                return ScreenManager.ScreenManager.ScreenName.SinglePlayerDifficulty;
                            }
                            break;
                        case 60:
                            if (iInput.BButtonAActivate == true)
                            {
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                                iCurrentState = 0;
                                fMainMenuRotationZ = 0.0f;
                                return ScreenManager.ScreenManager.ScreenName.Tutorial;
                            }
                            break;
                        default:
                            break;

                }

                #region Hoch runter

                // Stick up moves one entry up (60 to 40 to 20). It sets sMenuDirection to 2 even
                // at the top entry, where only the turn back to 0 runs. The stick is read straight
                // from GamePad for MASTERPLAYER, not through iInput.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y >0)
                {
                    if (!bKeyLockerUp)
                    {
                        bKeyLockerUp = true;

                        sMenuDirection = 2;

                        switch (iCurrentState)
                        {
                            case 20:
                                break;
                            case 40:
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                iCurrentState = 20;
                                break;
                            case 60:
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                iCurrentState = 40;
                                break;
                            default:
                                break;
                        }
                }
                }
                else if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0)
                {
                    bKeyLockerUp = false;
                }

                // Mirrors up: 20 to 40 to 60, with 60 as the last reachable entry. sMenuDirection
                // becomes 1.
                if(GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y < 0)
                {
                    if (!bKeyLockerDown)
                    {
                        bKeyLockerDown = true;

                        sMenuDirection = 1;

                        switch (iCurrentState)
                        {
                            case 20:
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                iCurrentState = 40;
                                break;
                            case 40:
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                iCurrentState = 60;
                                break;
                            default:
                                break;
                        }
                }
                }
                else if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y ==0)
                {
                    bKeyLockerDown = false;
                }
                #endregion

            return ScreenManager.ScreenManager.ScreenName.Null;
        }
        
        /// <summary>
        /// Draws the description plane and the cylinder into the shared render target, resolves it
        /// to a texture and binds that texture to slot 1. It then draws videoTexture across the
        /// screen through eMainMenuEffect.
        /// </summary>
        public override void Draw(ref Texture2D videoTexture)
        {
            this.game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            iGlobalVariable.getRenderTarget().GraphicsDevice.Clear(Color.Black);

            foreach (ModelMesh mesh in mTextPlane.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // The plane is scaled only in Y, so fTextPlaneScaling squeezes it vertically.
                    // World, view and projection are multiplied in that order, as XNA's row-vector
                    // matrices require.
                    Matrix mWorld = Matrix.CreateScale(1.0f, fTextPlaneScaling, 1.0f);
                    Matrix mWorldViewProj = mWorld;

                    Matrix.Multiply(ref mWorldViewProj, ref cameraViewMatrix, out mWorldViewProj);
                    Matrix.Multiply(ref mWorldViewProj, ref cameraProjectionMatrix, out mWorldViewProj);
                    
                    effect.Parameters["matWorldViewProj"].SetValue(mWorldViewProj);
                    effect.Parameters["matWorld"].SetValue(mWorld);

                    // The description texture follows the selected entry. For any other state,
                    // ColorMap keeps whatever value was set last.
                    switch (iCurrentState)
                    {
                        case 20:
                            effect.Parameters["ColorMap"].SetValue(t2DMultyPlayer);
                            break;
                        case 40:
                            effect.Parameters["ColorMap"].SetValue(t2DSinglePlayer);
                            break;
                        case 60:
                            effect.Parameters["ColorMap"].SetValue(t2DTutorial);                            
                            break;
                        default:
                            break;   
                    }
                    effect.Parameters["NormalMap"].SetValue(game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Descriptions_Big_Frame"));

                    // fTimer is set only after Update has stored a GameTime, so a Draw that comes
                    // before the first Update leaves the parameter unchanged.
                    if (gt != null)
                    {
                        effect.Parameters["fTimer"].SetValue(fTextFieldInterlaceValue);
                    }
                }
                mesh.Draw();
            }

            foreach (ModelMesh mesh in mNewGame.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // Only the rotation about Z is animated; the position and scale come from the
                    // model itself.
                    Matrix world = Matrix.Identity * Matrix.CreateRotationZ(fMainMenuRotationZ);

                    Matrix projection = this.cameraProjectionMatrix;
                    Matrix view = this.cameraViewMatrix;

                    effect.Parameters["matWorldViewProj"].SetValue(world * view * projection);
                    effect.Parameters["matWorld"].SetValue(world);


                        // fBlendValue per mesh and state: for 20, only menu_display_00 and
                        // menu_display_01 get 1; for 40, every mesh gets 1; for 60, every mesh
                        // except menu_display_00 gets 1.
                        switch (iCurrentState)
                        {
                            case 20:
                                if (mesh.Name == "menu_display_00" || mesh.Name == "menu_display_01")
                                {
                                    effect.Parameters["fBlendValue"].SetValue(1.0f);
                                }
                                else
                                {
                                    effect.Parameters["fBlendValue"].SetValue(0.0f);
                                }
                                break;
                            case 40:
                                effect.Parameters["fBlendValue"].SetValue(1.0f);
                                break;
                            case 60:
                                if (mesh.Name == "menu_display_00")
                                {
                                    effect.Parameters["fBlendValue"].SetValue(0.0f);
                                }
                                else
                                {
                                    effect.Parameters["fBlendValue"].SetValue(1.0f);
                                }
                                break;
                            default:
                                break;


                        }

                            effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens\\MainMenu\\MainMenu_Singleplayer"));

                }
                mesh.Draw();
            }

            game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            // Setting the target to null resolves the render target, so GetTexture returns this
            // frame's menu image and later drawing goes to the back buffer.
            this.game.GraphicsDevice.SetRenderTarget(0, null);

            t2dMainMenu = iGlobalVariable.getRenderTarget().GetTexture();
            // The sprite batch binds videoTexture to slot 0 itself, so the menu image goes on slot
            // 1, where the effect below can read it next to the video.
            game.GraphicsDevice.Textures[1] = t2dMainMenu;

            // Immediate sort mode makes the sprite batch send its draw inside the effect pass
            // begun below, so the effect applies to the video quad. SaveState restores the device
            // state at End.
            this.sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            {
                this.eMainMenuEffect.Begin();
                this.eMainMenuEffect.CurrentTechnique.Passes[0].Begin();

                this.sb.Draw(videoTexture, screen, Color.White);

                this.eMainMenuEffect.CurrentTechnique.Passes[0].End();
                this.eMainMenuEffect.End();
            }
            this.sb.End();

        }
    }
}
