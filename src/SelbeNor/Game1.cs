using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BravoRio.Components.Gui;
using SelbeNor.Interace;
using BravoRio.Engine.Generals;
using SelbeNor.General;
using SelbeNor.ScreenManager;

namespace SelbeNor
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;

        ScreenManager.ScreenManager screenManager;
        ISoundManager iSoundManager;
        CInput CInputManager;
        IGlobalVariable iGlobalVariable;
        ContentManager contentManager;

        bool bSetMaster = true;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // Gamer services have to be running for Guide.IsTrialMode and the sign-in events used
            // elsewhere.
            Components.Add(new GamerServicesComponent(this));

            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            bool bIsResolution640x576 = false;

            // A 640x576 display mode gets a 640x360 back buffer and raises IsResolution640x576.
            // Every other mode, including other 640-wide ones, gets 1920x1080.
            if (graphics.GraphicsDevice.DisplayMode.Width == 640)
            {
                if (graphics.GraphicsDevice.DisplayMode.Height == 576)
                {
                    graphics.PreferredBackBufferWidth = 640;
                    graphics.PreferredBackBufferHeight = 360;
                    bIsResolution640x576 = true;
                }
                else
                {
                    graphics.PreferredBackBufferWidth = 1920;
                    graphics.PreferredBackBufferHeight = 1080;
                }
            }
            else
            {
                graphics.PreferredBackBufferWidth = 1920;
                graphics.PreferredBackBufferHeight = 1080;
            }

            // Multisampling is set before ApplyChanges so that it takes effect along with the new
            // back-buffer size.
            graphics.GraphicsDevice.RenderState.MultiSampleAntiAlias = true;
            graphics.GraphicsDevice.PresentationParameters.MultiSampleType = MultiSampleType.EightSamples;
            graphics.GraphicsDevice.PresentationParameters.MultiSampleQuality = 4;

            graphics.ApplyChanges();

            // These constructors register their services with Services as a side effect.
            // IGlobalVariableService has to run before the GetService lookup below, or that lookup
            // returns null.
            new ISoundManagerService(Services, this);
            contentManager = new ContentManager(this);
            new IGlobalVariableService(Services, this);

            CInputManager = new CInput(this);

            iGlobalVariable = (IGlobalVariable)Services.GetService(typeof(IGlobalVariable));

            new StorageManager(this);

            // The flag is only ever set to true here, never cleared, so any other mode leaves its
            // default value in place.
            if (bIsResolution640x576 == true)
            {
                iGlobalVariable.GetGlobalVariable().IsResolution640x576 = bIsResolution640x576;
            }

            iSoundManager = (ISoundManager)Services.GetService(typeof(ISoundManager));

            // Create and initialize the ScreenManager
            this.screenManager = new ScreenManager.ScreenManager(this);

            // .. and add it to the game components immediately to get some early initialize
            this.Components.Add(this.screenManager);

            // base.Initialize initializes the components added above, the ScreenManager among
            // them, so it has to come last.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
