using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SelbeNor.Audio;

namespace SelbeNor.Screens
{
    /// <summary>
    /// Main menu: a cylinder with four entries, 20 start game, 40 options, 60 credits and 80 exit,
    /// drawn over the menu video. In the trial the cylinder shows the buy entry and exit leads to
    /// the trial screen instead of quitting.
    /// </summary>
    public class MainMenu : BaseScreen
    {
        #region Declerations
        private bool bKeyLockerUp;
        private bool bKeyLockerDown;
        private int iCurrentState;

        private Vector3 cameraPosition = new Vector3(-13.599f, -0.041f, -7.041f);
        private Vector3 cameraPositionOriginal = new Vector3(-13.599f, -0.041f, -7.041f);
        private Vector3 cameraLookAt = new Vector3(-9.513f, 0.059f, -2.066f);
        private Matrix cameraProjectionMatrix;
        private Matrix cameraViewMatrix;
        private float fCameraAngle = 41.28f;

        /// <summary>
        /// Each entry sits 45 degrees further round the cylinder: 20 at 0, 40 at -45, 60 at -90,
        /// 80 at -135.
        /// </summary>
        private float fMainMenuRotationZ;

        /// <summary>
        /// Milliseconds since the last menu start; it drives the camera drift and is reset by
        /// bMainMenuStart.
        /// </summary>
        private int iMovieTimer;

        private Model mMenu;
        private Effect eMainMenuEffect;
        private Texture2D t2DMenu;
        private Texture2D t2DMenuTrial;
        private Texture2D t2dMainMenu;
        private Rectangle screen;
        #endregion

        /// <summary>
        /// Deactivating puts the cylinder back on start game, so every visit begins there.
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
                    fMainMenuRotationZ = 0.0f;
                    bKeyLockerUp = false;
                    bKeyLockerDown = false;
                }
            }
        }

        public MainMenu(Game game, int iId)
            : base(game, iId)
        {
            iCurrentState = 20;

            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(fCameraAngle),
                                                                 game.GraphicsDevice.Viewport.AspectRatio,
                                                                 0.0001f, 5000.0f);

            sb = new SpriteBatch(game.GraphicsDevice);
            mMenu = game.Content.Load<Model>("Screens\\MainMenu\\Mod_MainMenu_Cylinder");
            eMainMenuEffect = game.Content.Load<Effect>("Effects\\Demo");
            t2DMenu = game.Content.Load<Texture2D>("Screens\\MainMenu\\MainMenu_StartGame");
            t2DMenuTrial = game.Content.Load<Texture2D>("Screens\\MainMenu\\MainMenu_BuyGame");

            screen = new Rectangle(
              this.game.GraphicsDevice.Viewport.X,
              this.game.GraphicsDevice.Viewport.Y,
              this.game.GraphicsDevice.Viewport.Width,
              this.game.GraphicsDevice.Viewport.Height);
        }

        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            // ScreenManager compares this flag with the Guide to notice a purchase; a reload of
            // the global variables drops it, so it is set again on every update.
            iGlobalVariable.GetGlobalVariable().bIsGameTrialMode = Guide.IsTrialMode;
            iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);

            #region Camera
            // From 0.3 s to 3.98 s the camera drifts by -0.001 on X and Z each frame, then back
            // until 7.6 s.
            iMovieTimer += gameTime.ElapsedGameTime.Milliseconds;
            if (iMovieTimer > 300 && iMovieTimer <= 3980)
            {
                cameraPosition.X -= 0.001f;
                cameraPosition.Z -= 0.001f;
            }
            else if (iMovieTimer > 3980 && iMovieTimer <= 7600)
            {
                cameraPosition.X += 0.001f;
                cameraPosition.Z += 0.001f;
            }
            if (iGlobalVariable.GetGlobalVariable().bMainMenuStart)
            {
                iGlobalVariable.GetGlobalVariable().bMainMenuStart = false;
                iMovieTimer = 0;
                cameraPosition = cameraPositionOriginal;
            }
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            #endregion

            #region Rotation
            // The cylinder turns 2 degrees a frame toward the current entry and snaps onto it.
            float fTarget = MathHelper.ToRadians(-45.0f * (iCurrentState / 20 - 1));
            float fStep = MathHelper.ToRadians(2.0f);
            if (fMainMenuRotationZ > fTarget + fStep)
                fMainMenuRotationZ -= fStep;
            else if (fMainMenuRotationZ < fTarget - fStep)
                fMainMenuRotationZ += fStep;
            else
                fMainMenuRotationZ = fTarget;
            #endregion

            #region A-Button
            if (iInput.BButtonAActivate == true)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                switch (iCurrentState)
                {
                    case 20:
                        return ScreenManager.ScreenManager.ScreenName.StartNewGame;
                    case 40:
                        return ScreenManager.ScreenManager.ScreenName.Options;
                    case 60:
                        return ScreenManager.ScreenManager.ScreenName.Credits;
                    case 80:
                        // In the trial, exit goes through the buy screen, where B then quits.
                        if (Guide.IsTrialMode)
                        {
                            iGlobalVariable.GetGlobalVariable().bGameExitInTrialMode = true;
                            return ScreenManager.ScreenManager.ScreenName.TrialMode;
                        }
                        this.game.Exit();
                        break;
                }
            }
            #endregion

            #region Hoch runter
            // One step per push: the locker clears only when the stick Y is back at exactly 0.
            float fStickY = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y;
            if (fStickY > 0)
            {
                if (!bKeyLockerUp)
                {
                    bKeyLockerUp = true;
                    if (iCurrentState > 20)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                        iCurrentState -= 20;
                    }
                }
            }
            else if (fStickY < 0)
            {
                if (!bKeyLockerDown)
                {
                    bKeyLockerDown = true;
                    if (iCurrentState < 80)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                        iCurrentState += 20;
                    }
                }
            }
            else
            {
                bKeyLockerUp = false;
                bKeyLockerDown = false;
            }
            #endregion

            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// <summary>
        /// Renders the cylinder into the shared render target, with the current entry's display
        /// lit, then draws videoTexture full screen through eMainMenuEffect with that target bound
        /// as texture sampler 1.
        /// </summary>
        public override void Draw(ref Texture2D videoTexture)
        {
            this.game.GraphicsDevice.SetRenderTarget(0, iGlobalVariable.getRenderTarget());
            iGlobalVariable.getRenderTarget().GraphicsDevice.Clear(Color.Black);

            string strLitDisplay = "menu_display_0" + (iCurrentState / 20 - 1);
            foreach (ModelMesh mesh in mMenu.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    Matrix world = Matrix.CreateRotationZ(fMainMenuRotationZ);

                    effect.Parameters["matWorldViewProj"].SetValue(world * cameraViewMatrix * cameraProjectionMatrix);
                    effect.Parameters["matWorld"].SetValue(world);
                    effect.Parameters["fBlendValue"].SetValue(mesh.Name == strLitDisplay ? 1.0f : 0.0f);
                    effect.Parameters["ColorMap"].SetValue(Guide.IsTrialMode ? t2DMenuTrial : t2DMenu);
                }
                mesh.Draw();
            }

            // The target must be unbound before GetTexture can return its contents.
            this.game.GraphicsDevice.SetRenderTarget(0, null);

            t2dMainMenu = iGlobalVariable.getRenderTarget().GetTexture();
            game.GraphicsDevice.Textures[1] = t2dMainMenu;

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
