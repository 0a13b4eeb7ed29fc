using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SelbeNor.Entity;
using BravoRio.Engine.Generals;
using SelbeNor.Interace;
using SelbeNor.Audio;
using SelbeNor.ParticelSystem;
using SkinnedModel;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace SelbeNor.Main
{
    /// <summary>
    /// Starts with Enabled and Visible off, as set in the constructor, so the game loop skips its
    /// Update and Draw until the owner switches them on. DrawOrder 5 fixes where its Draw runs
    /// among the other drawable components.
    /// </summary>
    public class _1PlayerGame : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region Important

        /// <summary>
        /// Eye position for the view matrix. Update swaps it between the original pose and the two
        /// shake poses, which sit 10 units off in both X and Z (left is 582,581,-10), so the view
        /// jerks sideways for two frames.
        /// </summary>
        Vector3 cameraPosition = new Vector3(592, 581, 0);
        Vector3 cameraPositionOriginal = new Vector3(592, 581, 0);
        Vector3 cameraShakeLeft = new Vector3(582, 581, -10);
        Vector3 cameraShakeRight = new Vector3(602, 581, 10);
        /// <summary>
        /// Look-at target paired with cameraPosition. The shake variants move it 10 units the
        /// opposite way in X (left uses -385 against -395), so eye and target shift apart and the
        /// view also turns slightly.
        /// </summary>
        Vector3 cameraLookAt = new Vector3(-395, -367, 0);
        Vector3 cameraLookAtCamShakeLeft = new Vector3(-385, -367, -10);
        Vector3 cameraLookAtCamShakeRight = new Vector3(-405, -367, 10);
        Vector3 cameraLookAtOriginal = new Vector3(-395, -367, 0);
        /// <summary>
        /// Built in Initialize and rebuilt in Update during a shake. Both matrices are passed by
        /// reference to the arena, fighters, ball, auras and particles, so every object drawn in a
        /// frame uses the same camera.
        /// </summary>
        Microsoft.Xna.Framework.Matrix cameraProjectionMatrix;
        Microsoft.Xna.Framework.Matrix cameraViewMatrix;
        /// <summary>
        /// Filled in Draw from renderTarget after the scene pass, then drawn at vRenderTarget (the
        /// screen origin) through the brightness effect.
        /// </summary>
        Texture2D renderTargetTexture;
        Vector2 vRenderTarget = Vector2.Zero;
        private float fCamShakeTimer = 0;
        private SelbeNor.Entity.Gladiator CPlayer1;
        /// <summary>
        /// Parameter name looked up in eMainMenuEffect when the final full-screen image is drawn.
        /// </summary>
        const string brightness = "brightness";
        const string bBlur = "bBlur";
        /// <summary>
        /// True after construction and after ReInit. The next Update pass that gets past the trial
        /// info screen copies health from the global settings, computes both critical thresholds
        /// and records the base speeds, then clears the flag.
        /// </summary>
        private bool bLoadPlayerSettings = true;
        /// <summary>
        /// Starts true, so trial mode opens on the info screen. Update waits for the A button
        /// before clearing it. The win properties and SPLATTERCOUNTER set it again, so the screen
        /// returns before the next round or trial.
        /// </summary>
        private bool bShowTrialModeInfo = true;
        /// <summary>
        /// One-shot guard for the GC.Collect in the round-end animations. It is cleared after the
        /// collect and set again when the animation sequence finishes.
        /// </summary>
        private bool bCGCollect = true;
        private SelbeNor.Entity.Ball CBall;
        #endregion

        #region Models
        private Model mShockSphere;
        private Model mUVLayoutDummy;
        private SelbeNor.Entity.LaserTarget CLaserTarget;
        private SelbeNor.Entity.Item CItem;
        private SelbeNor.Entity.GameArena gameArena;
        
        /// <summary>
        /// Line vertices for DrawLaserTargetLine. Only the first two are positioned and drawn.
        /// </summary>
        VertexPositionColor[] points = new VertexPositionColor[8];
        EffectPool effectPool=new EffectPool();
        Effect effect;
        BasicEffect basicEffect;
        Game game;
        /// <summary>
        /// Index pairs for a line list over the eight points. DrawLaserTargetLine draws one
        /// primitive from index offset 0, so only the pair 0,1 is used.
        /// </summary>
        short[] inds = new short[] {
            0, 1, 0, 2, 1, 3, 2, 3, 4, 5, 4, 6, 5, 7, 6, 7, 0, 4, 1, 5, 2, 6, 3, 7
        };
        #endregion
        /// <summary>
        /// Milliseconds gathered since the last play pass. Update runs the item, input, AI and ball
        /// logic only once this exceeds 1, then resets it to 0. It is also held at 0 while a
        /// round-end animation plays.
        /// </summary>
        double dFrameLockerUpdate = 0;
        double dFrameLockerDraw = 0;
        ContentManager contentManager;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Write-only: stores the flag in bDisplayPause, which ReInit clears.
        /// </summary>
        public bool Pause
        {
            set
            {
                bDisplayPause = value;
            }

        }
        /// <summary>
        /// Initialize disposes whichever batch is held at that moment and creates a new one, so a
        /// batch handed in here before Initialize runs is disposed there.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            set
            {
                spriteBatch = value;
            }
        }// END Spritebatch
        bool bDisplayPause = false;
        SpriteFont spriteFont;
        System.Random randomCounter;
        /// <summary>
        /// Fetched from game.Services in the constructor, like the IGlobalVariable and IInput
        /// services. All three must be registered before this component is built, since the
        /// constructor already calls into the global service.
        /// </summary>
        SelbeNor.Interace.ISoundManager iSoundManager;



        //////////////////////TrialMode//////////////////////
        public bool PLAYER1WIN
        {
            // Reports that the AI is beaten (health at or below zero). As side effects it plays
            // the tank-down sound, clears both critical flags, asks both critical light counters
            // to reset, ends any shock or teleport debuff, restores player 1's base speed and
            // re-arms the trial info screen. Every read that returns true repeats all of this.
            get
            {
                // The two tests together mean health at or below 0. A finisher sets health to
                // exactly 0, and that counts as a loss.
                if (aiPlayer.CAiPlayer.sHealth < 0 || aiPlayer.CAiPlayer.sHealth == 0)
                {
                    iSoundManager.SetSpecialSfxStringBack();
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_TankDown, false);
                    iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;
                    iGlobalVariable.GetGlobalVariable().bSetCritLightCounter0Back = true;
                    iGlobalVariable.GetGlobalVariable().bSetCritLightCounter1Back = true;

                    bSchockDebuffActivated = false;
                    fShockDebuffTimer = 0;
                    // fOriginalSpeedPlayer1 was captured when the settings loaded, so this undoes
                    // any slowdown a shock debuff subtracted.
                    iGlobalVariable.GetGlobalVariable().fPlayer1Speed = fOriginalSpeedPlayer1;

                    bTeleportDebuffActivated = false;
                    fTeleportDebuffTimer = 0;

                    iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = false;

                    bShowTrialModeInfo = true;
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Always false outside trial mode. In trial mode it returns bTrialFinished, which Update
        /// sets once the end-of-trial overlay is dismissed. A read that returns true also zeroes
        /// iSplatterTemp, so the next trial again ignores its first six splatter triggers, and it
        /// re-arms the info screen.
        /// </summary>
        public bool SPLATTERCOUNTER
        {
            get
            {
                if (Guide.IsTrialMode)
                {
                    if (bTrialFinished)
                    {
                        iSplatterTemp = 0;
                        bShowTrialModeInfo = true;
                    }
                    return bTrialFinished;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Same check for player 1's defeat, with the same resets and sound as PLAYER1WIN. Here the
        /// resets run before the sound instead of after it.
        /// </summary>
        public bool AIPLAYERWIN
        {
            get
            {
                if (CPlayer1.sHealth < 0 || CPlayer1.sHealth == 0)
                {
                    iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;
                    iGlobalVariable.GetGlobalVariable().bSetCritLightCounter0Back = true;
                    iGlobalVariable.GetGlobalVariable().bSetCritLightCounter1Back = true;

                    bSchockDebuffActivated = false;
                    fShockDebuffTimer = 0;
                    iGlobalVariable.GetGlobalVariable().fPlayer1Speed = fOriginalSpeedPlayer1;

                    bTeleportDebuffActivated = false;
                    fTeleportDebuffTimer = 0;

                    iSoundManager.SetSpecialSfxStringBack();
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_TankDown, false);

                    iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = false;

                    bShowTrialModeInfo = true;
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Called once per frame while a round ends by a loss, and returns true while the sequence
        /// is still running. sPlayer 0 means player 1 lost; any other value means the AI lost.
        /// Example at 60 fps: for about 270 frames the lose and win animations are restarted, the
        /// next ~30 frames hold while one GC.Collect runs, and the call that takes the timer to 5 s
        /// resets state and returns false. A timer landing on exactly 4.5 also ends it.
        /// </summary>
        public bool playLooseRoundAnimation(short sPlayer, GameTime gameTime)
        {
            // This timer is shared with playDieAnimation, as are bCGCollect and
            // bPlayAnimationLooseRound, so the two sequences must not run at the same time.
            fLooseRoundAnimationTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // While this is true, Update keeps dFrameLockerUpdate at 0, which freezes the play
            // pass until the sequence resets the flag.
            bPlayAnimationLooseRound = true;
            if (fLooseRoundAnimationTimer < 4.5)
            {
                if (sPlayer == 0)
                {
                    // StartAnimation is called again on every frame of the first 4.5 seconds.
                    CPlayer1.Animation.StartAnimation(AnimationType.LooseRound);
                    aiPlayer.CAiPlayer.Animation.StartAnimation(AnimationType.WinRound);
                }
                else
                {
                    aiPlayer.CAiPlayer.Animation.StartAnimation(AnimationType.LooseRound);
                    CPlayer1.Animation.StartAnimation(AnimationType.WinRound);
                }
                return true;
            }
            if (fLooseRoundAnimationTimer > 4.5 && fLooseRoundAnimationTimer < 5)
            {
                if (bCGCollect)
                {
                    // Forces one collection during the still tail of the sequence. The flag limits
                    // it to once per sequence, and it is re-armed when the sequence ends.
                    GC.Collect();
                    bCGCollect = false;
                }
                return true;
            }
            bCGCollect = true;
            bStartLooseRound = false;
            fLooseRoundAnimationTimer = 0;
            bPlayAnimationLooseRound = false;
            return false;
        }
        /// <summary>
        /// Same timing and return value as playLooseRoundAnimation, but the losing fighter plays
        /// Die. Unlike that method, it leaves bStartLooseRound unchanged.
        /// </summary>
        public bool playDieAnimation(short sPlayer, GameTime gameTime)
        {
            fLooseRoundAnimationTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            bPlayAnimationLooseRound = true;
            if (fLooseRoundAnimationTimer < 4.5)
            {
                if (sPlayer == 0)
                {
                    CPlayer1.Animation.StartAnimation(AnimationType.Die);
                    aiPlayer.CAiPlayer.Animation.StartAnimation(AnimationType.WinRound);
                }
                else
                {
                    aiPlayer.CAiPlayer.Animation.StartAnimation(AnimationType.Die);
                    CPlayer1.Animation.StartAnimation(AnimationType.WinRound);
                }
                return true;
            }
            if (fLooseRoundAnimationTimer > 4.5 && fLooseRoundAnimationTimer < 5)
            {
                if (bCGCollect)
                {
                    GC.Collect();
                    bCGCollect = false;
                }
                return true;
            }
            bCGCollect = true;
            fLooseRoundAnimationTimer = 0;
            bPlayAnimationLooseRound = false;
            return false;
        }
        /// <summary>
        /// Created in Initialize. Its CAiPlayer is the AI's Gladiator, passed by reference to the
        /// logic, item and ball calls alongside CPlayer1.
        /// </summary>
        AI aiPlayer;
        KickOff CKickOff;
        Finisher CFinisher;
        SelbeNor.Interace.IGlobalVariable iGlobalVariable;
        SelbeNor.Interace.IInput iInput;
        VertexDeclaration VertexDeclaration;
        bool bFinisherActivated = false;
        bool bPlayer1ActivateFinisher;
        bool bCriticalVoicePlayed = false;
        ParticelSystemManager psManager;
        /// <summary>
        /// Event code passed by reference through the item, AI, laser and ball calls. This file
        /// writes 1 to 3 for player 1's teleport, shock and laser, and 4 to 6 for the AI's. Update
        /// reads 12, 13 and 14 as debuffs on player 1 and resets the code to 0 after applying one.
        /// </summary>
        short sEnemyActivateItem = 0;
        bool bSchockDebuffActivated = false;
        /// <summary>
        /// Seconds the shock slowdown has lasted, compared against the global fShockDebuffTime.
        /// </summary>
        float fShockDebuffTimer = 0;
        bool bTeleportDebuffActivated = false;
        float fTeleportDebuffTimer = 0;
        /// <summary>
        /// Last GameTime passed to Update. Draw skips the ball and item until it is set, because
        /// DrawBallObject reads its real time.
        /// </summary>
        GameTime gt;
        /// <summary>
        /// Player 1's speed from the global settings at load time. It is written back when a shock
        /// debuff ends or when either win property reports a result.
        /// </summary>
        float fOriginalSpeedPlayer1 = 0;
        float fOriginalSpeedPlayer2 = 0;
        float fCritcalHealthBarPlayer1RefillTimer = 0;
        float fCritcalHealthBarPlayer2RefillTimer = 0;
        /// <summary>
        /// Six aura meshes: a laser, shock and teleport aura for each fighter. Draw moves the one
        /// matching each fighter's current item name under that fighter.
        /// </summary>
        SelbeNor.Entity.LaserTarget aLaserAuraPlayer1;
        SelbeNor.Entity.LaserTarget aLaserAuraPlayer2;
        SelbeNor.Entity.LaserTarget aShockAuraPlayer1;
        SelbeNor.Entity.LaserTarget aShockAuraPlayer2;
        SelbeNor.Entity.LaserTarget aTeleportAuraPlayer1;
        SelbeNor.Entity.LaserTarget aTeleportAuraPlayer2;
        /// <summary>
        /// Twelve splatter textures, picked in turn by iSplatterCounter. They are loaded only in
        /// trial mode.
        /// </summary>
        Texture2D t2DSplatter0;
        Texture2D t2DSplatter1;
        Texture2D t2DSplatter2;
        Texture2D t2DSplatter3;
        Texture2D t2DSplatter4;
        Texture2D t2DSplatter5;
        Texture2D t2DSplatter6;
        Texture2D t2DSplatter7;
        Texture2D t2DSplatter8;
        Texture2D t2DSplatter9;
        Texture2D t2DSplatter10;
        Texture2D t2DSplatter11;
        Texture2D t2DEndOfTrial;
        Texture2D t2DEndOfTrialINeedYou;
        Texture2D t2DEndOfTrialIWereNot;
        Texture2D t2DTrialModeInfo;
        Texture2D t2DFinisherReady;
        /// <summary>
        /// Splatters added since the last ReInit, capped at 500. The list they go into is rebuilt
        /// in Initialize.
        /// </summary>
        int iSplatterCount = 0;
        /// <summary>
        /// Index of the next splatter texture. Values 0 to 11 pick a texture; 12 falls to the
        /// default case, which wraps it.
        /// </summary>
        int iSplatterCounter = 0;
        
        /// <summary>
        /// One overlay splatter drawn by DrawTrialModeSplatter: texture, screen position in
        /// 1920x1080 layout space, tint, rotation in whole degrees, flip and scale. It is a value
        /// type, so list entries are copies.
        /// </summary>
        struct sSplatter
        {
            public Texture2D t2DTexture;
            public Vector2 vPosition;
            public Color cColor;
            public int iRotation;
            public float fScaling;
            public SpriteEffects spriteEffect;
            public float fScale;
        };
        
        /// <summary>
        /// Set when the end-of-trial overlay is dismissed; SPLATTERCOUNTER reports it.
        /// </summary>
        private bool bTrialFinished=false;
        /// <summary>
        /// Set once either fighter's health is 10 or less in trial mode. It shows the end-of-trial
        /// art and starts the 20-second dismiss timer in Update.
        /// </summary>
        private bool bEndOfTrialShow=false;
        /// <summary>
        /// Sized to the back buffer with one mip level in the display format. The whole scene is
        /// drawn into it so the brightness effect can process the frame as a single texture.
        /// </summary>
        private RenderTarget2D renderTarget;
        private List<sSplatter> lSplatter;
        private float fLooseRoundAnimationTimer=0;
        private bool bPlayAnimationLooseRound=false;
        private bool bStartLooseRound=false;
        private float fShockAuraTimer=0;
        /// <summary>
        /// BasicEffect used only for the laser target line.
        /// </summary>
        private BasicEffect shader;
        /// <summary>
        /// Post effect applied to the final full-screen copy of renderTarget.
        /// </summary>
        Effect eMainMenuEffect;
        private bool bFinisherReadyDisplay = false;
        /*
		 *  Time
		 */
        /// <summary>
        ///  Fps
        /// </summary>
		double framesPerSecond;
        /// <summary>
        /// 1000 ms
        /// </summary>
        int totalMilliSeconds = 0;
        /// <summary>
        /// 1-1000
        /// </summary>
		int miliseconds=0;
        /// <summary>
        /// Total splatters added since the end-of-trial overlay was last dismissed.
        /// DrawTrialModeSplatter shows the second text image above 150 and the third above 250.
        /// </summary>
        int iSplaterTotalCount = 0;
        /// <summary>
        /// Counts the splatter triggers that were ignored before splatters start appearing, up to
        /// 6.
        /// </summary>
        int iSplatterTemp = 0;

		/*
		 *  OTHER
		 */
		float fTrialModeTimer = 0;
		
		/// <summary>
		/// Camera Shake
		/// </summary>
		bool bShakeLeft = true;
		/// <summary>
		/// Together with bShakeLeft, this steps through left, right, then back to the original
		/// camera, one step per Update.
		/// </summary>
		bool bShakeRight = false;
        float fFinisherTimer=0.0f;
		
		Texture2D t2DLaserLineGlow;

		/// <summary>
		/// Lets the AI roll for a finisher only once. It is reopened when a finisher resolves and
		/// in ReInit.
		/// </summary>
		bool bAIFinisherTimer = true;
		/// <summary>
		/// Screen position of the finisher-ready sprite, drawn without a scale transform.
		/// </summary>
		Vector2 vFinisherPosition1Ready = new Vector2(130, 27);

		float fSampleMeshTimer = 0.01f;

        /// <summary>
        /// Fetches the global, input and sound services, then creates the render target, line
        /// shader, player, ball, finisher, particle manager and the six aura meshes. Finally it
        /// adds itself to game.Components and stays idle until enabled.
        /// </summary>
        public _1PlayerGame(Game game, ContentManager content)
            : base(game)
        {
            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;

            // Matching the back buffer size lets the final copy in Draw cover the screen one to
            // one when drawn at the origin.
            renderTarget = new RenderTarget2D(game.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, game.GraphicsDevice.DisplayMode.Format);
            shader = new BasicEffect(game.GraphicsDevice, effectPool);
            points[0] = new VertexPositionColor(new Vector3(), Color.Green);
            points[1] = new VertexPositionColor(new Vector3(), Color.Green);
            VertexDeclaration = new VertexDeclaration(game.GraphicsDevice, VertexPositionColor.VertexElements);
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
            this.game = game;
            contentManager = content;
            // Registering here puts the component into the game's component list from
            // construction. The two lines that follow keep it from updating or drawing until it is
            // enabled.
            game.Components.Add(this);

            // Stop the game component from automatically drawing itself
            this.Enabled = false;
            this.Visible = false;
            CPlayer1 = new Gladiator(game);
            CPlayer1.Name = "Player1";
            CPlayer1.COLMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_col_00");
            CPlayer1.NORMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_nor_00");
            CPlayer1.SPECMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_spec_00");


            CBall = new SelbeNor.Entity.Ball(ref game);
            bDisplayPause = false;
            this.iGlobalVariable = (SelbeNor.Interace.IGlobalVariable)game.Services.GetService(typeof(SelbeNor.Interace.IGlobalVariable));
            this.iInput = (SelbeNor.Interace.IInput)game.Services.GetService(typeof(SelbeNor.Interace.IInput));
            // The shared Item is handed out through an out parameter. Initialize later sets its
            // model.
            this.iGlobalVariable.getItem(out CItem);
            this.iSoundManager = (SelbeNor.Interace.ISoundManager)game.Services.GetService(typeof(SelbeNor.Interace.ISoundManager));
            DrawOrder = 5;
            CFinisher = new Finisher(game);

            bLoadPlayerSettings = true;

            psManager = new SelbeNor.ParticelSystem.ParticelSystemManager(game);
            aLaserAuraPlayer1 = new SelbeNor.Entity.LaserTarget();
            aLaserAuraPlayer1.position = new Vector3(0, 1, 150);
            aLaserAuraPlayer1.model = game.Content.Load<Model>("Game\\Ingame\\Mesh\\Mod_Prtcl_Laseraura");
            aLaserAuraPlayer1.bIsVisible = false;
            aLaserAuraPlayer1.LoadLaserAura(game);

            // Every mesh part of the aura is given the LaserTarget effect, so the aura renders
            // with that shader instead of the model's own.
            foreach (ModelMesh mesh in aLaserAuraPlayer1.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");

            aLaserAuraPlayer2 = new SelbeNor.Entity.LaserTarget();
            aLaserAuraPlayer2.position = new Vector3(0, 1, 150);
            aLaserAuraPlayer2.model = game.Content.Load<Model>("Game\\Ingame\\Mesh\\Mod_Prtcl_Laseraura");
            aLaserAuraPlayer2.bIsVisible = false;
            aLaserAuraPlayer2.LoadLaserAura(game);

            foreach (ModelMesh mesh in aLaserAuraPlayer2.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");

            aShockAuraPlayer1 = new SelbeNor.Entity.LaserTarget();
            aShockAuraPlayer1.position = new Vector3(0, 1, 150);
            // Shock auras load their model and texture like the other auras, but their meshes use
            // the ShockAura effect.
            aShockAuraPlayer1.model =  game.Content.Load<Model>("Game\\mod_prop_shockaura_00");
            aShockAuraPlayer1.colMap = contentManager.Load<Texture2D>("Game\\Tex_Aurashock");
            aShockAuraPlayer1.bIsVisible = false;
            aShockAuraPlayer1.LoadShockAura(game);

            foreach (ModelMesh mesh in aShockAuraPlayer1.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\ShockAura");

            aShockAuraPlayer2 = new SelbeNor.Entity.LaserTarget();
            aShockAuraPlayer2.position = new Vector3(0, 1, 150);
            aShockAuraPlayer2.model = game.Content.Load<Model>("Game\\mod_prop_shockaura_00");
            aShockAuraPlayer2.colMap = contentManager.Load<Texture2D>("Game\\Tex_Aurashock");
            aShockAuraPlayer2.bIsVisible = false;
            aShockAuraPlayer2.LoadShockAura(game);

            foreach (ModelMesh mesh in aShockAuraPlayer2.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\ShockAura");

            // Teleport auras share the LaserTarget effect with the laser auras but get their own
            // model and colour texture.
            aTeleportAuraPlayer1 = new SelbeNor.Entity.LaserTarget();
            aTeleportAuraPlayer1.position = new Vector3(0, 1, 150);
            aTeleportAuraPlayer1.model = game.Content.Load<Model>("Particel\\Mod_Prtcl_Teleportaura");
            aTeleportAuraPlayer1.colMap = contentManager.Load<Texture2D>("Particel\\Tex_Aura_Teleport");
            aTeleportAuraPlayer1.bIsVisible = false;
            aTeleportAuraPlayer1.LoadTeleportAura(game);

            foreach (ModelMesh mesh in aTeleportAuraPlayer1.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");

            aTeleportAuraPlayer2 = new SelbeNor.Entity.LaserTarget();
            aTeleportAuraPlayer2.position = new Vector3(0, 1, 150);
            aTeleportAuraPlayer2.model = game.Content.Load<Model>("Particel\\Mod_Prtcl_Teleportaura");
            aTeleportAuraPlayer2.colMap = contentManager.Load<Texture2D>("Particel\\Tex_Aura_Teleport");
            aTeleportAuraPlayer2.bIsVisible = false;
            aTeleportAuraPlayer2.LoadTeleportAura(game);

            foreach (ModelMesh mesh in aTeleportAuraPlayer2.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");

            t2DTrialModeInfo = game.Content.Load<Texture2D>("Screens\\TrialMode\\Trial_SplotchExplicationScreen");
            eMainMenuEffect = game.Content.Load<Effect>("Effects\\Helligkeit");
            t2DFinisherReady = game.Content.Load<Texture2D>("Game\\Finisher_ready");
        }

        /// <summary>
        /// Prepares a new match. It resets player 1's values and the finisher, clears the finisher
        /// and critical-history flags, zeroes the splatter count, and re-arms the AI finisher roll
        /// and the settings load. It then calls Initialize, which rebuilds the fighters, ball
        /// setup, AI, arena, kick-off and splatter list.
        /// </summary>
        public void ReInit()
        {
            bLoadPlayerSettings = true;
            this.CPlayer1.SetValueBack();
            CFinisher.ReInit();
            bFinisherActivated = false;
            iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
            iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;
            iSplatterCount = 0;
            bAIFinisherTimer = true;
            bFinisherReadyDisplay = false;
            bDisplayPause = false;
            Initialize();
        }
        
        /// <summary>
        /// Builds the per-match objects: camera matrices, font, the AI and player 1 gladiators, the
        /// ball and laser target with their effects, the arena and the kick-off. Health is copied
        /// from the global settings here and again on the first Update pass. Trial textures load
        /// only when the guide reports trial mode.
        /// </summary>
        public override void Initialize()
        {
            effect = contentManager.Load<Effect>("Effects\\TexturesAndColors");
            // Disposes the previous batch, including any set through the SpriteBatch property,
            // before making a new one.
            spriteBatch.Dispose();
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
            lSplatter = new List<sSplatter>();

            cameraViewMatrix = Microsoft.Xna.Framework.Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            // Uses a 22 degree vertical field of view with near plane 100 and far plane 5000. The
            // camera sits about 830 units from the arena origin (the root of 592² + 581²), well
            // inside that range.
            cameraProjectionMatrix = Microsoft.Xna.Framework.Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22f), game.GraphicsDevice.Viewport.AspectRatio, 100f, 5000.0f);

            spriteFont = contentManager.Load<SpriteFont>("Fonts\\Arial");
            aiPlayer = new AI(ref game);
            CPlayer1 = new Gladiator(game);
            CPlayer1.model = contentManager.Load<Model>("Game\\Gladiator\\Mesh\\mod_ch_gladiator");
            // Player 1 stands at Z 150, the same depth where kick-off places the ball for player
            // 1; the AI's kick-off spot is Z -150.
            CPlayer1.position = new Vector3(0, 0, 150);
            CPlayer1.rotation = new Vector3(0, 180, 0);
            CPlayer1.scale = (1.0f);
            CPlayer1.bBallAttached = true;
            CPlayer1.Name = "Player1";
            CPlayer1.Animation.LoadAnimation(CPlayer1.model, 0, ref game);
            CBall.model = iGlobalVariable.GetContentManager().BALL;
            CBall.Name = "Ball";
            // The ball starts on player 1's kick-off spot, 20 units up, with a radius-10 bounding
            // sphere centred there. Update moves it to whichever side wins the kick-off.
            CBall.position = new Vector3(0, 20, 150);
            CBall.bIsVisible = true;
            CBall.boundingSphere = new BoundingSphere(CBall.position, 10);
            CBall.colMap = contentManager.Load<Texture2D>("Game\\Tex_BallSphere");
            // Each ball mesh part gets the Ball effect, whose matWorldViewProj, ColorMap and
            // fTimer parameters DrawBallObject sets.
            foreach (ModelMesh mesh in CBall.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\Ball");
            CLaserTarget = new SelbeNor.Entity.LaserTarget();
            CLaserTarget.model = iGlobalVariable.GetContentManager().LASERTARGET;
            CLaserTarget.position = new Vector3(0, -25, 150);
            CLaserTarget.colMap = contentManager.Load<Texture2D>("Game\\Tex_TargetLaser");
            foreach (ModelMesh mesh in CLaserTarget.model.Meshes)
                foreach (ModelMeshPart mp in mesh.MeshParts)
                    mp.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");
            CItem.model = contentManager.Load<Model>("Game\\Arena\\Mesh\\Mod_Prop_Item_00");
           
           gameArena = new SelbeNor.Entity.GameArena(game);
            
            // The AI's health comes from the player 2 setting and player 1's from the player 1
            // setting.
            aiPlayer.CAiPlayer.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer2;


            CPlayer1.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer1;
            dFrameLockerUpdate = 0;
            dFrameLockerDraw = 0;
            CKickOff = new KickOff(game);
            // The splatter and end-of-trial textures are loaded only here. DrawTrialModeSplatter
            // runs only in trial mode, so the full game never touches them.
            if (Guide.IsTrialMode)
            {
                t2DSplatter0 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter1");
                t2DSplatter1 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter2");
                t2DSplatter2 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter3");
                t2DSplatter3 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter4");
                t2DSplatter4 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter5");
                t2DSplatter5 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter6");
                t2DSplatter6 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter7");
                t2DSplatter7 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter8");
                t2DSplatter8 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter9");
                t2DSplatter9 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter10");
                t2DSplatter10 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter11");
                t2DSplatter11 = game.Content.Load<Texture2D>("Screens\\TrialMode\\splatter12");
                t2DEndOfTrial = game.Content.Load<Texture2D>("Screens\\TrialMode\\end_of_trail_nobackground_notexts");
                t2DEndOfTrialIWereNot = game.Content.Load<Texture2D>("Screens\\TrialMode\\end_of_trail_Were_not");
                t2DEndOfTrialINeedYou = game.Content.Load<Texture2D>("Screens\\TrialMode\\end_of_trail_I_need_YOU");
            }
            base.Initialize();
        }
        /// <summary>
        /// After a teleport, if the ball's sphere now overlaps Player2's box, it hands the ball to
        /// Player2. It plays the SelbeNor_Annahme sound, ends Player's item, stops the ball's
        /// flight and clears its wall-hit flag. Nothing happens when there is no overlap.
        /// </summary>
        public void CollisionCheckBallTeleportSinglePlayer(ref Gladiator Player, ref Gladiator Player2, ref SelbeNor.Entity.Ball Ball)
        {
            if (Ball.boundingSphere.Intersects(Player2.boundingBox))
            {
                iSoundManager.PlaySfx(AudioFile.SelbeNor_Annahme, false);
                Player.bItemActivate = false;
                Player.strItemName = "";
                Player.bBallAttached = false;
                Player2.bBallAttached = true;
                Ball.bIsFlying = false;
                Ball.bHitTheWall = false;

            }
        }
        /// <summary>
        /// Applies whichever item is active, checking player 1 first, so the AI's item is handled
        /// only on passes when player 1 has none active. Each branch sets the ball particle mode
        /// and arena light to 1 teleport, 2 shock or 3 laser and writes the matching code. It runs
        /// every play pass, so a branch repeats as long as its item stays active.
        /// </summary>
        public void CheckIfAItemIsActivate(ref Gladiator Player1, ref Gladiator AIPlayer, ref short sEnemyActivateItem)
        {
            if (Player1.bItemActivate)
            {
                if (Player1.strItemName == "Teleport")
                {
                    psManager.changeBallPS(1,ref CBall);
                    gameArena.changeBallLight(1);

                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Teleport, false);
                    // Moves the ball along two axes through the logic service; the X it ends up
                    // with is wrapped below.
                    iGlobalVariable.getLogic().TranslateBall(ref CBall, 0, 1);
                    iGlobalVariable.getLogic().TranslateBall(ref CBall, 2, 0);
                    sEnemyActivateItem = 1;
                    // A ball past X 150 is wrapped to -150 with the exit sound; for example, 160
                    // becomes -150.
                    if (CBall.position.X > 150)
                    {
                        iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_TeleportExit);
                        CBall.position.X = -150;
                    }
                    Player1.bBallAttached = false;
                    // Checks at once whether the teleported ball landed on the AI, and passes the
                    // ball over if so.
                    CollisionCheckBallTeleportSinglePlayer(ref Player1, ref AIPlayer, ref CBall);
                    iGlobalVariable.getLogic().CollisionCheckBallTank(ref CBall, ref Player1, ref AIPlayer,1,ref  sEnemyActivateItem);
                }
                else if (Player1.strItemName == "Shock")
                {
                    psManager.changeBallPS(2, ref CBall);
                    gameArena.changeBallLight(2);

                    // The shock logic gets the AI as target and player 1 as user, with side 1. Any
                    // code it writes to sEnemyActivateItem is replaced by 2 on the next line.
                    iGlobalVariable.getLogic().TranslateShock(ref CBall, ref aiPlayer.CAiPlayer,ref CPlayer1,1,ref sEnemyActivateItem);
                    sEnemyActivateItem = 2;
                }
                else if (Player1.strItemName == "Laser")
                {
                    sEnemyActivateItem = 3;
                    psManager.changeBallPS(3, ref CBall);
                    gameArena.changeBallLight(3);

                    // Locks player 1's controls into aiming. The target is placed under the AI
                    // only once per activation, guarded by bSetPositionNew.
                    Player1.bBlockControllLaser = true;
                    CLaserTarget.bIsVisible = true;
                    if (CLaserTarget.bSetPositionNew)
                    {
                        CLaserTarget.bSetPositionNew = false;
                        CLaserTarget.position = new Vector3(AIPlayer.position.X, 1, AIPlayer.position.Z);
                    }
                }
            }
            else if (AIPlayer.bItemActivate)
            {
                if (AIPlayer.strItemName == "Teleport")
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Teleport, false);
                    psManager.changeBallPS(1,ref CBall);
                    gameArena.changeBallLight(1);
                    sEnemyActivateItem = 4;
                    // For the AI's teleport, the ball is moved and detached only when the logic
                    // service reports no catch by player 1.
                    if (!iGlobalVariable.getLogic().CollisionCheckBallTeleportPlayer(ref CPlayer1, ref AIPlayer, ref CBall))
                    {
                        iGlobalVariable.getLogic().TranslateBall(ref CBall, 0, 1);
                        iGlobalVariable.getLogic().TranslateBall(ref CBall, 2, 1);
                        if (CBall.position.X > 150)
                        {
                            iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_TeleportExit);
                            CBall.position.X = -150;
                        }
                        AIPlayer.bBallAttached = false;
                    }

                    iGlobalVariable.getLogic().CollisionCheckBallTank(ref CBall, ref AIPlayer, ref CPlayer1, 0,ref sEnemyActivateItem);
                }
                else if (AIPlayer.strItemName == "Shock")
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Shock, false);
                    psManager.changeBallPS(2, ref CBall);
                    gameArena.changeBallLight(2);
                    sEnemyActivateItem = 5;
                    // Mirror of player 1's shock, with player 1 as target and side 0. The code 5
                    // written just before may be changed by the call.
                    iGlobalVariable.getLogic().TranslateShock(ref CBall, ref CPlayer1, ref AIPlayer,0,ref sEnemyActivateItem);
                }
                else if (AIPlayer.strItemName == "Laser")
                {
                    sEnemyActivateItem = 6;
                    psManager.changeBallPS(3, ref CBall);
                    gameArena.changeBallLight(3);
                    AIPlayer.bBlockControllLaser = true;
                    CLaserTarget.bIsVisible = true;
                    if (CLaserTarget.bSetPositionNew)
                    {
                        CLaserTarget.bSetPositionNew = false;
                        // The AI's laser target appears under player 1 at height 1, once per
                        // activation.
                        CLaserTarget.position = new Vector3(Player1.POSITION.X, 1, Player1.POSITION.Z);
                    }
                }
                
            }
        }
        /// <summary>
        /// Adds one random splatter to the trial overlay for each trigger. A trigger is the global
        /// bSplatter flag, or either fighter at 10 health or less, which then triggers every frame.
        /// The first six triggers after a reset are ignored, then at most 500 splatters are added.
        /// Once either health is 10 or less, it also raises the end-of-trial overlay.
        /// </summary>
        public void UpdateTrialSplatter()
        {
            if (iGlobalVariable.GetGlobalVariable().bSplatter || CPlayer1.sHealth <= 10 || aiPlayer.CAiPlayer.sHealth <= 10)
            {

                // Ignores triggers until iSplatterTemp reaches 6. Only SPLATTERCOUNTER resets it,
                // so later matches in the same trial start splattering at once.
                if (iSplatterTemp < 6)
                {
                    iSplatterTemp++;
                    iGlobalVariable.GetGlobalVariable().bSplatter = false;
                    return;
                }
                


                // Clearing bSplatter consumes the global trigger, so one hit adds one splatter.
                // The low-health condition stays true and keeps adding one per pass until the cap.
                if (iSplatterCount < 500)
                {
                    iSplatterCount++;
                    iGlobalVariable.GetGlobalVariable().bSplatter = false;
                    iSplaterTotalCount++;
                    sSplatter splatter = new sSplatter();
                    // Picks textures 0 to 11 in turn. At 12 the default case reuses texture 11 and
                    // zeroes the counter, and the increment below makes it 1, so texture 0 shows
                    // only after a reset. Example: counters 11, 12, 1 give textures 11, 11, 1.
                    switch (iSplatterCounter)
                    {
                        case (0):
                            splatter.t2DTexture = t2DSplatter0;
                            break;
                        case (1):
                            splatter.t2DTexture = t2DSplatter1;
                            break;
                        case (2):
                            splatter.t2DTexture = t2DSplatter2;
                            break;
                        case (3):
                            splatter.t2DTexture = t2DSplatter3;
                            break;
                        case (4):
                            splatter.t2DTexture = t2DSplatter4;
                            break;
                       case (5):
                            splatter.t2DTexture = t2DSplatter5;
                            break;
                        case (6):
                             splatter.t2DTexture = t2DSplatter6;
                            break;
                        case (7):
                             splatter.t2DTexture = t2DSplatter7;
                            break;
                        case (8):
                             splatter.t2DTexture = t2DSplatter8;
                            break;
                        case (9):
                             splatter.t2DTexture = t2DSplatter9;
                            break;
                        case (10):
                            splatter.t2DTexture = t2DSplatter10;
                            break;
                        case (11):
                             splatter.t2DTexture = t2DSplatter11;
                            break;
                        default:
                             splatter.t2DTexture = t2DSplatter11;
                            iSplatterCounter = 0;
                            break;
                    
                    }
                    // Whole degrees from 0 to 179, converted to radians when drawn.
                    splatter.iRotation = randomCounter.Next(0,180);
                    // A random 0 to 119 split into thirds: below 40 no flip, 41 to 79 vertical
                    // flip, 81 to 119 horizontal flip. The values 40 and 80 match no branch and
                    // keep the struct's default of None.
                    int iGetDirection = randomCounter.Next(0, 120);

                    if (iGetDirection < 40)
                        splatter.spriteEffect = SpriteEffects.None;
                    else if (iGetDirection > 40 && iGetDirection < 80)
                        splatter.spriteEffect = SpriteEffects.FlipVertically;
                    else if (iGetDirection > 80 && iGetDirection < 120)
                        splatter.spriteEffect = SpriteEffects.FlipHorizontally;

                
                    // Scale in [0, 1), so a splatter is never drawn larger than its texture.
                    float fRandomNumber = (float)randomCounter.NextDouble();
                    splatter.fScale = fRandomNumber;

                    // Positions span 1920x1080 layout space. On a 640x576 output the draw applies
                    // a 0.333 scale to fit it.
                    splatter.vPosition.X = randomCounter.Next(0, 1920);
                    splatter.vPosition.Y = randomCounter.Next(0, 1080);
                    // Used as the sprite tint: texture colour multiplied to black at 200 of 255
                    // alpha.
                    splatter.cColor = new Color(0, 0, 0, 200);
                    lSplatter.Add(splatter);
                    iSplatterCounter++;
                    
                }
                if (CPlayer1.sHealth <= 10 || aiPlayer.CAiPlayer.sHealth <= 10)
                { 
                    bEndOfTrialShow = true;
                }
            }
        }
        /// <summary>
        /// Runs one frame of the match in the fixed order described at the top. It returns early
        /// while the trial info screen is up, so nothing in the match advances until A is pressed.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            gt = gameTime;

            if (Guide.IsTrialMode && bShowTrialModeInfo)
            {
                // The info screen listens only to the master controller.
                iInput.AsignePlayerIndex(eController.Master);
                if (iInput.BButtonAActivate)
                {
                    bShowTrialModeInfo = false;
                }
                return;
            }

            // Camera shake over three Update calls. The first moves to the left pose and the
            // second to the right pose. The third restores the original pose and clears the global
            // bPlayerHitForCamShake flag, leaving bShakeLeft set for the next hit.
            if (iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake)
            {
                if (bShakeLeft)
                { 
                    cameraPosition = cameraShakeLeft;
                    cameraLookAt = cameraLookAtCamShakeLeft;
                    cameraViewMatrix = Microsoft.Xna.Framework.Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
                    bShakeLeft = false;
                    bShakeRight = true;
                }
                else if (bShakeRight)
                {
                    cameraPosition = cameraShakeRight;
                    cameraLookAt = cameraLookAtCamShakeRight;
                    cameraViewMatrix = Microsoft.Xna.Framework.Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
                    bShakeRight = false;
                }
                else if (bShakeRight == false && bShakeLeft == false)
                {
                    bShakeLeft = true;
                    bShakeRight = false;
                    cameraPosition = cameraPositionOriginal;
                    cameraLookAt = cameraLookAtOriginal;
                    iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake = false;
                    cameraViewMatrix = Microsoft.Xna.Framework.Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
                }
               
            }

            // Created on the first frame past the info screen, seeded from the ticks of that
            // frame's elapsed real time. It must exist before UpdateTrialSplatter and the AI
            // finisher roll use it.
            if (randomCounter == null)
            {
                randomCounter = new Random((int)this.gt.ElapsedRealTime.Ticks);
            }
            if (Guide.IsTrialMode)
            {
                UpdateTrialSplatter();
            }
            // Milliseconds is the millisecond part of the elapsed time, so each frame adds a whole
            // number, for example 16 at 60 fps.
            dFrameLockerUpdate += gameTime.ElapsedGameTime.Milliseconds;
            dFrameLockerDraw += gameTime.ElapsedGameTime.Milliseconds;
            short sKickOff = 0;

            // UpdateSinglePlayer returns 0 when no kick-off happens. A result of 1 gives the ball
            // to player 1 at Z 150, and any other nonzero value gives it to the AI at Z -150. The
            // round voice plays for global round counter values 0 to 4; other values play none.
            if ((sKickOff = CKickOff.UpdateSinglePlayer(ref gameTime, ref dFrameLockerUpdate, eController.Master, iGlobalVariable.GetGlobalVariable().sPlayer1Char, iGlobalVariable.GetGlobalVariable().sPlayer2Char)) != 0)
            {
                if (sKickOff == 1)
                {
                    CPlayer1.bBallAttached = true;
                    aiPlayer.CAiPlayer.bBallAttached = false;
                    CBall.position.X = 0;
                    CBall.position.Y = 20; 
                    CBall.position.Z = 150; 
                    CBall.sFlightDirection = 0;
                    CBall.bIsFlying = false;

                    iSoundManager.GameIsRunning(true);
                    if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 0)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round1, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 1)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round2, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 2)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round3, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 3)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round4, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 4)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round5, false);

                }
                else
                {
                    CPlayer1.bBallAttached = false;
                    aiPlayer.CAiPlayer.bBallAttached = true;
                    CBall.position.X = 0;
                    CBall.position.Y = 20;
                    CBall.position.Z = -150;
                    CBall.sFlightDirection = 0;
                    CBall.bIsFlying = false;
                    iSoundManager.GameIsRunning(true);
                    if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 0)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round1, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 1)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round2, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 2)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round3, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 3)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round4, false);
                    else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 4)
                        iSoundManager.PlayVoice(AudioFile.Ingame_round5, false);

                }
            }
            // Runs once per match. Loading the speeds here lets the shock debuff and the win
            // properties restore player 1's base speed later.
            if (bLoadPlayerSettings == true)
            {
                aiPlayer.CAiPlayer.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer2;
                CPlayer1.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer1;
                aiPlayer.CAiPlayer.Animation.StartAnimation(AnimationType.Back);
                CPlayer1.Animation.StartAnimation(AnimationType.Back);
               
                // The critical threshold is sCritcalSection percent of the loaded health; for
                // example, health 200 with section 25 gives 50. Health below it triggers the
                // critical voice, and health at or below it allows a finisher.
                iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1 = ((CPlayer1.sHealth / 100f) * iGlobalVariable.GetGlobalVariable().sCritcalSection);
                iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 = ((aiPlayer.CAiPlayer.sHealth / 100f) * iGlobalVariable.GetGlobalVariable().sCritcalSection);
                fOriginalSpeedPlayer1 = iGlobalVariable.GetGlobalVariable().fPlayer1Speed;
                fOriginalSpeedPlayer2 = iGlobalVariable.GetGlobalVariable().fPlayer2Speed;
                bLoadPlayerSettings = false;
            }
            // With no item active and no laser shot under way, the ball particles and arena light
            // return to mode 0 each frame.
            if (CPlayer1.bItemActivate == false && aiPlayer.CAiPlayer.bItemActivate == false && CLaserTarget.bShootPlayer1 == false && CLaserTarget.bShootPlayer2 == false)
            {
                psManager.changeBallPS(0, ref CBall); 
                gameArena.changeBallLight(0);
            
            }
            fShockAuraTimer+=(float)gameTime.ElapsedGameTime.TotalSeconds;

            miliseconds = gameTime.ElapsedGameTime.Milliseconds;

            totalMilliSeconds += miliseconds;


            // fShockAuraTimer keeps growing, so the shock aura's spin speeds up over the life of
            // the component.
            aShockAuraPlayer1.rotation.Y += fShockAuraTimer/1000;
            aShockAuraPlayer2.rotation.Y += fShockAuraTimer/1000;
            // Holding the locker at 0 keeps the play pass below from running while a round-end
            // animation plays.
            if (bPlayAnimationLooseRound)
            { 
                dFrameLockerUpdate=0;
            }

            short sfinsh = 0;
            // Normal play runs only when no finisher is active. Otherwise the else branch lets
            // CFinisher drive the frame, and items, input, AI and ball stay paused.
            if (bFinisherActivated == false)
            {
                // Everything in this block runs at most once per Update and resets the locker
                // partway through.
                if (dFrameLockerUpdate > 1)
                {
                    iSoundManager.GameIsRunning(true);
                    // The critical voice plays once on entering critical state. It re-arms only
                    // after both healths are back at or above their thresholds.
                    if (aiPlayer.CAiPlayer.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 || CPlayer1.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                    {
                        if (bCriticalVoicePlayed == false)
                        {
                            bCriticalVoicePlayed = true;
                            this.iSoundManager.PlayCriticalVoice();
                        }
                    }
                    else
                        bCriticalVoicePlayed = false;


                    iInput.AsignePlayerIndex(eController.Master);

                    // The end-of-trial overlay closes on A or after 20 seconds. Closing it resets
                    // the splatter counters and marks the trial finished for SPLATTERCOUNTER.
                    if (bEndOfTrialShow == true)
                    {
                        fTrialModeTimer = fTrialModeTimer + (float)gt.ElapsedGameTime.TotalSeconds;
                        if (iInput.BButtonAActivate || fTrialModeTimer > 20)
                        {
                            iSplatterCounter = 0;
                            iSplaterTotalCount = 0;
                            bEndOfTrialShow = false;
                            fTrialModeTimer = 0;
                            bTrialFinished = true;
                        }
                    }

                    // Finishers exist only in the full game.
                    if (!Guide.IsTrialMode)
                    {
                        // The ready sprite shows when player 1 has at least 3 power and either
                        // fighter is at or below its critical threshold, the same test the B
                        // button uses below.
                        if (CPlayer1.sPowerBar >= 3)
                        {
                            if (aiPlayer.CAiPlayer.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 || CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                            {
                                bFinisherReadyDisplay = true;
                            }
                            else
                                bFinisherReadyDisplay = false;
                        }
                        else
                            bFinisherReadyDisplay = false;
                        if (iInput.BButtonBActivate == true)
                        {
                            if (CPlayer1.sPowerBar >= 3)
                            {
                                if (aiPlayer.CAiPlayer.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 || CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                                {
                                    bFinisherActivated = true;
                                    bPlayer1ActivateFinisher = true;
                                }
                                else
                                    iInput.BButtonBActivate = true;
                            }
                            else
                                iInput.BButtonBActivate = true;

                        }

                        // The AI rolls once: Next(0, 100) above 60 succeeds for 39 of the 100
                        // possible values. The gate closes whether or not the roll succeeds, and
                        // reopens only after a finisher resolves or in ReInit.
                        if (aiPlayer.CAiPlayer.sPowerBar >= 3 && bAIFinisherTimer)
                        {
                            if (aiPlayer.CAiPlayer.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 || CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                            {
                                if (bAIFinisherTimer == true)
                                {
                                    bAIFinisherTimer = false;
                                    if (randomCounter.Next(0, 100) > 60)
                                    {
                                        bFinisherActivated = true;
                                        bPlayer1ActivateFinisher = true;
                                    }
                                }
                            }
                        }
                    } // End not TrialMode

                        // Reset here, so the next play pass again waits until the locker has
                        // gathered more than 1 millisecond.
                        dFrameLockerUpdate = 0;

                        aiPlayer.GameTime = gameTime;


                        CItem.Update(ref gameTime);
                        CheckIfAItemIsActivate(ref CPlayer1, ref aiPlayer.CAiPlayer, ref sEnemyActivateItem);
                        // In trial mode, input and AI thinking both stop once either fighter is at
                        // 10 health or less, freezing play under the end-of-trial overlay. The
                        // player, bounding-box and ball updates still run.
                        if(!Guide.IsTrialMode||(CPlayer1.sHealth > 10 && aiPlayer.CAiPlayer.sHealth > 10))
                        CPlayer1.HandleInput(ref CPlayer1, eController.Master, CBall, gameTime, ref CLaserTarget, ref sEnemyActivateItem, bTeleportDebuffActivated);
                        CPlayer1.Update(ref gameTime);
                        if (Guide.IsTrialMode)
                        { 
                            if(CPlayer1.sHealth > 10 && aiPlayer.CAiPlayer.sHealth > 10)
                                aiPlayer.Think(ref CPlayer1, ref CBall, ref CLaserTarget, ref sEnemyActivateItem);
                        
                        }else
                        aiPlayer.Think(ref CPlayer1, ref CBall, ref CLaserTarget, ref sEnemyActivateItem);

                        // The order in each pass is item effects, input, player update, AI, laser
                        // logic, bounding boxes, debuff timers, debuff codes, then the ball
                        // update, which gets the fighters after their boxes were refreshed.
                        iGlobalVariable.getLogic().TranslateLaserBallSinglePlayer(ref CLaserTarget, ref CBall, ref CPlayer1, ref aiPlayer.CAiPlayer, ref sEnemyActivateItem);
                        // Update BoundingBox
                        aiPlayer.CAiPlayer.UpdateBoundingBox();
                        CPlayer1.UpdateBoundingBox();
                        // Only one debuff timer advances per pass: the teleport timer waits while
                        // a shock debuff is active.
                        if (bSchockDebuffActivated)
                        {
                            fShockDebuffTimer = fShockDebuffTimer + (float)gt.ElapsedGameTime.TotalSeconds;
                            if (fShockDebuffTimer > iGlobalVariable.GetGlobalVariable().fShockDebuffTime)
                            {
                                bSchockDebuffActivated = false;
                                fShockDebuffTimer = 0;
                                iGlobalVariable.GetGlobalVariable().fPlayer1Speed = fOriginalSpeedPlayer1;
                            }
                        }
                        else if (bTeleportDebuffActivated)
                        {
                            fTeleportDebuffTimer = fTeleportDebuffTimer + (float)gt.ElapsedGameTime.TotalSeconds;
                            if (fTeleportDebuffTimer > iGlobalVariable.GetGlobalVariable().fTeleportDebuffTimer)
                            {
                                bTeleportDebuffActivated = false;
                                fTeleportDebuffTimer = 0;
                            }
                        }
                        // Debuff codes left by the calls above. Code 12 passes
                        // bTeleportDebuffActivated to player 1's HandleInput for
                        // fTeleportDebuffTimer seconds. Code 13 subtracts fPlayerReduceSpeed from
                        // the global speed until the shock timer expires. Code 14 empties player
                        // 1's power bar. Each one is consumed by setting the code back to 0.
                        if (sEnemyActivateItem == 12)
                        {
                            bTeleportDebuffActivated = true;
                            iSoundManager.PlayVoice(AudioFile.debuff_invertet, true);
                            sEnemyActivateItem = 0;
                        }
                        else if (sEnemyActivateItem == 13)
                        {
                            bSchockDebuffActivated = true;
                            iSoundManager.PlayVoice(AudioFile.debuff_slowdown, true);
                            // Another 13 while already slowed subtracts again, but expiry restores
                            // the stored base speed in one step.
                            iGlobalVariable.GetGlobalVariable().fPlayer1Speed -= iGlobalVariable.GetGlobalVariable().fPlayerReduceSpeed;
                            sEnemyActivateItem = 0;
                        }
                        else if (sEnemyActivateItem == 14)
                        {
                            iSoundManager.PlayVoice(AudioFile.debuff_energylost, true);
                            CPlayer1.sPowerBar = 0;
                            sEnemyActivateItem = 0;
                        }
                        // The ball update gets the fighters, the item and the event code last, so
                        // it sees this pass's movement and item state.
                        CBall.Update(ref gameTime, ref CBall, ref aiPlayer.CAiPlayer, ref CPlayer1, ref CItem, ref sEnemyActivateItem);
                    

                    
                }


            }
            else
            {
                // Finisher branch: the ready sprite is hidden and CFinisher decides the frame.
                bFinisherReadyDisplay = false;
                sfinsh = 0;
                // CFinisher returns 0 while it is still running. Result 1 empties player 1's power
                // bar and result 2 empties the AI's, and both reopen the AI's finisher roll.
                if ((sfinsh = CFinisher.UpdateSinglePlayer(gameTime, eController.Master)) != 0)
                {
                    if (sfinsh == 1)
                    {
                        bFinisherActivated = false;
                        CPlayer1.sPowerBar = 0;
                        bAIFinisherTimer = true;
                        // If the AI is at or below its threshold, its health drops to 0, which
                        // PLAYER1WIN then reports, and the ball returns to player 1's spot.
                        // Otherwise player 1 is refilled to its configured health and leaves
                        // critical state.
                        if (aiPlayer.CAiPlayer.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2)
                        {
                            aiPlayer.CAiPlayer.sHealth = 0;
                            CBall.bIsFlying = false;
                            CPlayer1.bBallAttached = true;
                            aiPlayer.CAiPlayer.bBallAttached = false;
                            CBall.position.X = 0;
                            CBall.position.Y = 20; 
                            CBall.position.Z = 150;
                        }
                        else
                        {
                            {
                                iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = false;
                                iSoundManager.PlayVoice(AudioFile.survival, false);
                                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Lifebarload);
                                CPlayer1.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer1;
                                iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
                            }
                        }

                    }
                    else if (sfinsh == 2)
                    {
                        aiPlayer.CAiPlayer.sPowerBar = 0;
                        bFinisherActivated = false;
                        bAIFinisherTimer = true;
                        // Mirror for result 2: player 1 at or below its threshold drops to 0 with
                        // the ball moved to the AI's spot; otherwise the AI is refilled.
                        if (CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                        {
                            CPlayer1.sHealth = 0;
                            CBall.bIsFlying = false;
                            CPlayer1.bBallAttached = false;
                            aiPlayer.CAiPlayer.bBallAttached = true;
                            CBall.position.X = 0;
                            CBall.position.Y = 20; 
                            CBall.position.Z = -150;
                        }
                        else
                        {
                            {
                                iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = false;
                                iSoundManager.PlayVoice(AudioFile.survival, false);
                                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Lifebarload);
                                aiPlayer.CAiPlayer.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer2;
                                iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;
                            }
                        }

                    }
                }
            }



            // Animations advance every frame, including during a finisher and during the frozen
            // round-end sequence.
            CPlayer1.Animation.AnimationUpdate(gameTime);
            aiPlayer.CAiPlayer.Animation.AnimationUpdate(gameTime);


            // Particles get the ball and both camera matrices by reference after all movement for
            // the frame.
            psManager.Update(ref gameTime, ref CBall, ref cameraProjectionMatrix, ref cameraViewMatrix);
            base.Update(gameTime);
        }

        /// <summary>
        /// fSampleMeshTimer rises 0.01 per effect per call and wraps to 0 above 1. It feeds the
        /// iTimer parameter, which must exist in the mesh effect.
        /// </summary>
        public void DrawSampleMesh(Model sampleMesh)
        {
            foreach (ModelMesh mesh in sampleMesh.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    fSampleMeshTimer += 0.01f;

                    if (fSampleMeshTimer > 1)
                        fSampleMeshTimer = 0;
                    
                    effect.Parameters["World"].SetValue(Matrix.Identity);

                    effect.Parameters["iTimer"].SetValue(fSampleMeshTimer);
                    effect.Parameters["View"].SetValue(cameraViewMatrix);
                    effect.Parameters["Projection"].SetValue(cameraProjectionMatrix);
                }
                // Each mesh draws after all its effects have received the camera matrices. World
                // is identity, so the mesh renders at its model-space position.
                mesh.Draw();
            }
        }
   
        /// <summary>
        /// Draws all stored splatters over the scene, then the end-of-trial art when it is active:
        /// the base image, the second text once more than 150 splatters have been added since the
        /// last reset, and the third above 250. At 640x576 the batch is scaled by 0.333 to map the
        /// 1920x1080 layout down.
        /// </summary>
        private void DrawTrialModeSplatter()
        {
            if (Guide.IsTrialMode)
            {

                if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1));
                }
                else
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                }
                for (int i = 0; i < lSplatter.Count; i++)
                {
                    // The origin is the top-left corner, so rotation turns each splatter around
                    // that corner.
                    spriteBatch.Draw(lSplatter[i].t2DTexture,
                       lSplatter[i].vPosition,
                       null, lSplatter[i].cColor,
                       MathHelper.ToRadians(lSplatter[i].iRotation),
                       Vector2.Zero, lSplatter[i].fScale,
                       lSplatter[i].spriteEffect, 1f);
                }
                if (bEndOfTrialShow)
                {
                    spriteBatch.Draw(t2DEndOfTrial,
                        new Vector2(0, 0),
                        Color.White);
                    if (iSplaterTotalCount > 150)
                    {
                        spriteBatch.Draw(t2DEndOfTrialIWereNot,
                        new Vector2(-91, -173),
                        Color.White);
                        if(iSplaterTotalCount > 250)
                        spriteBatch.Draw(t2DEndOfTrialINeedYou,
                        new Vector2(953, -135),
                        Color.White);
                    }
                }
                spriteBatch.End();



            }
        }
        public override void Draw(GameTime gameTime)
        {
            // Everything up to the switch back to the back buffer lands in renderTarget; the
            // trial info screen, which returns early, goes straight to the back buffer.
            this.game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            this.renderTarget.GraphicsDevice.Clear(Color.Black);


            // The trial info screen bypasses the render target and brightness pass. It unbinds the
            // target, draws the info texture with the same 640x576 scaling as the splatters, and
            // returns.
            if (Guide.IsTrialMode && bShowTrialModeInfo)
            {
                this.game.GraphicsDevice.SetRenderTarget(0, null);
                if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1));
                }
                else
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                }
                spriteBatch.Draw(t2DTrialModeInfo, Vector2.Zero, Color.White);
                spriteBatch.End();
                return;
            }


            // The arena is drawn first and receives both fighters' health and power values and the
            // ball position.
            gameArena.Draw(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, CPlayer1.sHealth, CPlayer1.sPowerBar, aiPlayer.CAiPlayer.sHealth, aiPlayer.CAiPlayer.sPowerBar, CBall.position);
            iGlobalVariable.ClearFontRenderer();
            iGlobalVariable.ClearTextureRender();
            CPlayer1.Draw(ref cameraViewMatrix, ref cameraProjectionMatrix, this.iGlobalVariable.GetGlobalVariable().sPlayer1Char);
            aiPlayer.CAiPlayer.Draw(ref cameraViewMatrix, ref cameraProjectionMatrix, this.iGlobalVariable.GetGlobalVariable().sPlayer2Char);
            // gt is set by the first Update. The ball draw reads its real time, so the ball and
            // item wait until it exists.
            if (gt != null)
            {
                DrawBallObject(CBall);
                DrawItemObjectAnimated(this.CItem, this.CItem.ANIMATIONPLAYER);
            }

            // Additive blending (source alpha plus destination) with depth testing on and depth
            // writes off for the laser target, auras and particles. These glows add light without
            // hiding one another, and the alpha test drops fully transparent pixels.
            game.GraphicsDevice.RenderState.PointSpriteEnable = true;
            game.GraphicsDevice.RenderState.PointSizeMax = 256;
            game.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            game.GraphicsDevice.RenderState.AlphaBlendOperation = BlendFunction.Add;
            game.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            game.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
            game.GraphicsDevice.RenderState.AlphaTestEnable = true;
            game.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.Greater;
            game.GraphicsDevice.RenderState.ReferenceAlpha = 0;
            game.GraphicsDevice.RenderState.DepthBufferEnable = true;
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;


            CLaserTarget.DrawTarget(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
            /*DRAW AURA OR TARGET LINE*/
            if (CPlayer1.strItemName == "Laser")
            {
                // The line to the target is drawn only while the target is visible and player 1's
                // controls are locked to aiming.
                if (CLaserTarget.bIsVisible && CPlayer1.bBlockControllLaser)
                    DrawLaserTargetLine(ref CPlayer1.position, ref CLaserTarget.position);

                aLaserAuraPlayer1.bIsVisible = true;
                aLaserAuraPlayer1.position.X = CPlayer1.position.X;
                aLaserAuraPlayer1.position.Z = CPlayer1.position.Z;
                // The AI's laser aura below uses the same two values with their signs flipped.
                aLaserAuraPlayer1.DrawLaserAura(90, -3, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
            }
            else if (CPlayer1.strItemName == "Shock")
            {
                aShockAuraPlayer1.bIsVisible = true;
                aShockAuraPlayer1.position.X = CPlayer1.position.X;
                aShockAuraPlayer1.position.Z = CPlayer1.position.Z;
                aShockAuraPlayer1.DrawShock(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
            }
            else if (CPlayer1.strItemName == "Teleport")
            {
                aTeleportAuraPlayer1.bIsVisible = true;
                aTeleportAuraPlayer1.position.X = CPlayer1.position.X;
                aTeleportAuraPlayer1.position.Z = CPlayer1.position.Z;
                aTeleportAuraPlayer1.DrawTeleport(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
            }
            //////////////////////////////////////
            if (aiPlayer.CAiPlayer.strItemName == "Laser")
            {
                if (CLaserTarget.bIsVisible && aiPlayer.CAiPlayer.bBlockControllLaser)
                    DrawLaserTargetLine(ref aiPlayer.CAiPlayer.position, ref CLaserTarget.position);

                aLaserAuraPlayer2.bIsVisible = true;
                aLaserAuraPlayer2.position.X = aiPlayer.CAiPlayer.position.X;
                aLaserAuraPlayer2.position.Z = aiPlayer.CAiPlayer.position.Z;
                aLaserAuraPlayer2.DrawLaserAura(-90, 3, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
            }
            else if (aiPlayer.CAiPlayer.strItemName == "Shock")
            {
                aShockAuraPlayer2.bIsVisible = true;
                aShockAuraPlayer2.position.X = aiPlayer.CAiPlayer.position.X;
                aShockAuraPlayer2.position.Z = aiPlayer.CAiPlayer.position.Z;
                aShockAuraPlayer2.DrawShock(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
            
            }
            else if (aiPlayer.CAiPlayer.strItemName == "Teleport")
            {
                aTeleportAuraPlayer2.bIsVisible = true;
                aTeleportAuraPlayer2.position.X = aiPlayer.CAiPlayer.position.X;
                aTeleportAuraPlayer2.position.Z = aiPlayer.CAiPlayer.position.Z;
                aTeleportAuraPlayer2.DrawTeleport(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
            }
            // Blending is turned off before the particle manager draws, and depth writes stay off.
            game.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;
            psManager.Draw();

            // Kick-off, finisher and overlay sprites draw last, on top of the 3D scene, still
            // inside the render target.
            CKickOff.Draw();
            CFinisher.Draw();
            if (Guide.IsTrialMode)
                DrawTrialModeSplatter();
            if (bFinisherReadyDisplay)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                spriteBatch.Draw(t2DFinisherReady, vFinisherPosition1Ready, Color.White);
                spriteBatch.End();
            }

            // The target must be unbound from the device before GetTexture can return its
            // contents.
            game.GraphicsDevice.SetRenderTarget(0, null);
            renderTargetTexture = renderTarget.GetTexture();
            

            // Immediate sort mode submits each sprite as it is drawn, so the effect pass begun
            // below applies to it. Blending is off because the copy covers the whole screen.
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            eMainMenuEffect.Begin();
            eMainMenuEffect.CurrentTechnique.Passes[0].Begin();
            //  Hier werden die float parameter eingestellt. im normalfall ist: brightness = 1.0f, bBlur=0.
            eMainMenuEffect.Parameters[brightness].SetValue(iGlobalVariable.getSettings().fBrightess);
            spriteBatch.Draw(renderTargetTexture, vRenderTarget, Color.White);
            eMainMenuEffect.CurrentTechnique.Passes[0].End();
            eMainMenuEffect.End();
            spriteBatch.End();
         

            base.Draw(gameTime);
        }

        Texture2D DrawLaserLineGlow(RenderTarget2D renderTarget)
        {
            game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            renderTarget.GraphicsDevice.Clear(Color.Black);
               
            game.GraphicsDevice.SetRenderTarget(0, renderTarget);

            game.GraphicsDevice.SetRenderTarget(0, null);
            return renderTarget.GetTexture();
        }
        private void DrawLaserTargetLine(ref Vector3 vPlayerVector,ref Vector3 vTargetVector)
        {
            // The line starts at the player's position raised to 20 units, the ball's height, and
            // ends at the target's own height.
            points[0].Position = vPlayerVector;
            points[1].Position = vTargetVector;
            points[0].Position.Y = 20;
            // The vertex declaration must be set on the device before drawing user primitives.
            base.Game.GraphicsDevice.VertexDeclaration = VertexDeclaration;
            shader.World = Matrix.Identity;
            shader.View = cameraViewMatrix;
            shader.Projection = cameraProjectionMatrix;
            shader.DiffuseColor = Color.Red.ToVector3();

            
            shader.Begin();

            for (int i = 0; i < shader.CurrentTechnique.Passes.Count; i++)
            {
                shader.CurrentTechnique.Passes[i].Begin();
                // Draws one line from vertices 0 and 1 for each pass of the BasicEffect technique.
                base.Game.GraphicsDevice.DrawUserIndexedPrimitives(PrimitiveType.LineList,
                    points, 0, 2, inds, 0, 1);
                shader.CurrentTechnique.Passes[i].End();
            }
            shader.End();

        }
        /// <summary>
        /// Draws the shared item only while it is active, as a skinned mesh whose bone matrices
        /// come from the animation player. Its effects must expose Texture, N_Texture, S_Texture,
        /// World, Bones, View and Projection.
        /// </summary>
        private void DrawItemObjectAnimated(Item Item, SkinnedModel.AnimationPlayer ap)
        {
            if (Item.bActivate)
            {
                Matrix[] transforms = ap.GetSkinTransforms();

                // Rotation, then scale, then translation, in XNA's row-vector order.
                Matrix world = Matrix.CreateFromYawPitchRoll(Item.rotation.Y, Item.rotation.X, Item.rotation.Z) * Matrix.CreateScale(Item.scale) * Matrix.CreateTranslation(Item.position);

                foreach (ModelMesh mesh in Item.model.Meshes)
                {
                    foreach (Effect e in mesh.Effects)
                    {
                        e.Parameters["Texture"].SetValue(Item.colMap);
                        e.Parameters["N_Texture"].SetValue(Item.norMap);
                        e.Parameters["S_Texture"].SetValue(Item.specMap);

                        e.Parameters["World"].SetValue(world);
                        e.Parameters["Bones"].SetValue(transforms);
                        e.Parameters["View"].SetValue(cameraViewMatrix);
                        e.Parameters["Projection"].SetValue(cameraProjectionMatrix);
                    }
                    mesh.Draw();
                }
            }
        }
        /// <summary>
        /// Sets alpha blending against destination alpha, with depth writes off, and draws the ball
        /// when it is visible. Afterwards it turns blending off and depth writes back on. The Ball
        /// effect takes one combined matWorldViewProj plus fTimer in real seconds, which needs gt
        /// to be set.
        /// </summary>
        private void DrawBallObject(SelbeNor.Entity.Ball gameobject)
        {
            game.GraphicsDevice.RenderState.PointSpriteEnable = true;
            game.GraphicsDevice.RenderState.PointSizeMax = 256;
            game.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            game.GraphicsDevice.RenderState.AlphaBlendOperation = BlendFunction.Add;
            game.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            game.GraphicsDevice.RenderState.DestinationBlend = Blend.DestinationAlpha;
            game.GraphicsDevice.RenderState.AlphaTestEnable = true;
            game.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.Greater;
            game.GraphicsDevice.RenderState.ReferenceAlpha = 0;
            game.GraphicsDevice.RenderState.DepthBufferEnable = true;

            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;
            if (gameobject.bIsVisible == true)
            {
                foreach (ModelMesh mesh in gameobject.model.Meshes)
                {
                    foreach (Effect e in mesh.Effects)
                    {
                        Matrix mat, projection, view;

                        mat = Matrix.CreateFromYawPitchRoll(gameobject.rotation.Y,
                                                            gameobject.rotation.X,
                                                            gameobject.rotation.Z) *
                              Matrix.CreateScale(gameobject.scale) *
                              Matrix.CreateTranslation(gameobject.position);


                        projection = this.cameraProjectionMatrix;
                        view = this.cameraViewMatrix;

                        // World times view times projection, because XNA multiplies row vectors
                        // from left to right.
                        e.Parameters["matWorldViewProj"].SetValue(mat * view * projection);
                        e.Parameters["ColorMap"].SetValue(gameobject.colMap);
                        e.Parameters["fTimer"].SetValue((float)(this.gt.TotalRealTime.TotalSeconds));

                    }
                    mesh.Draw();
                }
            }
            // Leaves depth writes on, which Draw switches off again before the laser target and
            // auras.
            game.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;
        }
  
    }
}
