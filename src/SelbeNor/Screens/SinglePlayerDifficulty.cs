/*
 * Runs the single-player difficulty menu. Each Update reads the master controller's left stick to
 * step between the reachable levels Soft, Hard and Xtreme, turns a drum model 2 degrees per frame
 * toward that level's angle while the info plane shrinks and then grows back, drifts the camera on
 * a timer, and returns the next screen when A or B is pressed. Draw renders the info plane and the
 * drum into the shared render target, then draws the video texture through a screen effect that
 * also reads that target as a texture. The two methods share state only through fields: rotation,
 * plane scale, current level, interlace value and camera matrices.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SelbeNor.Screens;
using BravoRio.Engine.Generals;
using SelbeNor.ScreenManager;
using SelbeNor.Audio;
#endregion

namespace SelbeNor.Screens
{
    /// <summary>
    /// Update returns ScreenName.Null to stay on this screen, or another screen name to leave it;
    /// Draw only reads what Update left in the fields.
    /// </summary>
    public class SinglePlayerDifficulty : BaseScreen
    {
        /// <summary>
        /// Menu levels in drum order, each 45 degrees further round; 0 is Soft.
        /// </summary>
        private enum iState { Soft = 0, Hard = 1, Xtreme = 2, Extcricly = 3 }

        private SpriteFont spriteFont;
        /// <summary>
        /// Set when the stick is pushed up and cleared only once the stick's Y reads exactly 0, so
        /// one push moves the menu by a single level however many frames it is held.
        /// </summary>
        private bool bKeyLockerUp;
        /// <summary>
        /// Same latch for pushing the stick down.
        /// </summary>
        private bool bKeyLockerDown;
        /// <summary>
        /// Holds an iState value as an int. Only the stick code changes it, and that code reaches
        /// Soft, Hard and Xtreme.
        /// </summary>
        private int iCurrentState;
        private bool bKeyLockerEnter;
        private bool bKeyLockerLeave;
        private float fMainMenuPositionX = 0;
        private float fMainMenuPositionY = 0;
        private float fMainMenuPositionZ = 0.5f;
        /// <summary>
        /// Drum angles are in radians. Update drives fMainMenuRotationZ to 0, -45, -90 or -135
        /// degrees; the X and Y angles stay 0.
        /// </summary>
        private float fMainMenuRotationX = 0;
        private float fMainMenuRotationY = 0;
        private float fMainMenuRotationZ = 0;
        /// <summary>
        /// Moved by Update's camera drift and rebuilt into cameraViewMatrix every frame.
        /// </summary>
        private Vector3 cameraPosition = new Vector3(-13.599f, -0.041f, -7.41f);
        /// <summary>
        /// Copied back into cameraPosition when the global menu-start flag is raised, which
        /// restarts the drift from this point.
        /// </summary>
        private Vector3 cameraPositionOriginal = new Vector3(-13.599f, -0.041f, -7.041f);
        private Vector3 cameraLookAt = new Vector3(-9.513f, 0.059f, -2.066f);
        /// <summary>
        /// Field of view in degrees. The constructor converts it to radians for the projection.
        /// </summary>
        private float fCameraAngle = 39.78025f;
        private Matrix cameraProjectionMatrix;
        private Matrix cameraViewMatrix;
        private Model mNewGame;
        private Model mTextPlane;

        private Texture2D t2dMainMenu;
        private Rectangle screen;
        private Effect eMainMenuEffect;
        private Texture2D t2DSoft2Morrow;
        private Texture2D t2DSelbeNor;
        private Texture2D t2DHardCore2Morrow;
        /// <summary>
        /// Y scale of the info plane in Draw. At 0 the plane is flattened to nothing; at 1 it has
        /// full height.
        /// </summary>
        private float fTextPlaneScaling = 0;
        /// <summary>
        /// 0 means no stick input yet, 1 means the stick was pushed down (drum turns to more
        /// negative angles), 2 means pushed up (drum turns back toward 0).
        /// </summary>
        private short sMenuDirection = 0;
        private bool bTextScale = true;
        /// <summary>
        /// The GameTime passed to the last Update. It is null until Update first runs, and Draw
        /// checks for that.
        /// </summary>
        private GameTime gt;
        /// <summary>
        /// Real seconds counted toward the next 0.1 step of the opening grow of the info plane.
        /// </summary>
        private float fTextPlaneTimer = 0;

        /// <summary>
        /// Seconds in the current 4-second interlace cycle of the info plane.
        /// </summary>
        private float fTextFieldTimer = 0;
        private float fTextFieldInterlaceValue = 1.0f;

        /// <summary>
        /// Becomes true once the opening grow has reached full scale, and from then on Update no
        /// longer runs that grow.
        /// </summary>
        private bool bStartGameTextScaling = false;

        /// <summary>
        /// Milliseconds since the camera drift last restarted; drives the two drift phases in
        /// Update.
        /// </summary>
        int iMovieTimer = 0;
        
        /// <summary>
        /// Check ob dieser Screen aktiv ist
        /// </summary>
        public override bool Activate
        {
            get
            {
                return bIsScreenActivate;
            }
            set
            {
                bIsScreenActivate = value;

                // Leaving the screen resets the level to Soft and clears the up, enter and leave
                // latches, so the menu opens on the first level next time.
                if (!value)
                {
                    iCurrentState = (int)iState.Soft;

                    //Tasten auf freigeben setzten
                    bKeyLockerUp = false;
                    bKeyLockerEnter = false;
                    bKeyLockerLeave = false;
                }
            }
        }



        /// <summary>
        /// Reads the viewport for the aspect ratio and the background rectangle, so the graphics
        /// device must already exist. The near plane of 0.0001 lets the camera sit close to the
        /// drum.
        /// </summary>
        public SinglePlayerDifficulty(Microsoft.Xna.Framework.Game game, int iId)
            : base(game, iId)
        {
            //Lade die Menü SchriftArt
            spriteFont = game.Content.Load<SpriteFont>("Fonts/Arial");

            //Berufe den ersten State in der SelectMenu auf
            iCurrentState = (int)iState.Soft;

            //Tasten auf freigeben setzten
            bKeyLockerUp = false;
            bKeyLockerEnter = false;
            bKeyLockerLeave = false;

            //Erstelle den CameraView
            cameraViewMatrix = Matrix.CreateLookAt(
                cameraPosition,
                cameraLookAt,
                Vector3.Up
            );
            //Erstelle die Projektions Matrix
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(fCameraAngle),
            game.GraphicsDevice.Viewport.AspectRatio, 0.0001f, 5000.0f);

            //Lade den Spritebatch
            sb = new SpriteBatch(game.GraphicsDevice);

            //Lade die Modelle
            mNewGame = game.Content.Load<Model>("Screens/MainMenu/Mod_MainMenu_Cylinder");
            // A flat plane that shows the description of the current level. Draw scales it by
            // fTextPlaneScaling.
            mTextPlane = game.Content.Load<Model>("Screens/MainMenu/Mod_MainMenuInfo_Plane_00");

            //Lade die MainMenuEffekt datei (Hintergrundbild)
            eMainMenuEffect = game.Content.Load<Effect>("Effects/Demo");
            //Set die Hintergrund größe
            screen = new Rectangle(this.game.GraphicsDevice.Viewport.X,
                                   this.game.GraphicsDevice.Viewport.Y,
                                   this.game.GraphicsDevice.Viewport.Width,
                                   this.game.GraphicsDevice.Viewport.Height);

            // There is one description texture for each reachable level, and Draw picks among them
            // by iCurrentState.
            t2DSoft2Morrow = game.Content.Load<Texture2D>("Screens/MainMenu/Description/Description_SP_Soft2morrow");
            t2DSelbeNor = game.Content.Load<Texture2D>("Screens/MainMenu/Description/Description_SP_Selbenor");
            t2DHardCore2Morrow = game.Content.Load<Texture2D>("Screens/MainMenu/Description/Description_SP_Xtreme2morrow");
        }

        /// <summary>
        /// Moves the info plane's scale by 0.5 per call: 0 shrinks it, 1 grows it, and any other
        /// value does nothing. From 1, shrinking goes 1 → 0.5 → 0; the next call clamps to 0 and
        /// clears bTextScale. From 0, growing goes 0 → 0.5 → 1, and later calls keep it at 1.
        /// </summary>
        private void TextBoxScaling(short sDirection)
        {
            if (sDirection == 0)
            {
                if (fTextPlaneScaling > 0)
                {
                    fTextPlaneScaling = fTextPlaneScaling - 0.5f;
                }
                else
                {
                    // Reached only once the scale is at or below 0, so a value pushed below 0 by
                    // the last step is clamped back to exactly 0.
                    fTextPlaneScaling = 0;
                    bTextScale = false;
                }
            }

            if (sDirection == 1)
            {
                if (fTextPlaneScaling < 1)
                {
                    fTextPlaneScaling = fTextPlaneScaling + 0.5f;
                }
                else
                {
                    // A step from a value such as 0.7 leaves 1.2 for one frame; the next call sets
                    // it back to 1.
                    fTextPlaneScaling = 1;
                }
            }
        }

        /// <summary>
        /// Der Update Frame
        /// </summary>
        /// <returns>Gibt den nächsten Screen wieder</returns>
        public override ScreenManager.ScreenManager.ScreenName Update(ref Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Binds the input helper to the master controller before any iInput button is read
            // below.
            this.iInput.AsignePlayerIndex(eController.Master);
            fTextFieldTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Milliseconds holds only the millisecond part of the elapsed TimeSpan, which is
            // enough here because a frame lasts far less than a second.
            iMovieTimer = iMovieTimer + gameTime.ElapsedGameTime.Milliseconds;

            // The camera drifts by 0.001 on X and Z each frame, not each second. From 300 to 3980
            // ms it moves away, and up to 7600 ms it moves back, then it stays put. At 60 frames
            // per second each phase lasts about 3.6 s, roughly 217 frames, so the camera moves
            // about 0.22 units each way. At exactly 3980 ms the first branch wins.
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

            // Another screen raises this global flag. Clearing it here means the drift restarts
            // only once for each time it is raised.
            if (iGlobalVariable.GetGlobalVariable().bMainMenuStart)
            {
                iGlobalVariable.GetGlobalVariable().bMainMenuStart = false;
                iMovieTimer = 0;
                cameraPosition = cameraPositionOriginal;
            }
            // The view is rebuilt every frame because cameraPosition may have changed above.
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);

            //Text Field interlace
            if (fTextFieldTimer > 3 && fTextFieldTimer < 4)
            {
                fTextFieldInterlaceValue = gt.ElapsedRealTime.Ticks;
            }
            else if (fTextFieldTimer > 4)
            {
                fTextFieldTimer = 0;
                fTextFieldInterlaceValue = 0;
            }
            else
            {
                fTextFieldInterlaceValue = 0;
            }

            // Opening grow of the info plane: each time more than 0.01 real seconds have built up,
            // the scale rises by 0.1, so full size takes about ten steps. At 60 fps every frame
            // qualifies, so that is about ten frames.
            if (!bStartGameTextScaling)
            {
                fTextPlaneTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;

                if (fTextPlaneTimer > 0.01f)
                {
                    fTextPlaneTimer = 0;
                    if (fTextPlaneScaling < 1)
                    {
                        fTextPlaneScaling = fTextPlaneScaling + 0.1f;
                    }
                    else
                    {
                        bStartGameTextScaling = true;
                    }
                }
            }

            // Stored for the interlace step on the next frame and for Draw's null check.
            gt = gameTime;

            //Start der Animationen

            #region animations
            #region menu_rotation
            if (sMenuDirection == 1)
            {
                    // Stick pushed down: the drum turns -2 degrees per frame until the angle is at
                    // or past the level's target, then snaps to the target and grows the info
                    // plane. Going from Soft to Hard, 22 steps reach -44 degrees, a 23rd reaches
                    // -46, and the next frame snaps to -45. While the drum is turning, the plane
                    // shrinks. Soft has no case because it is never the target when moving down.
                    switch (iCurrentState)
                    {
                        case (int)iState.Hard:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -45)
                            {
                                fMainMenuRotationZ = fMainMenuRotationZ - MathHelper.ToRadians(2);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-45);
                                TextBoxScaling(1);
                            }
                            break;
                        case (int)iState.Xtreme:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -90)
                            {
                                fMainMenuRotationZ = fMainMenuRotationZ - MathHelper.ToRadians(2);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-90);
                                TextBoxScaling(1);
                            }
                            break;
                        case (int)iState.Extcricly:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) > -135)
                            {
                                fMainMenuRotationZ = fMainMenuRotationZ - MathHelper.ToRadians(2);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-135);
                                TextBoxScaling(1);
                            }
                            break;
                    }
            }
            else if (sMenuDirection == 2)
            {
                    // Stick pushed up: the mirror of the block above, +2 degrees per frame until
                    // the angle is no longer below the target. From -45 toward Soft the angle
                    // passes -1 to +1, then snaps to 0.
                    switch (iCurrentState)
                    {
                        case (int)iState.Soft:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < 0)
                            {
                                fMainMenuRotationZ = fMainMenuRotationZ + MathHelper.ToRadians(2);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(0);
                                TextBoxScaling(1);
                            }
                            break;
                        case (int)iState.Hard:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -45)
                            {
                                fMainMenuRotationZ = fMainMenuRotationZ + MathHelper.ToRadians(2);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-45);
                                TextBoxScaling(1);
                            }
                            break;
                        case (int)iState.Xtreme:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -90)
                            {
                                fMainMenuRotationZ = fMainMenuRotationZ + MathHelper.ToRadians(2);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-90);
                                TextBoxScaling(1);
                            }
                            break;
                        case (int)iState.Extcricly:
                            if (MathHelper.ToDegrees(fMainMenuRotationZ) < -135)
                            {
                                fMainMenuRotationZ = fMainMenuRotationZ + MathHelper.ToRadians(2);
                                TextBoxScaling(0);
                            }
                            else
                            {
                                fMainMenuRotationZ = MathHelper.ToRadians(-135);
                                TextBoxScaling(1);
                            }
                            break;
                    }
            }
            #endregion
            #endregion

            #region Input
            //Abfrage ob die Back Input gesetzt wurde
            if (iInput.BButtonBActivate == true)
            {
                // B leaves the screen. Setting Activate to false resets the level and latches, and
                // clearing the rotation means the drum starts at 0 when the screen returns.
                this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                //Aktiviere den aktuellen Screen nicht 
                this.Activate = false;
                fMainMenuRotationZ = 0;
                iCurrentState = (int)iState.Soft;
                return ScreenManager.ScreenManager.ScreenName.StartNewGame;
            }

            //Abfrage ob die Taste Enter gesetzt wurde
            if (iInput.BButtonAActivate)
            {
                // A confirms the current level. Soft loads "Soft", Hard loads "Hard" and Xtreme
                // loads "HardCore", then rotation and level reset before returning the
                // player-choice screen. Confirming skips the stick handling below for this frame.
                switch (iCurrentState)
                {
                    case (int)iState.Soft: this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                                                iGlobalVariable.loadDifficulty("Soft");
                                            fMainMenuRotationZ = 0;
                                            iCurrentState = (int)iState.Soft;
                                            return ScreenManager.ScreenManager.ScreenName.SinglePlayerChoosePlayer;
                    case (int)iState.Hard: this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                                                iGlobalVariable.loadDifficulty("Hard");
                                            fMainMenuRotationZ = 0;
                                            iCurrentState = (int)iState.Soft;
                                            return ScreenManager.ScreenManager.ScreenName.SinglePlayerChoosePlayer;
                    case (int)iState.Xtreme: this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                                                iGlobalVariable.loadDifficulty("HardCore");
                                            fMainMenuRotationZ = 0;
                                            iCurrentState = (int)iState.Soft;
                                            return ScreenManager.ScreenManager.ScreenName.SinglePlayerChoosePlayer;
                }
            }

            //Hole den MasterController GamePadState
            GamePadState MasterPad = GamePad.GetState(this.iGlobalVariable.GetGlobalVariable().MASTERPLAYER);

            //Hole die MasterController ThumbSticks
            GamePadThumbSticks masterThumbSticks = MasterPad.ThumbSticks;

            //Abfrage ob der ThumbStick hoch bewegt wurde
            if (masterThumbSticks.Left.Y > 0)
            {
                // The latch ensures one step per push. Direction 2 is set even at Soft, which has
                // no case here; there the Soft animation case only holds the drum at 0.
                if (!bKeyLockerUp)
                {
                    //Sperre den KeyLocker
                    bKeyLockerUp = true;

                    //Stelle die Richtung nach links
                    this.sMenuDirection = 2;

                    //Abfragen ob bei einem Menüpunkt die GamePad Inputen benutzt werden
                    switch (iCurrentState)
                    {
                        // Each push up moves one level toward Soft. The new level is first
                        // animated on the next frame, because the rotation block above has already
                        // run.
                        case (int)iState.Hard: // Abfrage ob der zweite Menupunkt benutzt wird
                            {
                                this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                //Setze den aktuellen State eins zurück
                                this.iCurrentState = (int)iState.Soft;
                                break;
                            }
                        case (int)iState.Xtreme:// Abfrage ob der dritte Menupunkt benutzt wird
                            {
                                this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                //Setze den aktuellen State eins zurück
                                this.iCurrentState = (int)iState.Hard;
                                break;
                            }
                    }
                }
            }
            else
            {
                //Hole den MasterControllerGamePadState
                MasterPad = GamePad.GetState(this.iGlobalVariable.GetGlobalVariable().MASTERPLAYER);

                //Hole die MasterController ThumbSticks
                masterThumbSticks = MasterPad.ThumbSticks;

                //Set KeyLocker auf frei
                if (masterThumbSticks.Left.Y == 0)
                {
                    // The up latch is released only when the stick is fully centred. Any reading
                    // below 0 also leaves it locked.
                    bKeyLockerUp = false;
                }
            }

            //Hole den MasterControllerGamePadState
            MasterPad = GamePad.GetState(this.iGlobalVariable.GetGlobalVariable().MASTERPLAYER);

            //Hole die MasterController ThumbSticks
            masterThumbSticks = MasterPad.ThumbSticks;

            //Abfrage ob die Down Taste gedrückt wurde
            if (masterThumbSticks.Left.Y < 0)
            {
                // Each push down moves one level toward Xtreme. Xtreme has no case, so it is the
                // last level reachable this way and pushing further plays no sound.
                if (!bKeyLockerDown)
                {
                    //Sperre den KeyLocker
                    bKeyLockerDown = true;

                    //Stelle die Richtung nach links
                    this.sMenuDirection = 1;

                    //Abfragen ob bei einem Menüpunkt die GamePad Inputen benutzt werden
                    switch (iCurrentState)
                    {
                        case (int)iState.Soft: // Abfrage ob der erste Menupunkt benutzt wird
                            {
                                this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                //Setze den aktuellen State eins weiter
                                this.iCurrentState = (int)iState.Hard;
                                break;
                            }
                        case (int)iState.Hard:// Abfrage ob der zweite Menupunkt benutzt wird
                            {
                                this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                                //Setze den aktuellen State eins weiter
                                this.iCurrentState = (int)iState.Xtreme;
                                break;
                            }
                    }
                }
            }
            else
            {
                //Hole den MasterControllerGamePadState
                MasterPad = GamePad.GetState(this.iGlobalVariable.GetGlobalVariable().MASTERPLAYER);

                //Hole die MasterController ThumbSticks
                masterThumbSticks = MasterPad.ThumbSticks;

                //Set KeyLocker auf frei
                if (masterThumbSticks.Left.Y == 0)
                {
                    // Mirror of the up latch: released only when Y reads exactly 0.
                    bKeyLockerDown = false;
                }
            }
            #endregion Input

            // Null keeps the screen manager on this screen.
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// <summary>
        /// Der Draw Frame
        /// </summary>
        public override void Draw(ref Texture2D videoTexture)
        {                                                                                              
            #region Main
            // Both 3D models are drawn into the shared render target, cleared to black first, so
            // the screen effect can use the result as a texture.
            this.game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            this.iGlobalVariable.getRenderTarget().GraphicsDevice.Clear(Color.Black);

            // The info plane is drawn first. Its world matrix scales only Y, so a scale of 0
            // flattens it and 1 shows it at model size.
            foreach (ModelMesh mesh in mTextPlane.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    //Set die 3D Matrizen 
                    Matrix worldMatrix = Matrix.CreateScale(1, fTextPlaneScaling, 1);
                        //Set die ProjektionsMatrix
                        Matrix projection = cameraProjectionMatrix;
                    //Set die ViewMatrix
                    Matrix view = cameraViewMatrix;

                    // XNA uses row vectors, so the order is world, then view, then projection. The
                    // drum below uses the same order through Matrix.Multiply.
                    currentEffect.Parameters["matWorldViewProj"].SetValue((worldMatrix) * (view) * (projection));
                    currentEffect.Parameters["matWorld"].SetValue(worldMatrix);
                        // Each reachable level has its own description texture in the ColorMap
                        // slot.
                        switch (iCurrentState)
                        {
                            case (int)iState.Soft:
                                currentEffect.Parameters["ColorMap"].SetValue(t2DSoft2Morrow);
                                break;
                            case (int)iState.Hard:
                                currentEffect.Parameters["ColorMap"].SetValue(t2DSelbeNor);
                                break;
                            case (int)iState.Xtreme:
                                currentEffect.Parameters["ColorMap"].SetValue(t2DHardCore2Morrow);
                                break;
                        }
                    // ContentManager caches loaded assets, so after the first frame this returns
                    // the already-loaded frame texture.
                    currentEffect.Parameters["NormalMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Description/Descriptions_Big_Frame"));

                    //Abfrage ob die TextField Color wieder auf natürlich Weiß reseted wird
                    if (gt != null)
                    {
                        // Outside the 3–4 second window the value is 0, so the plane's timer input
                        // is fed 0 for most of each 4-second cycle.
                        currentEffect.Parameters["fTimer"].SetValue(fTextFieldInterlaceValue);
                    }
                }
                // Drawn once per mesh, after every effect of that mesh has its parameters.
                mesh.Draw();
            }
            
            //Schleife die alle Modelle im zu Zeichnende Model durchsucht
            foreach (ModelMesh mesh in mNewGame.Meshes)
            {
                //Schleife die das aktuelle Model in jedem einzelnen Effect zeichnet
                foreach (Effect currentEffect in mesh.Effects)
                {
                    //Set die 3D Matrizen 
                    Matrix worldMatrix = Matrix.Identity *
                        Matrix.CreateRotationZ(fMainMenuRotationZ) *
                        Matrix.CreateTranslation(new Vector3(fMainMenuPositionX,
                            fMainMenuPositionY, fMainMenuPositionZ));
                    // The world matrix turns the drum about Z by the angle Update set, then moves
                    // it to its menu position.
                    Matrix worldViewProj = worldMatrix;
                    //Set die ViewMatrix
                    Matrix.Multiply(ref worldViewProj, ref this.cameraViewMatrix, out worldViewProj);
                    //Set die ProjektionsMatrix
                    Matrix.Multiply(ref worldViewProj, ref this.cameraProjectionMatrix, out worldViewProj);

                    // fBlendValue 1 keeps a mesh opaque, and 0 lets the drum go transparent. At
                    // Soft only the two display meshes stay opaque, at Hard every mesh does, and
                    // at Xtreme only menu_display_00 goes transparent.
                    switch (iCurrentState)
                    {
                        case (int)iState.Soft:
                            if (mesh.Name == "menu_display_00" || mesh.Name == "menu_display_01")
                            {
                                //Set den BlendMap Value auf 1 damit die MainMenu Displaytextur nicht transparent ist
                                currentEffect.Parameters["fBlendValue"].SetValue(1f);
                            }
                            else
                            {
                                //Set den BlendMap Value auf 0 damit die Trommel transparent wird
                                currentEffect.Parameters["fBlendValue"].SetValue(0f);
                            }
                            break;
                        case (int)iState.Hard:
                            //Set den BlendMap Value auf 1 damit die MainMenu Displaytextur nicht transparent ist
                            currentEffect.Parameters["fBlendValue"].SetValue(1f);
                            break;
                        case (int)iState.Xtreme:
                            if (mesh.Name == "menu_display_00")
                            {
                                //Set den BlendMap Value auf 0 damit die Trommel transparent wird
                                currentEffect.Parameters["fBlendValue"].SetValue(0f);
                            }
                            else
                            {
                                //Set den BlendMap Value auf 1 damit die MainMenu Displaytextur nicht transparent ist
                                currentEffect.Parameters["fBlendValue"].SetValue(1f);
                            }
                            break;
                    }

                    //Set die WordlViewProject Matrix
                    currentEffect.Parameters["matWorldViewProj"].SetValue(worldViewProj);
                    //Set die WordMatrix
                    currentEffect.Parameters["matWorld"].SetValue(worldMatrix);
                    //Set die ColorMap
                    currentEffect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/MainMenu_Soft2Morrow"));
                }
                //Zeichne die 3D Animation
                mesh.Draw();
            }
            // Setting the target to null hands drawing back to the back buffer and ends rendering
            // into the target, so GetTexture below returns what was just drawn.
            this.game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            this.game.GraphicsDevice.SetRenderTarget(0, null);

            //Erstelle die Hintergrund Textur
            t2dMainMenu = iGlobalVariable.getRenderTarget().GetTexture();

            //Sende die textur an einen Effect
            this.game.GraphicsDevice.Textures[1] = t2dMainMenu;

            //Starte das zeichnen
            sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            //Starte den Effect
            eMainMenuEffect.Begin();
            //Starte den ersten Pass der aktuellen Technik
            eMainMenuEffect.CurrentTechnique.Passes[0].Begin();

            //Zeichne den Hintergrund
            sb.Draw(videoTexture, screen, Color.White);

            //Beende den ersten Pass der aktuellen Technik
            eMainMenuEffect.CurrentTechnique.Passes[0].End();
            //Beende den Effect
            eMainMenuEffect.End();
            //Beende das zeichnen
            sb.End();
            #endregion
        }
    }
}
