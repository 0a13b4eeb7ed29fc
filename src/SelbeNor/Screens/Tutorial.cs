/*
 * Shows a six-page tutorial screen: a 3D cylinder menu turns to the current page while two flat
 * planes show that page's picture. All three are drawn into a shared render target, which is then
 * drawn to the screen through a post effect together with a video texture. Update reads the master
 * gamepad each frame: the left stick steps iCurrentState in 20s from 20 to 120, and the right
 * stick pages within a page. It also animates the cylinder angle and the planes' vertical scale,
 * drifts the camera, and returns StartNewGame when B is pressed. Draw only reads the state Update
 * leaves behind, and it skips every fTimer parameter while gt is still null, that is, before the
 * first Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SelbeNor;
using SelbeNor.Screens;
using SelbeNor.Audio;
using SelbeNor.ScreenManager;
using BravoRio.Engine;
using BravoRio.Engine.Generals;

namespace SelbeNor.Screens
{
    public class Tutorial : BaseScreen
    {
        private SpriteFont spriteFont;

        /// <summary>
        /// Edge latches for the left stick: each is set when its direction is first seen and
        /// cleared only when Y reads exactly 0, so holding the stick moves one page, not one page
        /// per frame.
        /// </summary>
        private bool bKeyLockerUp;
        private bool bKeyLockerDown;
        /// <summary>
        /// The same latching for the right stick's X axis, used for turning sub-pages.
        /// </summary>
        private bool bKeyLeftDown;
        private bool bKeyRightDown;

        /// <summary>
        /// Tutorial page id: 20, 40, 60, 80, 100 or 120, stepping by 20. Leaving with B sets 460,
        /// which matches no case in this class.
        /// </summary>
        private int iCurrentState;

        private Matrix cameraProjectionMatrix;
        /// <summary>
        /// Update's drift moves this point, and cameraPositionOriginal holds the same start so the
        /// drift can be undone when bMainMenuStart is raised.
        /// </summary>
        private Vector3 cameraPosition = new Vector3(-13.599f, -0.041f, -7.041f);
        private Vector3 cameraPositionOriginal = new Vector3(-13.599f, -0.041f, -7.041f);
        private Vector3 cameraLookAt = new Vector3(-9.513f, 0.059f, -2.066f);
        /// <summary>
        /// Vertical field of view in degrees for the projection built in Update.
        /// </summary>
        private float fCameraAngle = 41.28f;
        private Matrix cameraViewMatrix;

        private SpriteBatch effectSpriteBatch;

        private Effect eMainMenuEffect;
        private Model mMenu;
        private Model mTextPlane;
        private Model mBrokenPlane;
        /// <summary>
        /// Translation used for the cylinder and the text plane; nothing in this class assigns
        /// these, so they stay 0 and the translation is the identity.
        /// </summary>
        private float fMainMenuPositionX;
        private float fMainMenuPositionY;
        private float fMainMenuPositionZ;
        /// <summary>
        /// Cylinder rotation in radians. Only Z is animated, toward -45° for each page step past 20
        /// (page 120 snaps to -226°), and setValueBack resets all three to 0.
        /// </summary>
        private float fMainMenuRotationX;
        private float fMainMenuRotationY;
        private float fMainMenuRotationZ;
        private float fBlendValueMenuP0 = 1;
        private float fBlendValueMenuP1 = 1;
        private float fBlendValueMenuP2;
        private float fBlendValueMenuP3;
        /// <summary>
        /// Uniform cylinder scale used by MenuGlow; Draw builds its cylinder with a fixed scale of
        /// 1.0 instead.
        /// </summary>
        private float fScaling = 1;
        private Texture2D t2dMainMenu;
        private Texture2D t2DMenuTrial;
        private Texture2D t2DMenu;
        private Texture2D t2DKickOff;
        private Texture2D t2DMoveShoot;
        private Texture2D t2DPerfectHit;
        private Texture2D t2DPowerBar;
        private Texture2D t2DItemUsing;
        private Texture2D t2DItemLaser;
        private Texture2D t2DItemShock;
        private Texture2D t2DItemTeleport;
        private Texture2D t2DDebuffs;
        private Texture2D t2DRage;
        /// <summary>
        /// Vertical scale, from 0 to 1, applied to both text planes: 0 flattens them to a line and
        /// 1 shows them at full height.
        /// </summary>
        private float fTextPlaneScaling;
        /// <summary>
        /// Real-time seconds since the last step of the opening grow animation in Update.
        /// </summary>
        private float fTextPlaneTimer;
        /// <summary>
        /// Sub-page on page 80, from 0 to 3; iCurrentPowerBarPage is the sub-page on page 60, 0 or
        /// 1. Both return to 0 whenever the left stick is pushed up or down.
        /// </summary>
        private int iCurrentItemPage;
        private int iCurrentPowerBarPage;
        private int iCurrentStateInfo = 20;

        private bool bUp = true;

        /// <summary>
        /// 0 until the left stick is first used, then 1 after a move forward (down) and 2 after a
        /// move back (up). It selects which rotation switch Update runs.
        /// </summary>
        private short sMenuDirection;
        private short sPlayerChooseAMenu;

        private Rectangle screen;
        private bool bLoadSetting = false;

        /// <summary>
        /// Last GameTime passed to Update; Draw tests it for null so fTimer is not set before
        /// Update has run.
        /// </summary>
        private GameTime gt;

        /// <summary>
        /// Milliseconds since the camera drift started; it keeps counting after the drift stops at
        /// 7600.
        /// </summary>
        private int iMovieTimer = 0;
        private bool bRightStickPressedDown;
        private bool bRightStickPressedUp;
        private bool bTextScale;

        /// <summary>
        /// Seconds into the 4-second interlace cycle. fTextFieldInterlaceValue is the value Update
        /// derives from it for the shaders' fTimer.
        /// </summary>
        private float fTextFieldTimer;
        private float fTextFieldInterlaceValue = 1;

        /// <summary>
        /// Becomes true once the opening grow of the text planes reaches full size; nothing in this
        /// class sets it back to false.
        /// </summary>
        private bool bStartGameTextScaling;

        private RenderTarget oldValue;
        private Texture2D t2dMenuGlow1;

        /// <summary>
        /// Loads every asset up front and replaces the effects on the three models, so Draw only
        /// has to set effect parameters; the screen starts on page 20.
        /// </summary>
        public Tutorial(Microsoft.Xna.Framework.Game game, int iId)
            : base(game, iId)
        {
            // Snapshot of the viewport at construction; later viewport changes do not update it.
            screen = new Rectangle(this.game.GraphicsDevice.Viewport.X, this.game.GraphicsDevice.Viewport.Y, this.game.GraphicsDevice.Viewport.Width, this.game.GraphicsDevice.Viewport.Height);

            iGlobalVariable.ClearTextureRender();

            spriteFont = game.Content.Load<SpriteFont>("Fonts/Arial");

            bKeyLockerUp = false;
            bKeyLockerDown = false;
            bKeyLeftDown = false;
            bKeyRightDown = false;
            iCurrentState = 20;

            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);

            effectSpriteBatch = new SpriteBatch(game.GraphicsDevice);

            mMenu = game.Content.Load<Model>("Screens/MainMenu/Mod_MainMenu_Cylinder");

            // Replaces each part's effect so Draw can set named parameters such as
            // matWorldViewProj and fBlendValue. ContentManager returns one cached Effect per asset
            // name, so all these parts share a single instance. That is why Draw sets the
            // parameters just before each mesh.Draw.
            foreach (ModelMesh mesh in mMenu.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = game.Content.Load<Effect>("Effects/MainMenu");
                }
            }

            eMainMenuEffect = game.Content.Load<Effect>("Effects/Demo");

            mTextPlane = game.Content.Load<Model>("Screens/MainMenu/Mod_MainMenuInfo_Plane_00");

            foreach (ModelMesh mesh in mTextPlane.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = game.Content.Load<Effect>("Effects/MainMenuInfoText");
                }
            }

            // The broken plane loads the same effect asset as mTextPlane, so both models share one
            // Effect instance. Draw sets it fully for each plane before drawing that plane.
            mBrokenPlane = game.Content.Load<Model>("Screens/MainMenu/Tutorial/Mod_MainMenuBroken_Plane_00");

            foreach (ModelMesh mesh in mBrokenPlane.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = game.Content.Load<Effect>("Effects/MainMenuInfoText");
                }
            }

            t2DMenuTrial = game.Content.Load<Texture2D>("Screens/MainMenu/MainMenu_BuyGame");
            t2DMenu = game.Content.Load<Texture2D>("Screens/MainMenu/MainMenu_StartGame");
            t2DKickOff = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_KickOff");
            t2DMoveShoot = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_Move_shoot_control");
            t2DPerfectHit = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_PerfectHit");
            t2DPowerBar = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_Powerbar");
            t2DItemUsing = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_UsingItems");
            t2DItemLaser = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_LaserItem");
            t2DItemShock = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_ShockItem");
            t2DItemTeleport = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_TeleportItem");
            t2DDebuffs = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_Debuffs");
            t2DRage = game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Tutorial_Rage");
        }

        /// <summary>
        /// Deactivating clears only the up and down latches and returns to page 20; the right and
        /// left latches and the sub-pages are reset by setValueBack.
        /// </summary>
        public override bool Activate
        {
            get
            {
                return this.bIsScreenActivate;
            }
            set
            {
                this.bIsScreenActivate = value;

                if (value == false)
                {
                    bKeyLockerUp = false;
                    bKeyLockerDown = false;
                    iCurrentState = 20;
                }
            }
        }

        /// <summary>
        /// Puts the page, the sub-pages, the cylinder rotation, the blend values and all four stick
        /// latches back to their start values. The camera, the timers and fTextPlaneScaling are
        /// left as they are.
        /// </summary>
        private void setValueBack()
        {
            iCurrentItemPage = 0;
            iCurrentPowerBarPage = 0;
            sPlayerChooseAMenu = 0;
            fMainMenuRotationX = 0.0f;
            fMainMenuRotationY = 0.0f;
            fMainMenuRotationZ = 0.0f;
            fBlendValueMenuP0 = 1;
            fBlendValueMenuP1 = 1;
            fBlendValueMenuP2 = 0;
            fBlendValueMenuP3 = 0;
            bKeyLockerUp = false;
            bKeyLockerDown = false;
            bKeyLeftDown = false;
            bKeyRightDown = false;
            iCurrentState = 20;
        }

        /// <summary>
        /// Steps fTextPlaneScaling by 0.5 per call: direction 0 shrinks it and any other value
        /// grows it, clamping at 0 and 1. Shrinking from 1 gives 0.5, then 0, then the else branch
        /// pins 0 and clears bTextScale; growing gives 0.5, then 1, then pins 1. Because the
        /// rotation switches call it every frame, a page change flattens the planes in two frames
        /// and reopens them in two frames after the cylinder lands.
        /// </summary>
        private void TextBoxScaling(short sDirection)
        {
            if (sDirection == 0)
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

        /// <summary>
        /// Runs once per frame in this order: interlace timer, camera drift, opening grow,
        /// right-stick sub-paging, camera matrices, cylinder rotation, left-stick page change, then
        /// the B exit. Rotation is handled before the left stick, so a new page starts turning the
        /// cylinder one frame after the stick is pushed.
        /// </summary>
        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            gt = gameTime;

            // The cycle gives 0 from 0 to 3 s. Between 3 and 4 s it gives the last frame's real
            // elapsed time in 100 ns ticks, about 166,667 at 60 frames per second. Past 4 s the
            // timer resets to 0.
            fTextFieldTimer += (float)gt.ElapsedGameTime.TotalSeconds;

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

            // From 300 to 3980 ms the camera slides -0.001 on X and Z per update, and from 3980 to
            // 7600 ms it slides back by +0.001, then stops. Exactly 3980 takes the first branch.
            // The step is per call and is not scaled by elapsed time.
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

            // bMainMenuStart is a one-shot global flag: it is consumed here and restarts the
            // drift. Vector3 is a struct, so this assignment copies the start point and the drift
            // never changes cameraPositionOriginal.
            if (iGlobalVariable.GetGlobalVariable().bMainMenuStart)
            {
                iGlobalVariable.GetGlobalVariable().bMainMenuStart = false;
                iMovieTimer = 0;
                cameraPosition = cameraPositionOriginal;
            }

            // Opening grow: for every 0.01 s of real time the planes' scale rises by 0.1, so it
            // takes about ten steps from 0 to full size; bStartGameTextScaling then stops this
            // block. It writes the same fTextPlaneScaling that TextBoxScaling drives.
            if (bStartGameTextScaling == false)
            {
                fTextPlaneTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;

                if (fTextPlaneTimer > 0.01)
                {
                    fTextPlaneTimer = 0;

                    if (fTextPlaneScaling < 1.0f)
                    {
                        fTextPlaneScaling += 0.1f;
                    }
                    else
                    {
                        bStartGameTextScaling = true;
                    }
                }
            }

            // Both paging checks accept BButtonAActivate as well as the stick, but reading the
            // flag consumes it, so A is seen by the right check only and pages right.
            if (iInput.BButtonAActivate == true || GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Right.X > 0)
            {
                // Acts only on the first frame of a push. Page 60 moves from sub-page 0 to 1, and
                // page 80 moves forward up to sub-page 3; at the last sub-page the push does
                // nothing and plays no sound.
                if (bKeyRightDown == false)
                {
                    bKeyRightDown = true;

                    if (iCurrentState == 60 && iCurrentPowerBarPage == 0)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_TextfieldChange);
                        iCurrentPowerBarPage = 1;
                    }
                    if (iCurrentState == 80 && iCurrentItemPage < 3)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_TextfieldChange);
                        iCurrentItemPage++;
                    }
                }
            }
            else
            {
                // Only X exactly 0 releases this latch, so a push to the left keeps the right
                // latch set.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Right.X == 0)
                {
                    bKeyRightDown = false;
                }
            }
            if (iInput.BButtonAActivate == true || GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Right.X < 0)
            {
                // Mirrors the right push: page 60 returns to sub-page 0, and page 80 steps back
                // but not below 0.
                if (bKeyLeftDown == false)
                {
                    bKeyLeftDown = true;

                    if (iCurrentState == 60 && iCurrentPowerBarPage == 1)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_TextfieldChange);
                        iCurrentPowerBarPage = 0;
                    }
                    if (iCurrentState == 80 && iCurrentItemPage > 0)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_TextfieldChange);
                        iCurrentItemPage--;
                    }
                }
            }
            else
            {
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Right.X == 0)
                {
                    bKeyLeftDown = false;
                }
            }

            // View and projection are rebuilt every update so the camera drift shows; the near
            // plane is 0.0001 and the far plane 5000.
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(fCameraAngle), game.GraphicsDevice.Viewport.AspectRatio, 0.0001f, 5000);

            // Forward turn: each case rotates the cylinder by -2° per frame toward its page's
            // angle, flattening the planes while it moves and regrowing them once the angle snaps.
            // Example for page 40 from 0°: 23 steps reach -46°, which is not above -45°, so the
            // next frame snaps to -45° and starts regrowing.
            if (sMenuDirection == 1)
            {
                switch (iCurrentState)
                {
                    // Nothing is animated on page 20 here; its 0° angle is reached through the
                    // backward switch.
                    case 20:
                        break;

                    case 40:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) > -45)
                        {
                            fMainMenuRotationZ -= MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-45);
                            TextBoxScaling(1);
                        }
                        break;

                    case 60:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) > -90)
                        {
                            fMainMenuRotationZ -= MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-90);
                            TextBoxScaling(1);
                        }
                        break;

                    case 80:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) > -135)
                        {
                            fMainMenuRotationZ -= MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-135);
                            TextBoxScaling(1);
                        }
                        break;

                    case 100:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) > -180)
                        {
                            fMainMenuRotationZ -= MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-180);
                            TextBoxScaling(1);
                        }
                        break;

                    // The threshold is -225° but the snap is to -226°. Coming from -180°, the
                    // steps reach -224°, then -226°, and the snap holds it at -226°.
                    case 120:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) > -225)
                        {
                            fMainMenuRotationZ -= MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-226);
                            TextBoxScaling(1);
                        }
                        break;
                }
            }
            // Backward turn: the same scheme with +2° per frame while the angle is still below the
            // page's angle, then a snap and a regrow.
            if (sMenuDirection == 2)
            {
                switch (iCurrentState)
                {
                    case 20:
                        if (MathHelper.ToDegrees(fMainMenuRotationZ) < 0)
                        {
                            fMainMenuRotationZ += MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(0);
                            TextBoxScaling(1);
                        }
                        break;

                    case 40:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) < -45)
                        {
                            fMainMenuRotationZ += MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-45);
                            TextBoxScaling(1);
                        }
                        break;

                    case 60:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) < -90)
                        {
                            fMainMenuRotationZ += MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-90);
                            TextBoxScaling(1);
                        }
                        break;

                    case 80:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) < -135)
                        {
                            fMainMenuRotationZ += MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-135);
                            TextBoxScaling(1);
                        }
                        break;

                    case 100:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) < -180)
                        {
                            fMainMenuRotationZ += MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-180);
                            TextBoxScaling(1);
                        }
                        break;

                    case 120:

                        if (MathHelper.ToDegrees(fMainMenuRotationZ) < -225)
                        {
                            fMainMenuRotationZ += MathHelper.ToRadians(2);
                            TextBoxScaling(0);
                        }
                        else
                        {
                            fMainMenuRotationZ = MathHelper.ToRadians(-226);
                            TextBoxScaling(1);
                        }
                        break;
                }
            }

            gt = gameTime;

            iInput.AsignePlayerIndex(eController.Master);

            // Up (Y > 0) goes back one page. On page 20 no page changes and no sound plays, but
            // sMenuDirection still becomes 2. Sub-pages are reset first, so returning to page 60
            // or 80 always starts on the first picture.
            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y > 0)
            {
                if (bKeyLockerUp == false)
                {
                    iCurrentPowerBarPage = 0;
                    iCurrentItemPage = 0;

                    bKeyLockerUp = true;

                    sMenuDirection = 2;

                    switch (iCurrentState)
                    {
                        case 40:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 20;
                            break;

                        case 60:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 40;
                            break;

                        case 80:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 60;
                            break;

                        case 100:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 80;
                            break;

                        case 120:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 100;
                            break;
                    }
                }
            }
            else
            {
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0)
                {
                    bKeyLockerUp = false;
                }
            }

            // Down (Y < 0) goes forward one page; on page 120, the last, the push changes nothing
            // and plays no sound.
            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y < 0)
            {
                if (bKeyLockerDown == false)
                {
                    iCurrentPowerBarPage = 0;
                    iCurrentItemPage = 0;
                    sMenuDirection = 1;
                    bKeyLockerDown = true;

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

                        case 60:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 80;
                            break;

                        case 80:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 100;
                            break;

                        case 100:
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                            iCurrentState = 120;
                            break;
                    }
                }
            }
            else
            {
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0)
                {
                    bKeyLockerDown = false;
                }
            }

            // Both Activate = false and setValueBack reset the page to 20, and then iCurrentState
            // is overwritten with 460, so the screen is left holding that value. Every frame
            // without B returns Null.
            if (iInput.BButtonBActivate == true)
            {
                this.Activate = false;
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                iSoundManager.StopVoice("intro");
                setValueBack();
                iCurrentState = 460;
                return ScreenManager.ScreenManager.ScreenName.StartNewGame;
            }
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// <summary>
        /// Draws only the cylinder into the given render target, cleared to black, and returns that
        /// target's texture. Its switch sets fBlendValue only on page 20, lighting menu_display_00;
        /// on other pages the shared effect keeps the fBlendValue it last received. It scales the
        /// cylinder by fScaling, unlike Draw.
        /// </summary>
        private Texture2D MenuGlow(RenderTarget2D renderTarget)
        {
            game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            renderTarget.GraphicsDevice.Clear(Color.Black);

            foreach (ModelMesh mesh in mMenu.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    switch (iCurrentState)
                    {
                        case 20:
                            {
                                if(mesh.Name == "menu_display_00")
                                effect.Parameters["fBlendValue"].SetValue(1);
                                else
                                    effect.Parameters["fBlendValue"].SetValue(0);
                            }
                        break;
                        case 40:
                        break;
                        case 60:
                        break;
                        case 80:
                        break;
                    }
                    Matrix worldMatrix = Matrix.CreateRotationX(fMainMenuRotationX) *
                      Matrix.CreateRotationY(fMainMenuRotationY) * Matrix.CreateRotationZ(fMainMenuRotationZ) * Matrix.CreateScale(fScaling) * Matrix.CreateTranslation(new Vector3(fMainMenuPositionX, fMainMenuPositionY, fMainMenuPositionZ));
                    Matrix pMatrix = cameraProjectionMatrix;
                    Matrix vMatrix = cameraViewMatrix;

                    effect.Parameters["matWorldViewProj"].SetValue(worldMatrix * vMatrix * pMatrix);
                    effect.Parameters["matWorld"].SetValue(worldMatrix);
                    effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/MainMenu_Tutorial_Submenu"));
                }
                mesh.Draw();
            }

            game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            game.GraphicsDevice.SetRenderTarget(0, null);

            // The texture is read after null has been bound, the same order Draw follows.
            return renderTarget.GetTexture();
        }

        /// <summary>
        /// Renders three layers into iGlobalVariable's render target: the broken frame plane, then
        /// the text plane, then the cylinder. It then draws that texture to the back buffer through
        /// eMainMenuEffect, with videoTexture bound as a second texture.
        /// </summary>
        public override void Draw(ref Texture2D videoTexture)
        {
            game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            iGlobalVariable.getRenderTarget().GraphicsDevice.Clear(Color.Black);

            foreach (ModelMesh mesh in mBrokenPlane.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // The broken plane gets only the vertical scale, with no rotation or
                    // translation, so it flattens and regrows together with the text plane.
                    // Matrix.Multiply builds world × view × projection in XNA's row-vector order.
                    Matrix worldMatrix = Matrix.CreateScale(1.0f, fTextPlaneScaling, 1.0f);
                    Matrix worldViewProj = worldMatrix;
                    Matrix.Multiply(ref worldViewProj, ref cameraViewMatrix, out worldViewProj);
                    Matrix.Multiply(ref worldViewProj, ref cameraProjectionMatrix, out worldViewProj);

                    effect.Parameters["matWorldViewProj"].SetValue(worldViewProj);
                    effect.Parameters["matWorld"].SetValue(worldMatrix);

                    // The page, plus the sub-page on pages 60 and 80, picks the picture. These
                    // Content.Load calls run every frame, but ContentManager returns the asset
                    // cached at first load. A state outside 20 to 120 sets no ColorMap, so the
                    // shared effect keeps its previous one.
                    switch (iCurrentState)
                    {
                        case 20:
                            effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/kickoff512"));
                            break;
                        case 40:
                            effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/tutorial"));
                            break;
                        case 60:
                            if (iCurrentPowerBarPage == 0)
                            {
                                effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/perfect512"));
                            }
                            else
                            {
                                effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/energy512"));
                            }
                            break;
                        case 80:
                            if (iCurrentItemPage == 0)
                            {
                                effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/item512"));
                            }
                            else if (iCurrentItemPage == 1)
                            {
                                effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/laser512"));
                            }
                            else if (iCurrentItemPage == 2)
                            {
                                effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/shock512"));
                            }
                            else if (iCurrentItemPage == 3)
                            {
                                effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/teleport512"));
                            }
                            break;
                        case 100:
                            effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/debuff512"));
                            break;
                        case 120:
                            effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/rage512"));
                            break;
                    }

                    effect.Parameters["NormalMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Tutorial/Descriptions_Broken_Frame"));

                    // fTimer receives the interlace value, and is skipped until Update has stored
                    // a GameTime.
                    if (gt != null)
                    effect.Parameters["fTimer"].SetValue(fTextFieldInterlaceValue);
                }

                mesh.Draw();
            }

            foreach (ModelMesh mesh in mTextPlane.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // Uses the same vertical scale as the broken plane. The zero rotations and the
                    // position fields leave the text plane otherwise in place.
                    Matrix worldMatrix = Matrix.CreateScale(1.0f, fTextPlaneScaling, 1.0f) *
              Matrix.CreateRotationX(0) * Matrix.CreateRotationY(0) * Matrix.CreateRotationZ(0) * Matrix.CreateTranslation(new Vector3(fMainMenuPositionX, fMainMenuPositionY, fMainMenuPositionZ));
                    Matrix pMatrix = cameraProjectionMatrix;
                    Matrix vMatrix = cameraViewMatrix;

                    effect.Parameters["matWorldViewProj"].SetValue(worldMatrix * vMatrix * pMatrix);
                    effect.Parameters["matWorld"].SetValue(worldMatrix);

                    switch (iCurrentState)
                    {
                        case 20:
                            effect.Parameters["ColorMap"].SetValue(t2DKickOff);
                            break;
                        case 40:
                            effect.Parameters["ColorMap"].SetValue(t2DMoveShoot);
                            break;
                        case 60:
                            if (iCurrentPowerBarPage == 0)
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DPerfectHit);
                            }
                            else
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DPowerBar);
                            }
                            break;
                        case 80:
                            if (iCurrentItemPage == 0)
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DItemUsing);
                            }
                            else if (iCurrentItemPage == 1)
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DItemLaser);
                            }
                            else if (iCurrentItemPage == 2)
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DItemShock);
                            }
                            else if (iCurrentItemPage == 3)
                            {
                                effect.Parameters["ColorMap"].SetValue(t2DItemTeleport);
                            }
                            break;
                        case 100:
                            effect.Parameters["ColorMap"].SetValue(t2DDebuffs);
                            break;
                        case 120:
                            effect.Parameters["ColorMap"].SetValue(t2DRage);
                            break;
                    }

                    effect.Parameters["NormalMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/Description/Descriptions_Big_Frame"));

                    if (gt != null)
                        effect.Parameters["fTimer"].SetValue(fTextFieldInterlaceValue);
                }

                mesh.Draw();
            }

            foreach (ModelMesh mesh in mMenu.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // Lights a sliding window of cylinder meshes: page 20 lights menu_display_00
                    // and 01, and each later page lights three consecutive names. For example,
                    // page 60 lights 01, 02 and 03 and dims the rest. All meshes share one effect,
                    // so fBlendValue is set per mesh just before its mesh.Draw.
                    switch (iCurrentState)
                    {
                        case 20:
                            {
                                if (mesh.Name == "menu_display_00" || mesh.Name == "menu_display_01")
                                    effect.Parameters["fBlendValue"].SetValue(1);
                                else
                                    effect.Parameters["fBlendValue"].SetValue(0);
                            }
                            break;
                        case 40:
                            {
                                if (mesh.Name == "menu_display_00" || mesh.Name == "menu_display_01" || mesh.Name == "menu_display_02")
                                    effect.Parameters["fBlendValue"].SetValue(1);
                                else
                                    effect.Parameters["fBlendValue"].SetValue(0);
                            }
                            break;
                        case 60:
                            {
                                if (mesh.Name == "menu_display_01" || mesh.Name == "menu_display_02" || mesh.Name == "menu_display_03")
                                    effect.Parameters["fBlendValue"].SetValue(1);
                                else
                                    effect.Parameters["fBlendValue"].SetValue(0);
                            }
                            break;
                        case 80:
                            {
                                if (mesh.Name == "menu_display_02" || mesh.Name == "menu_display_03" || mesh.Name == "menu_display_04")
                                    effect.Parameters["fBlendValue"].SetValue(1);
                                else
                                    effect.Parameters["fBlendValue"].SetValue(0);
                            }
                            break;
                        case 100:
                            {
                                if (mesh.Name == "menu_display_03" || mesh.Name == "menu_display_04" || mesh.Name == "menu_display_05")
                                    effect.Parameters["fBlendValue"].SetValue(1);
                                else
                                    effect.Parameters["fBlendValue"].SetValue(0);
                            }
                            break;
                        case 120:
                            {
                                if (mesh.Name == "menu_display_04" || mesh.Name == "menu_display_05" || mesh.Name == "menu_display_06")
                                    effect.Parameters["fBlendValue"].SetValue(1);
                                else
                                    effect.Parameters["fBlendValue"].SetValue(0);
                            }
                            break;
                    }
                    // The same transform as MenuGlow but with a fixed scale of 1.0. The Z rotation
                    // from Update turns the cylinder to the current page.
                    Matrix worldMatrix = Matrix.CreateRotationX(fMainMenuRotationX) *
                      Matrix.CreateRotationY(fMainMenuRotationY) * Matrix.CreateRotationZ(fMainMenuRotationZ) * Matrix.CreateScale(1.0f) * Matrix.CreateTranslation(new Vector3(fMainMenuPositionX, fMainMenuPositionY, fMainMenuPositionZ));
                    Matrix pMatrix = cameraProjectionMatrix;
                    Matrix vMatrix = cameraViewMatrix;

                    effect.Parameters["matWorldViewProj"].SetValue(worldMatrix * vMatrix * pMatrix);
                    effect.Parameters["matWorld"].SetValue(worldMatrix);
                    effect.Parameters["ColorMap"].SetValue(game.Content.Load<Texture2D>("Screens/MainMenu/MainMenu_Tutorial_Submenu"));
                }
                mesh.Draw();
            }

            // The render target has to be released, by binding null, before its texture is read as
            // t2dMainMenu.
            game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            game.GraphicsDevice.SetRenderTarget(0, null);

            t2dMainMenu = iGlobalVariable.getRenderTarget().GetTexture();

            // Texture slot 1 gets the video frame for eMainMenuEffect to sample, while SpriteBatch
            // binds t2dMainMenu to slot 0.
            game.GraphicsDevice.Textures[1] = videoTexture;
            // Immediate sort mode draws the sprite at once, while the effect pass begun below is
            // active; SaveState restores the device state at End.
            effectSpriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            eMainMenuEffect.Begin();
            eMainMenuEffect.CurrentTechnique.Passes[0].Begin();

            // The post effect gets the sine of the interlace value, so outside the 3 to 4 s window
            // it receives sin(0) = 0.
            if (gt != null)
            eMainMenuEffect.Parameters["fTimer"].SetValue((float)Math.Sin(fTextFieldInterlaceValue));
            effectSpriteBatch.Draw(t2dMainMenu, new Vector2(0, 0), Color.White);
            eMainMenuEffect.CurrentTechnique.Passes[0].End();
            eMainMenuEffect.End();

            effectSpriteBatch.End();
        }
    }
}
