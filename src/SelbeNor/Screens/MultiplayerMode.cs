/*
 * Runs the multiplayer game-mode selection screen: a rotating 3D menu cylinder, a description
 * plane for the highlighted mode and a full-screen post effect. Update reads the master
 * controller's left stick to step between five mode codes. It turns the cylinder toward the angle
 * for that code, shrinks and regrows the description plane while it turns, and returns which
 * screen comes next. Draw renders both models into the render target held by the global variable
 * service, resolves it to a texture, binds that to texture slot 1 and draws the video texture
 * through the menu effect. The two methods share the mode code, rotation, plane scale, camera and
 * timer fields, so Draw shows whatever the last Update left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using SkinnedModel;
using BravoRio.Engine.Generals;
using BravoRio.Components.Gui;
using SelbeNor.ScreenManager;
using SelbeNor.General;
using Microsoft.Xna.Framework.Content;
using SelbeNor.Interace;
using SelbeNor.Audio;

namespace SelbeNor.Screens
{
    /// <summary>
    /// The members iInput, iGlobalVariable, iSoundManager, game, sb and bIsScreenActivate are used
    /// here without being declared in this class, so they are inherited from BaseScreen.
    /// </summary>
    public class MultiplayerMode : BaseScreen
    {
        SpriteFont spriteFont;

        /// <summary>
        /// Edge latches for the stick: a latch is set when its direction is first seen and cleared
        /// only when Y reads exactly 0, so holding the stick moves the selection one entry, not one
        /// entry per frame.
        /// </summary>
        bool bKeyLockerUp;
        bool bKeyLockerDown;

        /// <summary>
        /// Mode code in steps of 20: 20, 40, 60, 80 and 100 pick the five descriptions and cylinder
        /// angles; 0 is written when the screen is left.
        /// </summary>
        int iCurrentState;
        bool bKeyLockerEnter;
        bool bKeyLockerLeave;

        /// <summary>
        /// Milliseconds of game time since the camera drift last restarted; Update compares it
        /// against the drift windows.
        /// </summary>
        int iMovieTimer;
        float fMainMenuPositionX;
        float fMainMenuPositionY;
        /// <summary>
        /// Position, scale and rotation (radians) that build the cylinder's world matrix in Draw;
        /// only the Z rotation is changed by Update.
        /// </summary>
        float fMainMenuPositionZ = 0.5f;
        float fMainMenuRotationX;
        float fMainMenuRotationY;
        float fMainMenuRotationZ;

        float fScaling = 1.0f;

        Matrix cameraProjectionMatrix;
        Matrix cameraViewMatrix;

        Model mNewGame;
        Model mTextPlane;
        Texture2D t2dMainMenu;

        Rectangle screen;

        Effect eMainMenuEffect;

        /// <summary>
        /// cameraPosition moves during the drift and the view matrix is rebuilt from it each
        /// Update; cameraLookAt stays fixed.
        /// </summary>
        Vector3 cameraPosition = new Vector3(-13.599f, -0.041f, -7.410f);
        Vector3 cameraLookAt = new Vector3(-9.513f, 0.059f, -2.066f);

        /// <summary>
        /// Position restored when the main-menu-start flag is seen. Its Z (-7.041) differs from
        /// cameraPosition's starting Z (-7.410), so the first drift begins from a different point
        /// than drifts after a restart.
        /// </summary>
        Vector3 cameraPositionOriginal = new Vector3(-13.599f, -0.041f, -7.041f);
        /// <summary>
        /// Vertical field of view in degrees, converted to radians for the projection in the
        /// constructor.
        /// </summary>
        float fCameraAngle = 39.780250f;

        Texture2D t2DSelbeNor;
        Texture2D t2DHardcore2Morrow;
        Texture2D t2DFast2Morrow;
        Texture2D t2DPerfect2Morrow;
        Texture2D t2DSplotch2Morrow;
        /// <summary>
        /// Y scale of the description plane, from 0 (collapsed to a line) to 1 (full height).
        /// </summary>
        float fTextPlaneScaling;
        /// <summary>
        /// Passed to the plane's shader as fTimer; zero except during the 3 to 4 second window in
        /// Update.
        /// </summary>
        float fTextFieldInterlaceValue = 1.0f;
        /// <summary>
        /// 0 until the stick is first moved, then 1 after a down move and 2 after an up move. It
        /// stays set, so the matching rotation switch runs every frame until the cylinder reaches
        /// its target angle.
        /// </summary>
        short sMenuDirection;
        bool bTextScale;
        /// <summary>
        /// Last GameTime handed to Update; null until the first Update, which Draw checks before
        /// setting fTimer.
        /// </summary>
        GameTime gt;
        float fTextPlaneTimer;
        float fTextFieldTimer;
        /// <summary>
        /// False until the intro grow-in of the description plane has reached full size.
        /// </summary>
        bool bStartGameTextScaling;

        /// <summary>
        /// Direction 0 shrinks the plane by 0.5 per call and clamps at 0; any other value grows it
        /// by 0.5 and clamps at 1. From 1.0, two shrink calls give 0.5 then 0.0, so the plane
        /// disappears within two frames of rotation starting and reopens 0 to 0.5 to 1.0 within two
        /// frames of arriving.
        /// </summary>
        void TextBoxScaling(short sDirection)
        {
            if (sDirection == 0)
            {
                if (fTextPlaneScaling > 0.00f)
                {
                    fTextPlaneScaling -= 0.50f;
                }
                else
                {
                    fTextPlaneScaling = 0.00f;
                    bTextScale = false;
                }
            }
            else
            {
                if (fTextPlaneScaling < 1.00f)
                {
                    fTextPlaneScaling += 0.50f;
                }
                else
                {
                    fTextPlaneScaling = 1.00f;
                }
            }
        }

        /// <summary>
        /// Turning the screen off resets the code to the first mode (20) and clears the up, enter
        /// and leave latches, so the next visit starts at the first mode without a stale up latch.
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
        /// All fonts, models, the effect and the five description textures are loaded once here;
        /// iId is only passed on to the base screen.
        /// </summary>
        public MultiplayerMode(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");

            iCurrentState = 20;

            bKeyLockerUp = false;
            bKeyLockerEnter = false;
            bKeyLockerLeave = false;

            // The view matrix is rebuilt every Update as the camera drifts; the projection is
            // built once from the viewport's aspect ratio at construction time, with a 0.0001 to
            // 5000 depth range.
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(fCameraAngle), game.GraphicsDevice.Viewport.AspectRatio, 0.0001f, 5000.0f);

            sb = new SpriteBatch(game.GraphicsDevice);

            mNewGame = game.Content.Load<Model>("Screens\\MainMenu\\Mod_MainMenu_Cylinder");
            mTextPlane = game.Content.Load<Model>("Screens\\MainMenu\\Mod_MainMenuInfo_Plane_00");

            eMainMenuEffect = game.Content.Load<Effect>("Effects\\Demo");

            // Full-viewport rectangle; Draw stretches the video texture over it.
            screen = new Rectangle(this.game.GraphicsDevice.Viewport.X, this.game.GraphicsDevice.Viewport.Y, this.game.GraphicsDevice.Viewport.Width, this.game.GraphicsDevice.Viewport.Height);

            t2DSelbeNor = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Mode_Selbenor");
            t2DHardcore2Morrow = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Mode_hcore2morrow");
            t2DFast2Morrow = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Mode_Fast2morrow");
            t2DPerfect2Morrow = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Mode_Perfect2morrow");
            t2DSplotch2Morrow = game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Description_Mode_Splotch2morrow");
        }

        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            // The master controller is bound as the input player every frame before any button
            // state is read below.
            this.iInput.AsignePlayerIndex(eController.Master);

            this.gt = gameTime;

            // Milliseconds is only the millisecond component of the elapsed TimeSpan, which is the
            // whole delta as long as a frame takes under one second.
            iMovieTimer += gt.ElapsedGameTime.Milliseconds;

            // The drift moves 0.001 per frame, so it depends on frame rate: at 60 fps the 3680 ms
            // outward window is about 221 frames, roughly 0.22 units in X and Z, and the 3620 ms
            // return window brings it about the same distance back. Exactly 3980 falls in the
            // first branch because it is tested first; past 7600 the camera holds still.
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

            // Wenn wir im Hauptenu sind
            if (iGlobalVariable.GetGlobalVariable().bMainMenuStart == true)
            {
                // The flag is consumed here so the drift restarts once per entry into the menu
                // rather than every frame.
                iGlobalVariable.GetGlobalVariable().bMainMenuStart = false;

                iMovieTimer = 0;

                // Vector3 is a struct, so this copies the values; later drift steps do not alter
                // cameraPositionOriginal.
                cameraPosition = cameraPositionOriginal;
            }
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);

            fTextPlaneTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;
            // Game time, unlike the real time used for fTextPlaneTimer.
            fTextFieldTimer += (float)gt.ElapsedGameTime.TotalSeconds;

            // For one second out of every four, the shader value is the frame's real elapsed tick
            // count (100 ns ticks, so about 166,667 for a 60 fps frame). Exactly 3.00 and 4.00
            // fall to the else branch and give 0; once past 4 the timer restarts, beginning the
            // next cycle.
            if (fTextFieldTimer > 3.00 && fTextFieldTimer < 4.00)
            {
                fTextFieldInterlaceValue = gt.ElapsedRealTime.Ticks; // Y-Achse Bewegung
            }
            else if (fTextFieldTimer > 4.00)
            {
                fTextFieldTimer = 0.00f;
                fTextFieldInterlaceValue = 0.00f;
            }
            else
            {
                fTextFieldInterlaceValue = 0.00f;
            }

            // Intro grow-in: each time the timer passes 0.01 s the plane grows by 0.1 until it is
            // at least 1, then the flag stops this block. Nothing here clears the flag, so the
            // grow-in plays once per screen instance.
            if (bStartGameTextScaling == false)
            {
                fTextPlaneTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;

                if (fTextPlaneTimer > 0.01)
                {
                    fTextPlaneTimer = 0.00f;

                    if (fTextPlaneScaling < 1.00f)
                    {
                        fTextPlaneScaling += 0.10f;
                    }
                    else
                    {
                        bStartGameTextScaling = true;
                    }
                }
            }

            // Horizontale Rotates-Routine:
            if (sMenuDirection == 1) // Links
            {
                // Down moves rotate negatively toward the code's angle: 40 to -45°, 60 to -90°, 80
                // to -135°, 100 to -180°, i.e. -45° for every 20 above 20. Each frame steps 2°
                // while the plane shrinks; on arrival the angle snaps exactly and the plane
                // regrows.
                switch (iCurrentState)// Welches Game-Mode
                {
                            // HARDER TO MORROW MODE //
                    case 20:
                        {
 
                            // In this direction code 20 leaves both the rotation and the plane
                            // scale untouched.
                            break;
                        }
                        // HARDCORE TO MORROW MODE //
                    case 40:
                        {
                            // Worked example from 0°: after 22 frames the angle is -44°, still
                            // above -45, so one more step gives -46°; the next frame fails the
                            // test, snaps to exactly -45° and starts regrowing the plane.
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -45.00f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-45.00f);

                                TextBoxScaling(1);
                            }

                            break;
                        }

                        // FAST TO MORROW MODE //
                    case 60:
                        {
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -90.00f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-90.00f);

                                TextBoxScaling(1);
                            }

                            break;
                        }
                        // PERFECT TO MORROW MODE //
                    case 80:
                        {

                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -135.00f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-135.00f);

                                TextBoxScaling(1);
                            }

                            break;
                        }

                        // SPLOTCH TO MORROW MODE //
                    case 100:
                        {
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -180.00f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-180.00f);

                                TextBoxScaling(1);
                            }

                            break;
                        }
                    case 120:
                        {
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -225.00f)
                            {
                                fMainMenuRotationZ -= MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-225.00f);

                                TextBoxScaling(1);
                            }

                            break;
                        }
                }

            }
            else if (sMenuDirection == 2) // Rechts ( +)
            {
                // Up moves rotate positively back toward the same target angles, with the same 2°
                // step, overshoot by at most one step and snap.
                switch (iCurrentState) // Welches Game-Mode
                {
                    case 20:
                        {
                            // Code 20's target is 0°, the unrotated cylinder.
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < 0.00f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(0.00f);

                                TextBoxScaling(1);
                            }
                            break;
                        }
                    case 40:
                        {

                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -45.00f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-45.00f);

                                TextBoxScaling(1);
                            }

                            break;
                        }
                    case 60:
                        {
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -90.00f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-90.00f);

                                TextBoxScaling(1);
                            }
                            break;
                        }
                    case 80:
                        {

                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -135.00f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-135.00f);

                                TextBoxScaling(1);
                            }
                            break;
                        }
                    case 100:
                        {

                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -180.00f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.00f);

                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-180.00f);

                                TextBoxScaling(1);
                            }
                            break;
                        }
                    case 120:
                        {

                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -225.00f)
                            {
                                fMainMenuRotationZ += MathHelper.ToRadians(2.00f);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-225.00f);

                                TextBoxScaling(1);
                            }
                            break;
                        }
                }
            }
            // Back is handled before Accept, so if both are pressed in one frame the screen is
            // left. The Activate setter writes 20 to the code, then the 0 written after it is what
            // remains; the rotation is zeroed so the cylinder starts unrotated next time.
            if (iInput.BButtonBActivate)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                Activate = false;
                fMainMenuRotationZ = 0.00f;
                iCurrentState = 0;

                return ScreenManager.ScreenManager.ScreenName.StartNewGame;
            }

            // Accept stores the chosen mode in the global variables for the player-selection
            // screen that the returned name leads to.
            if (iInput.BButtonAActivate)
            {

                switch (iCurrentState)
                {
                    // The first mode has no trial check, so it is the only one selectable in trial
                    // mode.
                    case 20: // Hard to Morrow Mode
                            iGlobalVariable.GetGlobalVariable().sGameMode = Mode.HardToMorrow;


                            fMainMenuRotationZ = 0.00f;
                            iCurrentState = 0;
                            this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                            return ScreenManager.ScreenManager.ScreenName.MultiplayerChoosePlayer;
                    case 40: // Hardcore to Morrow Mode
                        // In trial mode the back sound plays and the break falls through to stick
                        // handling, so the screen stays and returns Null unless the stick moved.
                        if (!Guide.IsTrialMode)
                        {
                            iGlobalVariable.GetGlobalVariable().sGameMode = Mode.HardcoreToMorrow;

                            fMainMenuRotationZ = 0.00f;
                            iCurrentState = 0;
                            this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);

                            return ScreenManager.ScreenManager.ScreenName.MultiplayerChoosePlayer;
                        }
                        else { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack); break; }

                    case 60: // Fast to Morrow Mode
                        if (!Guide.IsTrialMode)
                        {
                            iGlobalVariable.GetGlobalVariable().sGameMode = Mode.FastToMorrow;


                            fMainMenuRotationZ = 0.00f;
                            iCurrentState = 0;

                            this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                            return ScreenManager.ScreenManager.ScreenName.MultiplayerChoosePlayer;
                        }
                        else { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack); break; }

                    case 80: // Perfekt to Morrow Mode
                        if(!Guide.IsTrialMode)
                        {
                            iGlobalVariable.GetGlobalVariable().sGameMode = Mode.PerfectToMorrow;

                            fMainMenuRotationZ = 0.00f;
                            iCurrentState = 0;

                            this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                            return ScreenManager.ScreenManager.ScreenName.MultiplayerChoosePlayer;
                        }
                        else { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack); break; }

                    case 100: // Splotch to Morrow Mode

                        if (!Guide.IsTrialMode)
                        {

                            iGlobalVariable.GetGlobalVariable().sGameMode = Mode.SplotchToMorrow;


                            fMainMenuRotationZ = 0.00f;
                            iCurrentState = 0;

                            this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                            return ScreenManager.ScreenManager.ScreenName.MultiplayerChoosePlayer;
                        }
                        else { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack); break; }
                }
            }


            // Stick up lowers the code by 20 down to 20; at 20 no case matches, but direction 2 is
            // still set so the cylinder settles at 0°.
            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y > 0.0f)
            {
                if (bKeyLockerUp == false)
                {
                    bKeyLockerUp = true;
                    sMenuDirection = 2;

                    switch (iCurrentState)
                    {
                        case 40: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 20; break; }
                        case 60: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 40; break; }
                        case 80: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 60; break; }
                        case 100: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 80; break; }

                    }

                }
            }
            else
            {
                // The latch is released only at exactly 0; GamePad.GetState with only a player
                // index applies the default dead zone, which reports small deflections as 0.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0.0f)
                {
                    bKeyLockerUp = false;
                }
            }

            // Stick down raises the code by 20 up to 100; at 100 no case matches and the code
            // stays.
            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y < 0.0f)
            {
                if (bKeyLockerDown == false)
                {
                    bKeyLockerDown = true;

                    sMenuDirection = 1;

                    switch (iCurrentState)
                    {
                        case 20: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 40; break; }
                        case 40: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 60; break; }
                        case 60: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 80; break; }
                        case 80: { this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange); iCurrentState = 100; break; }

                    }
                }
            }
            else
            {
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0.0f)
                {
                    bKeyLockerDown = false;
                }
            }

            // Null tells the screen manager to stay on this screen.
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// <summary>
        /// Both models are drawn into the shared render target, which is cleared to black first so
        /// no previous frame shows through.
        /// </summary>
        public override void Draw(ref Texture2D videoTexture)
        {
            game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            iGlobalVariable.getRenderTarget().GraphicsDevice.Clear(Color.Black);

            // Text Plane (Text, Scaling)
            foreach (ModelMesh mesh in mTextPlane.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // The plane is scaled only in Y about its origin, so shrinking collapses it to
                    // a horizontal line instead of making it smaller overall.
                    Matrix meshWorld = Matrix.CreateScale(1.0f, fTextPlaneScaling, 1.0f);
                    Matrix matProjection = cameraProjectionMatrix;
                    Matrix matView = cameraViewMatrix;

                    // XNA uses row vectors, so world, then view, then projection is the correct
                    // multiplication order.
                    effect.Parameters["matWorldViewProj"].SetValue(meshWorld * matView * matProjection);
                    effect.Parameters["matWorld"].SetValue(meshWorld);

                    // A code of 0 (after Back) matches no case, so ColorMap keeps whatever texture
                    // was last set on this effect.
                    switch (iCurrentState) // Welches Game-Mode
                    {
                        case 20:
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DSelbeNor);
                                break;
                            }
                        case 40:
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DHardcore2Morrow);
                                break;
                            }
                        case 60:
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DFast2Morrow);
                                break;
                            }
                        case 80:
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DPerfect2Morrow);
                                break;
                            }
                        case 100:
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DSplotch2Morrow);
                                break;
                            }
                    }

                    // ContentManager caches assets by name, so after the first call this per-frame
                    // Load returns the already loaded texture rather than reading it again.
                    effect.Parameters["NormalMap"].SetValue(game.Content.Load<Texture2D>("Screens\\MainMenu\\Description\\Descriptions_Big_Frame"));

                    // gt stays null until Update has run once; until then fTimer keeps the
                    // effect's existing value.
                    if (gt != null)
                    {
                        effect.Parameters["fTimer"].SetValue(fTextFieldInterlaceValue);
                    }
                }

                // The mesh is drawn only after every effect on it has its parameters set.
                mesh.Draw();
            }

            // MAIN MENU BODY:
            foreach (ModelMesh mesh in mNewGame.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // World order is rotate X, then Y, then Z, then scale, then translate. A copy
                    // is then multiplied into a full world-view-projection matrix.
                    Matrix meshWorld = Matrix.CreateRotationX(fMainMenuRotationX) * Matrix.CreateRotationY(fMainMenuRotationY) * Matrix.CreateRotationZ(fMainMenuRotationZ) * Matrix.CreateScale(fScaling) * Matrix.CreateTranslation(new Vector3(fMainMenuPositionX, fMainMenuPositionY, fMainMenuPositionZ));
                    Matrix meshWorldViewProj = meshWorld;

                    // The ref and out overloads avoid passing the matrices by value; using the
                    // same variable as input and output accumulates world times view, then times
                    // projection.
                    Matrix.Multiply(ref meshWorldViewProj, ref cameraViewMatrix, out meshWorldViewProj);
                    Matrix.Multiply(ref meshWorldViewProj, ref cameraProjectionMatrix, out meshWorldViewProj);

                    // With k equal to code divided by 20, displays k-2 through k are lit and the
                    // rest are blanked. For example code 60 (k = 3) lights 01, 02 and 03; code 20
                    // lights only 00 and 01 because there is no display -1.
                    switch (iCurrentState) // Welches Game-Mode
                    {
                        case 20:
                            {
                                if (mesh.Name == "menu_display_00" || mesh.Name == "menu_display_01")
                                {
                                    effect.Parameters["fBlendValue"].SetValue(1.00f);
                                }
                                else
                                {
                                    effect.Parameters["fBlendValue"].SetValue(0.00f);
                                }
                                break;
                            }
                        case 40:
                            {
                                if (mesh.Name == "menu_display_00" || mesh.Name == "menu_display_01" || mesh.Name =="menu_display_02")
                                {
                                    effect.Parameters["fBlendValue"].SetValue(1.00f);
                                }
                                else
                                {
                                    effect.Parameters["fBlendValue"].SetValue(0.00f);
                                }
                                break;
                            }
                        case 60:
                            {
                                if (mesh.Name == "menu_display_01" || mesh.Name == "menu_display_02"  || mesh.Name =="menu_display_03"       )
                                {
                                    effect.Parameters["fBlendValue"].SetValue(1.00f);
                                }
                                else
                                {
                                    effect.Parameters["fBlendValue"].SetValue(0.00f);
                                }
                                break;
                            }
                        case 80:
                            {

                                if (mesh.Name == "menu_display_02" || mesh.Name == "menu_display_03" || mesh.Name == "menu_display_04")
                                {
                                    effect.Parameters["fBlendValue"].SetValue(1.00f);
                                }
                                else
                                {
                                    effect.Parameters["fBlendValue"].SetValue(0.00f);
                                }
                                break;
                            }
                        case 100:
                            {
                                if (mesh.Name == "menu_display_03" || mesh.Name == "menu_display_04" || mesh.Name == "menu_display_05")
                                {
                                    effect.Parameters["fBlendValue"].SetValue(1.00f);
                                }
                                else
                                {
                                    effect.Parameters["fBlendValue"].SetValue(0.00f);
                                }
                                break;
                            }
                    }

                    effect.Parameters["matWorldViewProj"].SetValue(meshWorldViewProj);
                    effect.Parameters["matWorld"].SetValue(meshWorld);
                    // Every cylinder mesh uses the same menu texture; the ContentManager cache
                    // makes the repeated Load cheap after the first frame.
                    effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens\\MainMenu\\MainMenu_SelbeNor"));
                }

                mesh.Draw();
            }


            // 2d - Features
            game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            // Switching back to the back buffer makes the device resolve the render target, so
            // GetTexture returns the cylinder and plane just drawn.
            game.GraphicsDevice.SetRenderTarget(0, null);
            t2dMainMenu = iGlobalVariable.getRenderTarget().GetTexture();


            // Textures
            game.GraphicsDevice.Textures[1] = t2dMainMenu;

            // Immediate sort mode lets the effect pass begun after sb.Begin apply to the sprite
            // draw below. SaveState restores the device state that SpriteBatch changed once sb.End
            // runs.
            sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            eMainMenuEffect.Begin();
            eMainMenuEffect.CurrentTechnique.Passes[0].Begin();
            // SpriteBatch places videoTexture in texture slot 0, while the rendered menu scene
            // sits in slot 1; the white tint leaves the sprite colours unchanged.
            sb.Draw(videoTexture, screen, Color.White);
            eMainMenuEffect.CurrentTechnique.Passes[0].End();
            eMainMenuEffect.End();
            sb.End();
        }
    }
}
