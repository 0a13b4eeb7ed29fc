/*
 * Runs one two-player match as a drawable XNA component. It owns both gladiators, the ball, the
 * item, and the aura and laser helpers, moves them in Update and renders them in Draw. Update
 * waits on the trial info screen and on pause, lets the kick-off choose who serves, and then
 * either steps items, debuffs, input, ball and bounding volumes when the millisecond frame locker
 * allows, or hands control to the finisher sequence. Draw renders the scene into an off-screen
 * target and copies it to the back buffer through a brightness effect. Round state such as speeds,
 * critical thresholds and the splatter trigger is shared with other code through the global
 * variable service. The win properties and ReInit reset that state between rounds.
 */
#region Using Statements
	using System;
	using System.Collections.Generic;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.GamerServices;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Storage;
	using Microsoft.Xna.Framework.Input;
	using Microsoft.Xna.Framework.Audio;
    using SelbeNor.Main;
    using SelbeNor.Interace;
    using SelbeNor.Entity;
    using SelbeNor.ParticelSystem;
    using SelbeNor.Audio;
using move = SelbeNor.Controller.Movement;
using AnimationPlayer = SkinnedModel.AnimationPlayer;
#endregion

namespace SelbeNor.Main
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class _2PlayerGame : DrawableGameComponent
    {
        /// <summary>
        /// Name of the effect parameter that receives the brightness setting in Draw's final
        /// full-screen pass.
        /// </summary>
        private const string brightness = "brightness";
        #region Camera Datas
        /// <summary>
        /// Both matrices are built in Initialize. The view is rebuilt by the camera shake in
        /// Update, and every draw helper reads both of them.
        /// </summary>
        private Matrix cameraProjectionMatrix;
        private Matrix cameraViewMatrix;

        /// <summary>
        /// Live camera position. During a shake it is swapped between the original and the two
        /// shake positions, and it is read whenever the view matrix is rebuilt.
        /// </summary>
        Vector3 cameraPosition = new Vector3(592.0f, 581.0f, 0.0f);
        Vector3 cameraPositionOriginal = new Vector3(592.0f, 581.0f, 0.0f);

        /// <summary>
        /// The shake positions sit 10 units to either side of the original in X and Z. Their
        /// matching look-at targets move the opposite way in X and the same way in Z, so each shake
        /// frame tilts the view as well as moving it.
        /// </summary>
        Vector3 cameraShakeLeft = new Vector3(582.0f, 581.0f, -10.0f);
        Vector3 cameraShakeRight = new Vector3(602.0f, 581.0f, 10.0f);

        /// <summary>
        /// Look-at target for the unshaken camera. cameraLookAtOriginal holds the same value so the
        /// last shake step can restore it.
        /// </summary>
        Vector3 cameraLookAt = new Vector3(-395.0f, -367.0f, 0.0f);
        Vector3 cameraLookAtCamShakeLeft = new Vector3(-385.0f, -367.0f, -10.0f);
        Vector3 cameraLookAtCamShakeRight = new Vector3(-405.0f, -367.0f, 10.0f);
        Vector3 cameraLookAtOriginal = new Vector3(-395.0f, -367.0f, 0.0f);
        #endregion
        #region PlayerDatas
        /// <summary>
        /// The two gladiators. CPlayer1 is driven by the Master controller and starts at Z = 150;
        /// CPlayer2 is driven by the Secondary controller and starts at Z = -150.
        /// </summary>
        private Entity.Gladiator CPlayer1;
        private Entity.Gladiator CPlayer2;

        //PlayerData
        private Entity.LaserTarget aLaserAuraPlayer1;
        /// <summary>
        /// Per-player aura helpers. Initialize creates them invisible, and Draw places each one at
        /// its gladiator's X/Z while that gladiator holds the matching item.
        /// </summary>
        private Entity.LaserTarget aLaserAuraPlayer2;
        private Entity.LaserTarget aShockAuraPlayer1;
        private Entity.LaserTarget aShockAuraPlayer2;
        private Entity.LaserTarget aTeleportAuraPlayer1;
        private Entity.LaserTarget aTeleportAuraPlayer2;

        private Entity.LaserTarget aLaserRay;

        /// <summary>
        /// True after construction or ReInit. The next unpaused Update copies health and speeds
        /// from the global variables, computes critical thresholds, and clears this flag.
        /// </summary>
        private bool bLoadPlayerSettings = true;
        #endregion


        #region Playerdatas
        /// <summary>
        /// Ball, laser target and item shared by both players. CItem is handed out by the global
        /// variable service instead of being built here.
        /// </summary>
        private Entity.Ball CBall;
        private Entity.LaserTarget CLaserTarget;
        private Entity.Item CItem;
        #endregion

        /// <summary>
        /// Top-left corner where the off-screen render target is drawn onto the back buffer in
        /// Draw's last pass.
        /// </summary>
        private Vector2 vRenderTarget = Vector2.Zero;

        #region Gamedatas
        private Entity.GameArena gameArena;
        private Effect effect;
        private Game game;
        /// <summary>
        /// While true in trial mode, Update only polls Player1's A button and Draw shows the trial
        /// info screen. The win properties and SPLATTERCOUNTER set it back to true.
        /// </summary>
        private bool bShowTrialModeInfo = true;
        /// <summary>
        /// Guard that lets the round-end animations run GC.Collect only once per collect window. It
        /// is reset to true when an animation finishes.
        /// </summary>
        private bool bCGCollect = true;
        #endregion

        #region AddInDatas
        /// <summary>
        /// Milliseconds gathered since game logic last ran. Update steps the match only when more
        /// than 1 ms has built up, and several states zero it to freeze logic.
        /// </summary>
        private double dFrameLockerUpdate;
        private double dFrameLockerDraw;
        private ContentManager contentManager;
        private SpriteBatch spriteBatch;
        private bool bDisplayPause;
        private SpriteFont spriteFont;
        /// <summary>
        /// Created lazily by the first Update that gets past the trial info gate. The splatter
        /// builders call it, so they depend on that Update having run first.
        /// </summary>
        private Random randomCounter;
        private ISoundManager iSoundManager;
        /// <summary>
        /// Kick-off sequence, rebuilt on every Initialize. Its Update result picks the server, and
        /// while it is active Draw hides the players, ball, auras and particles.
        /// </summary>
        private KickOff CKickOff;
        /// <summary>
        /// Finisher sequence that takes over Update while bFinisherActivated is set. Its Update
        /// returns 1 or 2 once that player's finisher is over.
        /// </summary>
        private Finisher CFinisher;
        private IGlobalVariable iGlobalVariable;
        private IInput iInput;
        /// <summary>
        /// Set when a player with a full power bar triggers the finisher. bPlayer1ActivateFinisher
        /// and bPlayer2ActivateFinisher record who triggered it.
        /// </summary>
        private bool bFinisherActivated;
        private bool bPlayer1ActivateFinisher;
        private bool bPlayer2ActivateFinisher;
        #endregion

        #region Storage
        protected IStorageManager iStorage;
        #endregion

        /// <summary>
        /// Item and debuff code passed by ref to the logic, ball and input calls.
        /// CheckIfAItemIsActivate sets 1 to 3 for Player1's teleport, shock and laser, and 4 to 6
        /// for Player2's. Update acts on 9 to 14 as debuffs: 9 to 11 hit Player2 and 12 to 14 hit
        /// Player1. It is zeroed at the start of each unpaused Update.
        /// </summary>
        private short sEnemyActivateItem;
        /// <summary>
        /// Player speeds captured once per round when settings load, before any mode 3 reduction.
        /// Debuff expiry and the win properties write them back into the globals.
        /// </summary>
        private float fOriginalSpeedPlayer1;
        private float fOriginalSpeedPlayer2;

        /// <summary>
        /// Shock debuff state per player. The flag is set by debuff code 10 or 13, and the timer
        /// counts game seconds up to fShockDebuffTime.
        /// </summary>
        private bool bSchockDebuffActivatedPlayer1;
        private float fShockDebuffTimerPlayer1;
        private bool bSchockDebuffActivatedPlayer2;
        private float fShockDebuffTimerPlayer2;

        /// <summary>
        /// Teleport debuff state per player, set by code 9 or 12. The flag is passed to
        /// HandleInputMultiplayer and cleared after fTeleportDebuffTimer seconds.
        /// </summary>
        private bool bTeleportDebuffActivatedPlayer1;
        private float fTeleportDebuffTimerPlayer1;
        private bool bTeleportDebuffActivatedPlayer2;
        private float fTeleportDebuffTimerPlayer2;

        private float fCritcalHealthBarPlayer1RefillTimer;
        private float fCritcalHealthBarPlayer2RefillTimer;

        private float fCamShakeTimer;

        /// <summary>
        /// Vertex layout for the single laser line drawn by DrawLaserTargetLine, created once in
        /// the constructor.
        /// </summary>
        VertexDeclaration VertexDeclaration;
        /// <summary>
        /// Vertex array for the laser line. Only the first two entries are positioned and drawn.
        /// </summary>
        VertexPositionColor[] points = new VertexPositionColor[8];

        /// <summary>
        /// Pool handed to the BasicEffect created in the constructor.
        /// </summary>
        EffectPool effectPool = new EffectPool();

        /// <summary>
        /// Index list for DrawLaserTargetLine, which reads only the first pair (0, 1) to draw one
        /// line from points[0] to points[1].
        /// </summary>
        short[] inds = new short[] { 0, 1, 0, 2, 1, 3, 2, 3, 
                                     4, 5, 4, 6, 5, 7, 6, 7, 
                                     0, 4, 1, 5, 2, 6, 3, 7 };

        #region PartikelObjects
        /// <summary>
        /// Particle systems around the ball. Update passes it the camera matrices, and changeBallPS
        /// selects 1 for teleport, 2 for shock, 3 for laser and 0 when no item or laser shot is
        /// active.
        /// </summary>
        private ParticelSystemManager psManager;
        #endregion
        #region SplatterDatas
        /// <summary>
        /// The twelve splatter textures loaded in Initialize. The splatter builders choose among
        /// them by iSplatterCounter.
        /// </summary>
        private Texture2D t2DSplatter0;
        private Texture2D t2DSplatter1;
        private Texture2D t2DSplatter2;
        private Texture2D t2DSplatter3;
        private Texture2D t2DSplatter4;
        private Texture2D t2DSplatter5;
        private Texture2D t2DSplatter6;
        private Texture2D t2DSplatter7;
        private Texture2D t2DSplatter8;
        private Texture2D t2DSplatter9;
        private Texture2D t2DSplatter10;
        private Texture2D t2DSplatter11;

        /// <summary>
        /// End-of-trial overlay and its two text layers, drawn by DrawTrialModeSplatter once
        /// bEndOfTrialShow is set.
        /// </summary>
        private Texture2D t2DEndOfTrial;
        private Texture2D t2DEndOfTrialINeedYou;
        private Texture2D t2DEndOfTrialIWereNot;
        private Texture2D t2DTrialModeInfo;

        /// <summary>
        /// Number of trial splatter pairs added since the last ReInit. Reaching 500 stops new pairs
        /// and ends the trial.
        /// </summary>
        private int iSplatterCount = 0;
        /// <summary>
        /// Index into the twelve splatter textures, wrapped back through the default case. The win
        /// properties reset it each round.
        /// </summary>
        private int iSplatterCounter = 0;

        /// <summary>
        /// In trial mode, reports whether the splatter limit has ended the trial. When it has,
        /// reading it also resets iSplatterTemp and brings the info screen back. Outside trial mode
        /// it is always false.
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
                return false;
            }
        }
        /// <summary>
        /// Set by Update once iSplatterCount reaches 500 in trial mode. This class never clears it.
        /// </summary>
        bool bTrialFinished = false;
        /// <summary>
        /// Set when either player is at 10 health or below while trial splatters are being built.
        /// It turns on the end-of-trial overlay.
        /// </summary>
        private bool bEndOfTrialShow = false;
        /// <summary>
        /// Splatter sprites drawn by DrawTrialModeSplatter. Initialize replaces the list with a new
        /// one and the win properties clear it.
        /// </summary>
        private List<sSplatter> lSplatter;
        #endregion
        #region Loose Round Datas
        /// <summary>
        /// Seconds elapsed in the current round-end animation, shared by playLooseRoundAnimation
        /// and playDieAnimation.
        /// </summary>
        private float fLooseRoundAnimationTimer = 0.0f;
        /// <summary>
        /// True while a round-end animation runs. Update then zeroes dFrameLockerUpdate so no game
        /// logic steps.
        /// </summary>
        private bool bPlayAnimationLooseRound = false;
        private bool bStartLooseRound = false;
        #endregion

        /// <summary>
        /// Unlit effect used to draw the red laser line.
        /// </summary>
        private BasicEffect shader;
        private Texture2D renderTargetTexture;
        /// <summary>
        /// Off-screen target sized to the back buffer. Draw renders the scene here, and
        /// renderTargetTexture takes its contents for the brightness pass.
        /// </summary>
        private RenderTarget2D renderTarget;
        /// <summary>
        /// Effect for Draw's final pass, which receives the brightness setting before the scene
        /// texture is drawn through it.
        /// </summary>
        private Effect eMainMenuEffect;
        /// <summary>
        /// Whether each player's finisher-ready icon shows. Update recomputes them on every logic
        /// step outside trial mode and mode 3, and clears them while a finisher runs.
        /// </summary>
        private bool bFinisherReadyDisplayPlayer1;
        private bool bFinisherReadyDisplayPlayer2;
        private Texture2D t2DFinisherReady;
        /// <summary>
        /// Screen positions of the two finisher-ready icons.
        /// </summary>
        private Vector2 vFinisherPosition1Ready = new Vector2(130.0f, 27.0f);
        private Vector2 vFinisherPosition2Ready = new Vector2(1562.0f, 27.0f);
        private double framesPerSecond;
        private int totalMilliSeconds;
        private int miliseconds;
        /// <summary>
        /// Splatter pairs added over the whole run. ReInit does not reset it, so the end-of-trial
        /// text layers appear once it passes 150 and 250.
        /// </summary>
        private int iSplaterTotalCount;
        /// <summary>
        /// Number of splatter triggers swallowed so far. The first six are skipped before any pairs
        /// are added.
        /// </summary>
        private int iSplatterTemp;
        private float fShockAuraTimer;
        /// <summary>
        /// Camera shake phase: the left step runs next when bShakeLeft is set, the right step when
        /// bShakeRight is set, and the restore step when both are false.
        /// </summary>
        private bool bShakeLeft = true;
        private bool bShakeRight;
        /// <summary>
        /// Time value fed to the sample mesh shader, kept between 0 and 1.
        /// </summary>
        private float fSampleMeshTimer = 0.01f;
        /// <summary>
        /// Last GameTime seen by Update or Draw. DrawBallObject reads its real time for the ball
        /// shader.
        /// </summary>
        private GameTime gt;


        /// <summary>
        /// True once Player2's health is 0 or below. Every read that finds this also plays the down
        /// sound and resets the round: global speeds, splatters, debuffs, the item code and
        /// critical flags. A caller that reads it repeatedly while it stays true repeats the resets
        /// and the sound.
        /// </summary>
        public bool PLAYER1WIN
        {
            get
            {
                if (CPlayer2.sHealth < 0 || CPlayer2.sHealth == 0)
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_TankDown, false);
                    iSoundManager.SetSpecialSfxStringBack();

                    iGlobalVariable.GetGlobalVariable().fTimedCounter = 0.0f;
                    // The fields are first restored from the global origins; further down, the
                    // player speeds are overwritten with the values captured at round load.
                    iGlobalVariable.GetGlobalVariable().fBallSpeed = iGlobalVariable.GetGlobalVariable().fBallSpeedOriginal;
                    iGlobalVariable.GetGlobalVariable().fPlayer1Speed = iGlobalVariable.GetGlobalVariable().fPlayer1SpeedOrigin;
                    iGlobalVariable.GetGlobalVariable().fPlayer2Speed = iGlobalVariable.GetGlobalVariable().fPlayer2SpeedOrigin;
                    iGlobalVariable.GetGlobalVariable().fLaserTargetSpeed = iGlobalVariable.GetGlobalVariable().fLaserTargetSpeedOrigin;
                    iGlobalVariable.GetGlobalVariable().fShockSpeed = iGlobalVariable.GetGlobalVariable().fShockSpeedOrigin;

                    // The splatter counter and list go back to empty, and any pending splatter
                    // trigger is dropped.
                    iSplatterCounter = 0;
                    lSplatter.Clear();
                    iGlobalVariable.GetGlobalVariable().bSplatter = false;

                    bSchockDebuffActivatedPlayer1 = false;
                    bSchockDebuffActivatedPlayer2 = false;

                    bTeleportDebuffActivatedPlayer1 = false;
                    bTeleportDebuffActivatedPlayer2 = false;

                    sEnemyActivateItem = 0;

                    iGlobalVariable.GetGlobalVariable().fPlayer1Speed = fOriginalSpeedPlayer1;
                    iGlobalVariable.GetGlobalVariable().fPlayer2Speed = fOriginalSpeedPlayer2;
                    fTeleportDebuffTimerPlayer1 = 0.0f;
                    fTeleportDebuffTimerPlayer2 = 0.0f;

                    fShockDebuffTimerPlayer1 = 0.0f;
                    fShockDebuffTimerPlayer2 = 0.0f;

                    iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;

                    // Makes trial mode show the info screen again before the next round.
                    bShowTrialModeInfo = true;

                    return true;
                }
                else
                { 
                    return false; 
                }
            }
        }
        
        /// <summary>
        /// Mirror of PLAYER1WIN: true once Player1's health is 0 or below, with the same sound and
        /// resets on every read that finds it.
        /// </summary>
        public bool PLAYER2WIN
        {
            get
            {
                if (CPlayer1.sHealth < 0 || CPlayer1.sHealth == 0)
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_TankDown, false);
                    iSoundManager.SetSpecialSfxStringBack();

                    iGlobalVariable.GetGlobalVariable().fTimedCounter = 0.0f;
                    // As in PLAYER1WIN, the player speeds set here from the origins are
                    // overwritten a few steps later with the values captured at round load.
                    iGlobalVariable.GetGlobalVariable().fBallSpeed = iGlobalVariable.GetGlobalVariable().fBallSpeedOriginal;
                    iGlobalVariable.GetGlobalVariable().fPlayer1Speed = iGlobalVariable.GetGlobalVariable().fPlayer1SpeedOrigin;
                    iGlobalVariable.GetGlobalVariable().fPlayer2Speed = iGlobalVariable.GetGlobalVariable().fPlayer2SpeedOrigin;
                    iGlobalVariable.GetGlobalVariable().fLaserTargetSpeed = iGlobalVariable.GetGlobalVariable().fLaserTargetSpeedOrigin;
                    iGlobalVariable.GetGlobalVariable().fShockSpeed = iGlobalVariable.GetGlobalVariable().fShockSpeedOrigin;

                    iSplatterCounter = 0;
                    lSplatter.Clear();
                    iGlobalVariable.GetGlobalVariable().bSplatter = false;

                    bSchockDebuffActivatedPlayer1 = false;
                    bSchockDebuffActivatedPlayer2 = false;

                    bTeleportDebuffActivatedPlayer1 = false;
                    bTeleportDebuffActivatedPlayer2 = false;

                    sEnemyActivateItem = 0;

                    iGlobalVariable.GetGlobalVariable().fPlayer1Speed = fOriginalSpeedPlayer1;
                    iGlobalVariable.GetGlobalVariable().fPlayer2Speed = fOriginalSpeedPlayer2;
                    fTeleportDebuffTimerPlayer1 = 0.0f;
                    fTeleportDebuffTimerPlayer2 = 0.0f;

                    fShockDebuffTimerPlayer1 = 0.0f;
                    fShockDebuffTimerPlayer2 = 0.0f;

                    iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
                    iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;

                    bShowTrialModeInfo = true;

                    return true;
                }
                else { return false; }
            }
        }
        
        public bool Pause
        {
            set { bDisplayPause = value; }
        }

        public Microsoft.Xna.Framework.Graphics.SpriteBatch SpriteBatch
        {
            set { spriteBatch = value; }
        }

        /// <summary>
        /// Plays the round-loss animation over repeated calls, where sPlayer 0 means Player1 lost.
        /// It returns true for the first 4.5 s, restarting the lose and win animations each call.
        /// It also returns true for the following half second, running GC.Collect once. After that
        /// it resets its timer and flags and returns false. At 60 fps that is about 270 calls with
        /// animations, about 30 in the collect window, and then false.
        /// </summary>
        public bool playLooseRoundAnimation(short sPlayer, GameTime gameTime)
        {
            // The timer advances before the checks, so the first call already counts one frame of
            // time.
            fLooseRoundAnimationTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            bPlayAnimationLooseRound = true;

            if (fLooseRoundAnimationTimer < 4.5)
            {
                if (sPlayer == 0)
                {
                    CPlayer1.Animation.StartAnimation(AnimationType.LooseRound);
                    CPlayer2.Animation.StartAnimation(AnimationType.WinRound);
                }
                else
                {
                    CPlayer2.Animation.StartAnimation(AnimationType.LooseRound);
                    CPlayer1.Animation.StartAnimation(AnimationType.WinRound);
                }
                return true;
            }
            else if (fLooseRoundAnimationTimer > 4.5 && fLooseRoundAnimationTimer < 5)
            {
                // bCGCollect limits the collection to the first call inside the window.
                if (bCGCollect)
                {
                    GC.Collect();
                    bCGCollect = false;
                }
                return true;
            }
            
            // Reached once the timer passes 5 s. Clearing the flags lets Update resume stepping
            // logic and re-arms the collection for the next round end.
            bCGCollect = true;
            bStartLooseRound = false;
            fLooseRoundAnimationTimer = 0;
            bPlayAnimationLooseRound = false;

            return false;
        }

        /// <summary>
        /// Same timing and return values as playLooseRoundAnimation, but with the die animation for
        /// the loser. It leaves bStartLooseRound untouched.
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
                    CPlayer2.Animation.StartAnimation(AnimationType.WinRound);
                }
                else
                {
                    CPlayer2.Animation.StartAnimation(AnimationType.Die);
                    CPlayer1.Animation.StartAnimation(AnimationType.WinRound);
                }
                return true;
            }
            else if (fLooseRoundAnimationTimer > 4.5 && fLooseRoundAnimationTimer < 5)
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
        /// Builds the render target, shared effects and the long-lived entities, fetches the
        /// services, and registers the component with the game. Because Enabled and Visible start
        /// false, XNA skips Update and Draw until a caller turns them on.
        /// </summary>
        public _2PlayerGame(Game game, ContentManager content) : base(game)
        {
            //createTexture
            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;

            // Same size as the back buffer, with one level and the display format, so the final
            // pass can draw it 1:1 at vRenderTarget.
            renderTarget = new RenderTarget2D(game.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, game.GraphicsDevice.DisplayMode.Format);
            eMainMenuEffect = game.Content.Load<Effect>("Effects\\Helligkeit");

            shader = new BasicEffect(game.GraphicsDevice, effectPool);

            // Only the first two points are set up here. DrawLaserTargetLine overwrites their
            // positions on every call.
            points[0] = new VertexPositionColor(new Vector3(0, 0, 0), Color.Green);
            points[1] = new VertexPositionColor(new Vector3(0, 0, 0), Color.Green);

            VertexDeclaration = new VertexDeclaration(game.GraphicsDevice, VertexPositionColor.VertexElements);

            spriteBatch = new SpriteBatch(game.GraphicsDevice);
            this.game = game;
            contentManager = content;

            // Adding itself to Components makes XNA call Update and Draw once the component is
            // enabled and visible.
            game.Components.Add(this);
            Enabled = false;
            Visible = false;

            // GetService returns null for a service that is not registered, so every service used
            // here must be registered before construction.
            iGlobalVariable   = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            iInput = (IInput)game.Services.GetService(typeof(IInput));

            CPlayer1 = new Entity.Gladiator(game);
            CPlayer1.Name = "Player1";
            CPlayer1.COLMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_col_00");
            CPlayer1.NORMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_nor_00");
            CPlayer1.SPECMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_spec_00");

            CPlayer2 = new Entity.Gladiator(game);
            CPlayer2.Name = "Player2";
            CPlayer2.COLMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_col_00");
            CPlayer2.NORMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_nor_00");
            CPlayer2.SPECMAP = game.Content.Load<Texture2D>("Game\\Gladiator\\Texture\\Tex_Ch_GladiatorBLUE_spec_00");

            // Starting health comes from the shared bar value. The first unpaused Update replaces
            // it with the per-player values.
            CPlayer1.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBar;
            CPlayer2.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBar;

            gameArena = new Entity.GameArena(game);

            CBall = new Entity.Ball(ref game);
            bDisplayPause = false;

            // The item instance comes from the global variable service through an out parameter.
            iGlobalVariable.getItem(out CItem);

            iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));
            iStorage = (IStorageManager)game.Services.GetService(typeof(IStorageManager));

            bLoadPlayerSettings = true;

            CFinisher = new Finisher(game);
            
            psManager = new ParticelSystemManager(game);
            t2DTrialModeInfo = game.Content.Load<Texture2D>("Screens\\TrialMode\\Trial_SplotchExplicationScreen");
            t2DFinisherReady = game.Content.Load<Texture2D>("Game\\Finisher_ready");
        }

        /// <summary>
        /// Prepares for another round. It resets health from the per-player bars, the animation
        /// timer, entity values, the trial pair count, the critical flags and the finisher state,
        /// then calls Initialize. Because Initialize runs last, the round also gets a fresh KickOff
        /// and an empty splatter list.
        /// </summary>
        public void ReInit()
        {
            CPlayer1.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer1;
            CPlayer2.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer2;


            // Makes the next unpaused Update reload health, capture speeds and recompute the
            // critical thresholds.
            bLoadPlayerSettings = true;
            fLooseRoundAnimationTimer = 0.0f;
            CPlayer1.SetValueBack();
            CPlayer2.SetValueBack();
            // Only the per-round pair count goes back to 0. iSplaterTotalCount and iSplatterTemp
            // keep their values.
            iSplatterCount = 0;

            iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = false;
            iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = false;
            iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
            iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;
            // The finisher sequence and the ready icons are reset so the round starts in normal
            // play.
            CFinisher.ReInit();

            bFinisherActivated = false;

            bFinisherReadyDisplayPlayer1 = false;
            bFinisherReadyDisplayPlayer2 = false;

            // Initialize builds the next round's KickOff, as in _1PlayerGame.
            Initialize();
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            // The view matrix is built from the current camera fields, so a call made mid-shake
            // keeps the shaken view until the shake's restore step runs.
            effect = contentManager.Load<Effect>("Effects\\TexturesAndColors");

            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            // A 22-degree vertical field of view, the viewport's aspect ratio, and a depth range
            // of 1 to 10000 units.
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22.0f), game.GraphicsDevice.Viewport.AspectRatio, 1.0f, 10000.0f);

            spriteBatch = new SpriteBatch(game.GraphicsDevice);

            // The null checks keep existing gladiators and services across rounds. iInput is
            // fetched again on every call.
            if (CPlayer1 == null)
            {
                CPlayer1 = new Entity.Gladiator(game);
            }

            if (CPlayer2 == null)
            {
                CPlayer2 = new Entity.Gladiator(game);
            }

            if (iGlobalVariable == null)
            {
                iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            }

            iInput = (IInput)game.Services.GetService(typeof(IInput));

            // Player1 is turned 180 degrees around Y at Z = 150 and starts holding the ball.
            // LoadAnimation gets index 0 here and 1 for Player2.
            CPlayer1.model = iGlobalVariable.GetContentManager().GLADIATOR;
            CPlayer1.position = new Vector3(0.0f, 0.0f, 150.0f);
            CPlayer1.rotation = new Vector3(0.0f, 180.0f, 0.0f);
            CPlayer1.scale = 1f;
            CPlayer1.bBallAttached = true;
            CPlayer1.Name = "Player1";
            CPlayer1.Animation.LoadAnimation(CPlayer1.model, 0, ref game);

            CPlayer2.model = iGlobalVariable.GetContentManager().GLADIATOR;
            CPlayer2.rotation = new Vector3(0.0f, 0.0f, 0.0f);
            CPlayer2.position = new Vector3(0.0f, 0.0f, -150.0f);
            CPlayer2.scale = 1f;
            CPlayer2.Name = "Player2";
            CPlayer2.Animation.LoadAnimation(CPlayer2.model, 1, ref game);

            // The ball starts above Player1 at Y = 20, Z = 150, matching Player1's bBallAttached.
            // Its bounding sphere has radius 10.
            CBall.model = iGlobalVariable.GetContentManager().BALL;
            CBall.Name = "Ball";
            CBall.position = new Vector3(0.0f, 20.0f, 150.0f);
            CBall.bIsVisible = true;

            CBall.boundingSphere = new BoundingSphere(CBall.position, 10f);

            CBall.colMap = contentManager.Load<Texture2D>("Game\\Tex_BallSphere");

            // Every mesh part gets the ball effect so DrawBallObject can set matWorldViewProj,
            // ColorMap and fTimer on it.
            foreach (ModelMesh mesh in CBall.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\Ball");

            // A new laser target is created on every call, so target state from the previous round
            // is dropped.
            CLaserTarget = new Entity.LaserTarget();
            CLaserTarget.model = iGlobalVariable.GetContentManager().LASERTARGET;
            CLaserTarget.position = new Vector3(0.0f, -20.0f, 150.0f);
            CLaserTarget.colMap = contentManager.Load<Texture2D>("Game\\Tex_TargetLaser");

            foreach (ModelMesh mesh in CLaserTarget.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");

            // Aura helpers start invisible at Y = 1. Draw makes one visible and moves it to its
            // player while that player holds the item.
            aLaserAuraPlayer1 = new Entity.LaserTarget();
            aLaserAuraPlayer1.position = new Vector3(0.0f, 1.0f, 150.0f);
            aLaserAuraPlayer1.model = game.Content.Load<Model>("Game\\Ingame\\Mesh\\Mod_Prtcl_Laseraura");
            aLaserAuraPlayer1.bIsVisible = false;
            aLaserAuraPlayer1.LoadLaserAura(game);
            foreach (ModelMesh mesh in aLaserAuraPlayer1.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");


            aLaserAuraPlayer2 = new Entity.LaserTarget();
            aLaserAuraPlayer2.position = new Vector3(0.0f, 1.0f, 150.0f);
            aLaserAuraPlayer2.model = game.Content.Load<Model>("Game\\Ingame\\Mesh\\Mod_Prtcl_Laseraura");
            aLaserAuraPlayer2.bIsVisible = false;
            aLaserAuraPlayer2.LoadLaserAura(game);
            foreach (ModelMesh mesh in aLaserAuraPlayer2.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");




            // The shock auras use their own effect. Update spins them around Y every frame.
            aShockAuraPlayer1 = new Entity.LaserTarget();
            aShockAuraPlayer1.position = new Vector3(0.0f, 1.0f, 150.0f);
            aShockAuraPlayer1.model = game.Content.Load<Model>("Game\\mod_prop_shockaura_00");
            aShockAuraPlayer1.colMap = contentManager.Load<Texture2D>("Game\\Tex_Aurashock");
            aShockAuraPlayer1.bIsVisible = false;
            aShockAuraPlayer1.LoadShockAura(game);
            foreach (ModelMesh mesh in aShockAuraPlayer1.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\ShockAura");


            aShockAuraPlayer2 = new Entity.LaserTarget();
            aShockAuraPlayer2.position = new Vector3(0.0f, 1.0f, 150.0f);
            aShockAuraPlayer2.model = game.Content.Load<Model>("Game\\mod_prop_shockaura_00");
            aShockAuraPlayer2.colMap = contentManager.Load<Texture2D>("Game\\Tex_Aurashock");
            aShockAuraPlayer2.bIsVisible = false;
            aShockAuraPlayer2.LoadShockAura(game);
            foreach (ModelMesh mesh in aShockAuraPlayer2.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\ShockAura");


            aTeleportAuraPlayer1 = new Entity.LaserTarget();
            aTeleportAuraPlayer1.position = new Vector3(0.0f, 1.0f, 150.0f);
            aTeleportAuraPlayer1.model = game.Content.Load<Model>("Particel\\Mod_Prtcl_Teleportaura");
            aTeleportAuraPlayer1.colMap = contentManager.Load<Texture2D>("Particel\\Tex_Aura_Teleport");
            aTeleportAuraPlayer1.bIsVisible = false;
            aTeleportAuraPlayer1.LoadTeleportAura(game);
            foreach (ModelMesh mesh in aTeleportAuraPlayer1.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");

            aTeleportAuraPlayer2 = new Entity.LaserTarget();
            aTeleportAuraPlayer2.position = new Vector3(0.0f, 1.0f, 150.0f);
            aTeleportAuraPlayer2.model = game.Content.Load<Model>("Particel\\Mod_Prtcl_Teleportaura");
            aTeleportAuraPlayer2.colMap = contentManager.Load<Texture2D>("Particel\\Tex_Aura_Teleport");
            aTeleportAuraPlayer2.bIsVisible = false;
            aTeleportAuraPlayer2.LoadTeleportAura(game);
            foreach (ModelMesh mesh in aTeleportAuraPlayer2.model.Meshes)
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    meshPart.Effect = game.Content.Load<Effect>("Effects\\LaserTarget");

            // Both frame lockers restart at zero for the new round.
            dFrameLockerUpdate = 0;
            dFrameLockerDraw = 0;

            CKickOff = new KickOff(game);

            // A new list, so splatters from earlier rounds are dropped.
            lSplatter = new List<sSplatter>();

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

            base.Initialize();
        }

        /// <summary>
        /// Applies one player's active item per call. Player1 is checked first, and Player2's item
        /// is handled only when Player1 has none active. Each item sets the ball particles and
        /// arena light, and writes its code to sEnemyActivateItem only if no code is set yet this
        /// update. The item's user and opponent are passed in the order each logic call expects.
        /// </summary>
        public void CheckIfAItemIsActivate(ref Gladiator Player1, ref Gladiator Player2)
        {

            if (Player1.bItemActivate == true)
            {
                if (Player1.strItemName == "Teleport")
                {
                    // Look 1 is used for teleport, and the same number goes to the ball particles
                    // and the arena light.
                    psManager.changeBallPS(1, ref CBall);
                    gameArena.changeBallLight(1);

                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Teleport, false);

                    // Codes are first-come: a code already set during this update is kept.
                    if (sEnemyActivateItem == 0)
                    {
                        sEnemyActivateItem = 1;
                    }

                    // When the teleport collision check returns false, the ball is moved backward
                    // and up, wrapped from X above 150 to -150, and detached from Player1. For
                    // example, a ball at X = 160 after the move ends at X = -150.
                    if (iGlobalVariable.getLogic().CollisionCheckBallTeleportPlayer(ref Player2, ref Player1, ref CBall) == false)
                    {
                        iGlobalVariable.getLogic().TranslateBall(ref CBall, move.Backward, move.Activate);
                        iGlobalVariable.getLogic().TranslateBall(ref CBall, move.Up, move.Deactivate);
                        if (CBall.position.X > 150)
                        {
                            CBall.position.X = -150;
                        }

                        Player1.bBallAttached = false;



                    }

                    // Runs the tank collision with Player1 passed before Player2, and 1 here where
                    // Player2's branch passes 0.
                    iGlobalVariable.getLogic().CollisionCheckBallTank(ref CBall, ref Player1, ref Player2, 1, ref sEnemyActivateItem);


                }
                else if (Player1.strItemName == "Shock")
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Shock, false);

                    psManager.changeBallPS(2, ref CBall);
                    gameArena.changeBallLight(2);
                    if (sEnemyActivateItem == 0)
                    {
                        sEnemyActivateItem = 2;
                    }
                    iGlobalVariable.getLogic().TranslateShock(ref CBall, ref CPlayer2, ref CPlayer1, 1, ref sEnemyActivateItem);

                }
                else if (Player1.strItemName == "Laser")
                {
                    psManager.changeBallPS(3, ref CBall);
                    gameArena.changeBallLight(3);
                    if (sEnemyActivateItem == 0)
                    {
                        sEnemyActivateItem = 3;
                    }
                    // Sets Player1's laser block and shows the target; Draw draws the laser line
                    // only while both hold. The target is placed on Player2's X/Z at Y = 20 only
                    // while bSetPositionNew is set, and clearing the flag keeps that position on
                    // later updates.
                    Player1.bBlockControllLaser = true;
                    CLaserTarget.bIsVisible = true;
                    if (CLaserTarget.bSetPositionNew == true)
                    {
                        CLaserTarget.bSetPositionNew = false;
                        CLaserTarget.position = new Vector3(Player2.position.X, 20.0f, Player2.position.Z);
                    }
                }
            }
            else if (Player2.bItemActivate == true)
            {
                // Player2's branch mirrors Player1's, using codes 4 to 6 with the players swapped
                // in every call.
                if (Player2.strItemName == "Teleport")
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Teleport, false);

                    psManager.changeBallPS(1, ref CBall);
                    gameArena.changeBallLight(1);
                    if (sEnemyActivateItem == 0)
                    {
                        sEnemyActivateItem = 4;
                    }

                    if (iGlobalVariable.getLogic().CollisionCheckBallTeleportPlayer(ref Player1, ref Player2, ref CBall) == false)
                    {
                        iGlobalVariable.getLogic().TranslateBall(ref CBall, move.Backward, move.Activate);
                        iGlobalVariable.getLogic().TranslateBall(ref CBall, move.Up, move.Activate);
                        if (CBall.position.X > 150)
                        {
                            CBall.position.X = -150;
                        }

                        Player2.bBallAttached = false;
                    }

                    iGlobalVariable.getLogic().CollisionCheckBallTank(ref CBall, ref Player2, ref Player1, 0, ref sEnemyActivateItem);

                }
                else if (Player2.strItemName == "Shock")
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Shock, false);

                    psManager.changeBallPS(2, ref CBall);
                    gameArena.changeBallLight(2);
                    if (sEnemyActivateItem == 0)
                    {
                        sEnemyActivateItem = 5;
                    }
                    iGlobalVariable.getLogic().TranslateShock(ref CBall, ref CPlayer1, ref CPlayer2, 0, ref sEnemyActivateItem);

                }
                else if (CPlayer2.strItemName == "Laser")
                {
                    psManager.changeBallPS(3, ref CBall);
                    gameArena.changeBallLight(3);
                    if (sEnemyActivateItem == 0)
                    {
                        sEnemyActivateItem = 6;
                    }
                    Player2.bBlockControllLaser = true;
                    CLaserTarget.bIsVisible = true;
                    if (CLaserTarget.bSetPositionNew == true)
                    {
                        CLaserTarget.bSetPositionNew = false;
                        CLaserTarget.position = new Vector3(Player1.position.X, 20.0f, Player1.position.Z);
                    }
                }
            }
        }

        /// <summary>
        /// Adds trial splatters when a trigger is pending or either player is at 10 health or
        /// below. The first six such calls only count iSplatterTemp and clear the trigger. After
        /// that, each call adds two splatters until iSplatterCount reaches 500. Low health keeps
        /// the condition true without a trigger, so a pair is added on every call while either
        /// player stays at 10 or below.
        /// </summary>
        public void UpdateTrialSplatter()
        {
            if (iGlobalVariable.GetGlobalVariable().bSplatter == true || CPlayer1.sHealth <= 10 || CPlayer2.sHealth <= 10)
            {
                if (iSplatterTemp < 6)
                {
                    iSplatterTemp++;
                    iGlobalVariable.GetGlobalVariable().bSplatter = false;
                    return;
                }
                // Once 500 pairs exist no more are added, and Update then marks the trial as
                // finished.
                if (iSplatterCount < 500)
                {
                    iSplatterCount++;
                    iSplaterTotalCount++;
                    iGlobalVariable.GetGlobalVariable().bSplatter = false;
                    sSplatter sSplatterData1;
                    sSplatter sSplatterData2;
                    
                    sSplatterData1 = new sSplatter();
                    sSplatterData2 = new sSplatter();
                    // A pair uses two consecutive texture indices, with 11 wrapping to 0; for
                    // example, counter 3 gives textures 3 and 4. The default branch resets the
                    // counter to 0, but the increment after the switch makes the next pair start
                    // at index 1.
                    switch( iSplatterCounter)
                    {
                            case 0:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter0;
                                sSplatterData2.t2DTexture = t2DSplatter1;
                                break;
                            }
                            case 1:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter1;
                                sSplatterData2.t2DTexture = t2DSplatter2;
                                break;
                            }
                            case 2:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter2;
                                sSplatterData2.t2DTexture = t2DSplatter3;
                                break;
                            }
                            case 3:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter3;
                                sSplatterData2.t2DTexture = t2DSplatter4;
                                break;
                            }
                            case 4:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter4;
                                sSplatterData2.t2DTexture = t2DSplatter5;
                                break;
                            }
                            case 5:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter5;
                                sSplatterData2.t2DTexture = t2DSplatter6;
                                break;
                            }
                            case 6:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter6;
                                sSplatterData2.t2DTexture = t2DSplatter7;
                                break;
                            }
                            case 7:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter7;
                                sSplatterData2.t2DTexture = t2DSplatter8;
                                break;
                            }
                            case 8:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter8;
                                sSplatterData2.t2DTexture = t2DSplatter9;
                                break;
                            }
                            case 9:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter9;
                                sSplatterData2.t2DTexture = t2DSplatter10;
                                break;
                            }
                            case 10:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter10;
                                sSplatterData2.t2DTexture = t2DSplatter11;
                                break;
                            }
                            case 11:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter11;
                                sSplatterData2.t2DTexture = t2DSplatter0;
                                break;
                            }
                            default:
                            {
                                sSplatterData1.t2DTexture = t2DSplatter11;
                                sSplatterData2.t2DTexture = t2DSplatter0;
                                iSplatterCounter = 0;
                                break;
                            }
                    }
                    // Rotation is whole degrees from 0 to 179, since Next's upper bound is
                    // exclusive. It is converted to radians when drawn.
                    sSplatterData1.iRotation = randomCounter.Next(0, 180);
                    sSplatterData2.iRotation = randomCounter.Next(0, 180);

                    // Positions cover a 1920 by 1080 screen. DrawTrialModeSplatter scales them
                    // down at the 640x576 resolution.
                    sSplatterData2.vPosition.X = randomCounter.Next(0, 1920);
                    sSplatterData2.vPosition.Y = randomCounter.Next(0, 1080);
                    // Black at alpha 200 out of 255, so the scene shows faintly through each
                    // splatter.
                    sSplatterData2.cColor = new Color(0, 0, 0, 200);
                    int iSpriteEffect;
                    // A random 0 to 119 picks the flip: below 40 gives none, 41 to 79 vertical,
                    // and 81 to 119 horizontal. Exactly 40 or 80 matches no branch and keeps the
                    // struct default, SpriteEffects.None.
                    iSpriteEffect = randomCounter.Next(0, 120);
                    if (iSpriteEffect < 40)
                    {
                        sSplatterData1.spriteEffect = SpriteEffects.None;
                    }
                    else if (iSpriteEffect > 40 && iSpriteEffect < 80)
                    {
                        sSplatterData1.spriteEffect = SpriteEffects.FlipVertically;
                    }
                    else if (iSpriteEffect > 80 && iSpriteEffect < 120)
                    {
                        sSplatterData1.spriteEffect = SpriteEffects.FlipHorizontally;
                    }

                    iSpriteEffect = randomCounter.Next(0, 120);
                    if (iSpriteEffect < 40)
                    {
                        sSplatterData2.spriteEffect = SpriteEffects.None;
                    }
                    else if (iSpriteEffect > 40 && iSpriteEffect < 80)
                    {
                        sSplatterData2.spriteEffect = SpriteEffects.FlipVertically;
                    }
                    else if (iSpriteEffect > 80 && iSpriteEffect < 120)
                    {
                        sSplatterData2.spriteEffect = SpriteEffects.FlipHorizontally;
                    }

                    float fScale;
                    // NextDouble gives a scale in [0, 1), so a splatter is never drawn larger than
                    // its texture.
                    fScale = (float)randomCounter.NextDouble();
                    sSplatterData1.fScale = fScale;

                    fScale = (float)randomCounter.NextDouble();
                    sSplatterData2.fScale = fScale;

                    sSplatterData1.vPosition.X = randomCounter.Next(0, 1920);
                    sSplatterData1.vPosition.Y = randomCounter.Next(0, 1080);
                    
                    sSplatterData1.cColor = new Color(0, 0, 0, 200);

                    lSplatter.Add(sSplatterData1);
                    lSplatter.Add(sSplatterData2);
                    iSplatterCounter++;
                }
                // Still checked after the 500 limit stops new pairs, so once the first six
                // triggers are spent, low health always turns on the end-of-trial overlay.
                if(CPlayer1.sHealth <= 10 || CPlayer2.sHealth <= 10)
                {
                    bEndOfTrialShow = true;
                }
            }
        }

        /// <summary>
        /// Adds one splatter per trigger in game mode 4, with no count limit. The counter is
        /// incremented before the switch, so the first splatter uses index 1. At 12, the default
        /// branch uses texture 11 and sets the counter to 0, so the next splatter uses index 1
        /// again.
        /// </summary>
        public void UpdateSplatterMode()
        {
            if (iGlobalVariable.GetGlobalVariable().bSplatter == true)
            {
                // The trigger is consumed here, so each trigger adds exactly one splatter.
                iGlobalVariable.GetGlobalVariable().bSplatter = false;
                iSplatterCounter++;
                sSplatter sSplatterData;

                sSplatterData = new sSplatter();

                switch (iSplatterCounter)
                {
                    case 0:
                        {
                            sSplatterData.t2DTexture = t2DSplatter0;
                            break;
                        }
                    case 1:
                        {
                            sSplatterData.t2DTexture = t2DSplatter1;
                            break;
                        }
                    case 2:
                        {
                            sSplatterData.t2DTexture = t2DSplatter2;
                            break;
                        }
                    case 3:
                        {
                            sSplatterData.t2DTexture = t2DSplatter3;
                            break;
                        }
                    case 4:
                        {
                            sSplatterData.t2DTexture = t2DSplatter4;
                            break;
                        }
                    case 5:
                        {
                            sSplatterData.t2DTexture = t2DSplatter5;
                            break;
                        }
                    case 6:
                        {
                            sSplatterData.t2DTexture = t2DSplatter6;
                            break;
                        }
                    case 7:
                        {
                            sSplatterData.t2DTexture = t2DSplatter7;
                            break;
                        }
                    case 8:
                        {
                            sSplatterData.t2DTexture = t2DSplatter8;
                            break;
                        }
                    case 9:
                        {
                            sSplatterData.t2DTexture = t2DSplatter9;
                            break;
                        }
                    case 10:
                        {
                            sSplatterData.t2DTexture = t2DSplatter10;
                            break;
                        }
                    case 11:
                        {
                            sSplatterData.t2DTexture = t2DSplatter11;
                            break;
                        }
                    default:
                        {
                            sSplatterData.t2DTexture = t2DSplatter11;
                            iSplatterCounter = 0;
                            break;
                        }
                }

                sSplatterData.iRotation = randomCounter.Next(0, 180);

                // Same flip choice as the trial splatters: below 40 none, 41 to 79 vertical, 81 to
                // 119 horizontal.
                int iSpriteEffect = randomCounter.Next(0, 120);
                if (iSpriteEffect < 40)
                {
                    sSplatterData.spriteEffect = SpriteEffects.None;
                }
                else if (iSpriteEffect > 40 && iSpriteEffect < 80)
                {
                    sSplatterData.spriteEffect = SpriteEffects.FlipVertically;
                }
                else if (iSpriteEffect > 80 && iSpriteEffect < 120)
                {
                    sSplatterData.spriteEffect = SpriteEffects.FlipHorizontally;
                }

                //Scaling
                float fScale;
                fScale = (float)randomCounter.NextDouble();
                sSplatterData.fScale = fScale;

                //Position
                sSplatterData.vPosition.X = randomCounter.Next(0, 1920);
                // Unlike trial pairs these are not capped, so the list grows until a win property
                // clears it or Initialize replaces it.
                sSplatterData.vPosition.Y = randomCounter.Next(0, 1080);
                sSplatterData.cColor = new Color(0, 0, 0, 200);

                lSplatter.Add(sSplatterData);
            }


        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // Update records the GameTime for DrawBallObject, then handles in order: the trial
            // gate, camera shake, aura spin, splatters and particles. When the guide is closed and
            // the game is not paused, it then handles kick-off, the settings load, and item or
            // finisher logic. Animations advance on every call that gets past the trial gate.
            gt = gameTime;
            // While the trial info screen is up, only Player1's A button is polled and nothing
            // else updates, animations included.
            if (Guide.IsTrialMode == true && bShowTrialModeInfo == true)
            {
                iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);
                if (iInput.BButtonAActivate == true)
                {
                    bShowTrialModeInfo = false;
                }
                return;
            }

            if (randomCounter == null)
            {
                // Seeded from the elapsed real-time ticks of the first Update that reaches this
                // point. It must exist before the splatter builders below run.
                randomCounter = new Random((int)gt.ElapsedRealTime.Ticks);
            }

            // The camera shake takes three updates: left position, then right position, then the
            // original position with the request flag cleared. The view matrix is rebuilt at each
            // step.
            if (iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake == true)
            {
                if (bShakeLeft == true)
                {
                    cameraPosition = cameraShakeLeft;

                    cameraLookAt = cameraLookAtCamShakeLeft;
                    cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
                    bShakeLeft = false;
                    bShakeRight = true;
                }
                else if (bShakeRight == true)
                {
                    cameraPosition = cameraShakeRight;
                    cameraLookAt = cameraLookAtCamShakeRight;
                    cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
                    bShakeRight = false;
                }
                else if (bShakeRight == false && bShakeLeft == false)
                {
                    bShakeLeft = true;
                    bShakeRight = false;
                    cameraPosition = cameraPositionOriginal;
                    cameraLookAt = cameraLookAtOriginal;
                    iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake = false;
                    cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
                }
            }

            // fShockAuraTimer is never reset, so the aura spin step keeps growing. After 10 s each
            // update adds 0.01 to the rotation, and after 100 s it adds 0.1.
            fShockAuraTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            aShockAuraPlayer1.rotation.Y += fShockAuraTimer/1000;
            aShockAuraPlayer2.rotation.Y += fShockAuraTimer / 1000;

            // Trial splatters are built before the finished check, so the pair that reaches 500
            // ends the trial in the same update.
            if (Guide.IsTrialMode == true)
            {
                UpdateTrialSplatter();
            }

            // Exact equality is enough here because UpdateTrialSplatter stops adding pairs at 500.
            if (Guide.IsTrialMode == true && iSplatterCount == 500)
            {
                bTrialFinished = true;
            }

            // Game mode 4 uses the uncapped splatter builder.
            if (iGlobalVariable.GetGlobalVariable().sGameMode == 4)
            {
                if (spriteBatch == null)
                {
                    spriteBatch = new SpriteBatch(game.GraphicsDevice);
                }
                UpdateSplatterMode();
            }

            psManager.Update(ref gameTime, ref CBall, ref cameraProjectionMatrix, ref cameraViewMatrix);
            // ElapsedGameTime.Milliseconds is only the millisecond component, 0 to 999. With a
            // fixed 60 fps step it adds 16 per update.
            dFrameLockerUpdate += gameTime.ElapsedGameTime.Milliseconds;
            dFrameLockerDraw += gameTime.ElapsedGameTime.Milliseconds;

            // Everything in this block is skipped while the guide overlay is visible or the global
            // pause is on.
            if (!Guide.IsVisible && !iGlobalVariable.GetGlobalVariable().GAMEPAUSE)
            {
                // Item codes last for one update only.
                sEnemyActivateItem = 0;

                short sID = 0;
                // The kick-off receives the frame locker by ref. A non-zero result starts play: 1
                // gives the ball to Player1, and any other value gives it to Player2.
                if ((sID = CKickOff.Update(gameTime, ref dFrameLockerUpdate, BravoRio.Engine.Generals.eController.Master, BravoRio.Engine.Generals.eController.Secondary, iGlobalVariable.GetGlobalVariable().sPlayer1Char, iGlobalVariable.GetGlobalVariable().sPlayer2Char)) != 0)
                {
                    if (sID == 1)
                    {
                        CPlayer1.bBallAttached = true;
                        CPlayer2.bBallAttached = false;
                        // The ball is reset above the server at Y = 20 and Z = 150, not flying,
                        // and input state is cleared before the round voice plays.
                        CBall.position = new Vector3(0.0f, 20.0f, 150.0f);
                        CBall.sFlightDirection = 0;
                        CBall.bIsFlying = false;
                        iInput.setInputBack();
                        iSoundManager.GameIsRunning(true);
                        // Round counters 0 to 4 play the matching announcer line. Any other value
                        // plays none.
                        if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 0)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round1, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 1)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round2, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 2)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round3, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 3)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round4, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 4)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round5, false);
                        }
                    }
                    else
                    {
                        // Same reset for Player2 serving, with the ball at Z = -150.
                        CPlayer1.bBallAttached = false;
                        CPlayer2.bBallAttached = true;
                        CBall.position = new Vector3(0.0f, 20.0f, -150.0f);
                        CBall.sFlightDirection = 0;
                        iInput.setInputBack();
                        CBall.bIsFlying = false;
                        iSoundManager.GameIsRunning(true);
                        if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 0)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round1, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 1)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round2, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 2)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round3, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 3)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round4, false);
                        }
                        else if (iGlobalVariable.GetGlobalVariable().iGlobalRoundCounter == 4)
                        {
                            iSoundManager.PlayVoice(AudioFile.Ingame_round5, false);
                        }
                    }
                }

                // Runs once per round: per-player health is loaded, the current speeds are saved
                // as originals, and each critical threshold is set to health / 100 *
                // sCritcalSection. For example, health 200 with section 25 gives a threshold of
                // 50.
                if (bLoadPlayerSettings == true)
                {
                    CPlayer1.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer1;
                    CPlayer2.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer2;
                    
                    bLoadPlayerSettings = false;
                    fOriginalSpeedPlayer1 = iGlobalVariable.GetGlobalVariable().fPlayer1Speed;
                    fOriginalSpeedPlayer2 = iGlobalVariable.GetGlobalVariable().fPlayer2Speed;

                    iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1 = CPlayer1.sHealth / 100f * iGlobalVariable.GetGlobalVariable().sCritcalSection;
                    iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 = CPlayer2.sHealth / 100f * iGlobalVariable.GetGlobalVariable().sCritcalSection;

                    CPlayer1.Animation.StartAnimation(AnimationType.Idle);
                    CPlayer2.Animation.StartAnimation(AnimationType.Idle);
                    CPlayer2.Animation.StartAnimation(AnimationType.Back);
                    CPlayer1.Animation.StartAnimation(AnimationType.Back);

                    // Mode 3 slows the ball and both players by 25 after the originals are saved,
                    // so restoring the originals later also lifts this reduction.
                    if (iGlobalVariable.GetGlobalVariable().sGameMode == 3)
                    {
                        iGlobalVariable.GetGlobalVariable().fBallSpeed -= 25.0f;
                        iGlobalVariable.GetGlobalVariable().fPlayer1Speed -= 25.0f;
                        iGlobalVariable.GetGlobalVariable().fPlayer2Speed -= 25.0f;
                    }
                }

                // When neither player has an active item or laser shot, the ball particles and
                // arena light go back to look 0.
                if ( CPlayer1.bItemActivate == false && CPlayer1.bItemActivate == false
                    && CLaserTarget.bShootPlayer1 == false && CLaserTarget.bShootPlayer1 == false
                    && CPlayer2.bItemActivate == false && CPlayer2.bItemActivate == false
                    && CLaserTarget.bShootPlayer2 == false && CLaserTarget.bShootPlayer2 == false)
                {
                    psManager.changeBallPS(0, ref CBall);
                    gameArena.changeBallLight(0);
                }
                
                // Zeroing the locker keeps the check below from passing. That freezes game logic
                // during a round-end animation, and in trial mode while either player is at 10
                // health or below.
                if (bPlayAnimationLooseRound == true)
                {
                    dFrameLockerUpdate = 0;
                }

                if (Guide.IsTrialMode == true )
                {
                    if (CPlayer1.sHealth <= 10 || CPlayer2.sHealth <= 10)
                    {
                        dFrameLockerUpdate = 0;
                    }
                }

                if (!bFinisherActivated)
                {
                    // Logic runs only when more than 1 ms has gathered. The locker is then
                    // emptied, so each update runs at most one step.
                    if (dFrameLockerUpdate > 1)
                    {
                        dFrameLockerUpdate = 0;

                        // Items, laser shots and the item's own update are left out in mode 3.
                        if (iGlobalVariable.GetGlobalVariable().sGameMode != 3)
                        {
                            CheckIfAItemIsActivate(ref CPlayer1, ref CPlayer2);


                            iGlobalVariable.getLogic().TranslateLaserBall(ref CLaserTarget, ref CBall, ref CPlayer1, ref CPlayer2, ref sEnemyActivateItem);

                            CItem.Update(ref gameTime);
                        }

                        CPlayer1.Update(ref gameTime);
                        CPlayer2.Update(ref gameTime);
                        iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);
                        // Finishers exist only outside trial mode and mode 3. A player's finisher
                        // is ready with a power bar of 3 or more while either player's health is
                        // at or under that player's critical threshold.
                        if (Guide.IsTrialMode != true && iGlobalVariable.GetGlobalVariable().sGameMode != 3)
                        {
                            if (CPlayer1.sPowerBar >= 3)
                            {
                                if (CPlayer2.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 || CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                                {
                                    bFinisherReadyDisplayPlayer1 = true;
                                }
                                else
                                {
                                    bFinisherReadyDisplayPlayer1 = false;
                                }
                            }
                            else
                            {
                                bFinisherReadyDisplayPlayer1 = false;
                            }

                            if (CPlayer2.sPowerBar >= 3)
                            {
                                if (CPlayer2.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 || CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                                {
                                    bFinisherReadyDisplayPlayer2 = true;
                                }
                                else
                                {
                                    bFinisherReadyDisplayPlayer2 = false;
                                }
                            }
                            else
                            {
                                bFinisherReadyDisplayPlayer2 = false;
                            }

                            // The master controller is assigned above, so this reads Player1's B
                            // button. The index is switched to Secondary afterwards for Player2.
                            if (iInput.BButtonBActivate == true)
                            {
                                if (CPlayer1.sPowerBar >= 3)
                                {
                                    if (CPlayer2.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 || CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                                    {
                                        bFinisherActivated = true;
                                        bPlayer1ActivateFinisher = true;
                                        bPlayer2ActivateFinisher = false;
                                    }
                                    else
                                    {
                                        iInput.BButtonBActivate = true;
                                    }
                                }
                                else
                                {
                                    iInput.BButtonBActivate = true;
                                }
                            }
                            // Switching to Secondary makes the same B button query read Player2's
                            // controller. The index stays on Secondary afterwards.
                            iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Secondary);
                            if (iInput.BButtonBActivate == true)
                            {
                                if (CPlayer2.sPowerBar >= 3)
                                {
                                    if (CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1 ||  CPlayer2.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2)
                                    {
                                        bFinisherActivated = true;
                                        bPlayer1ActivateFinisher = false;
                                        bPlayer2ActivateFinisher = true;
                                    }
                                    else
                                    {
                                        iInput.BButtonBActivate = true;
                                    }
                                }
                                else
                                {
                                    iInput.BButtonBActivate = true;
                                }
                            }
                        }

                        // Each player gets its controller explicitly, along with its own teleport
                        // debuff flag.
                        CPlayer1.HandleInputMultiplayer(CPlayer1, BravoRio.Engine.Generals.eController.Master, CBall, gameTime, ref CLaserTarget, ref sEnemyActivateItem, bTeleportDebuffActivatedPlayer1);
                        CPlayer2.HandleInputMultiplayer(CPlayer2, BravoRio.Engine.Generals.eController.Secondary, CBall, gameTime, ref CLaserTarget, ref sEnemyActivateItem, bTeleportDebuffActivatedPlayer2);

                        // The ball update receives both players, the item and the item code by
                        // ref, and may set a debuff code that is read below.
                        CBall.Update(ref gameTime, ref CBall, ref CPlayer2, ref CPlayer1, ref CItem, ref sEnemyActivateItem);

                        // The shock debuff lasts fShockDebuffTime seconds of game time. When it
                        // expires, the speed captured at round load is restored, which undoes the
                        // reduction applied by the debuff codes below.
                        if (bSchockDebuffActivatedPlayer1 == true)
                        {
                            fShockDebuffTimerPlayer1 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (fShockDebuffTimerPlayer1 > iGlobalVariable.GetGlobalVariable().fShockDebuffTime)
                            {
                                fShockDebuffTimerPlayer1 = 0;
                                bSchockDebuffActivatedPlayer1 = false;
                                iGlobalVariable.GetGlobalVariable().fPlayer1Speed = fOriginalSpeedPlayer1;
                            }
                        }
                        if (bSchockDebuffActivatedPlayer2 == true)
                        {
                            fShockDebuffTimerPlayer2 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (fShockDebuffTimerPlayer2 > iGlobalVariable.GetGlobalVariable().fShockDebuffTime)
                            {
                                fShockDebuffTimerPlayer2 = 0;
                                bSchockDebuffActivatedPlayer2 = false;
                                iGlobalVariable.GetGlobalVariable().fPlayer2Speed = fOriginalSpeedPlayer2;
                            }
                        }


                        // The teleport debuff only times out, since it changes no speed that would
                        // need restoring.
                        if (bTeleportDebuffActivatedPlayer1 == true)
                        {
                            fTeleportDebuffTimerPlayer1 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if ( fTeleportDebuffTimerPlayer1 > iGlobalVariable.GetGlobalVariable().fTeleportDebuffTimer)
                            {
                                fTeleportDebuffTimerPlayer1 = 0;
                                bTeleportDebuffActivatedPlayer1 = false;
                            }
                        }
                        if (bTeleportDebuffActivatedPlayer2 == true)
                        {
                            fTeleportDebuffTimerPlayer2 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            if (fTeleportDebuffTimerPlayer2 > iGlobalVariable.GetGlobalVariable().fTeleportDebuffTimer)
                            {
                                fTeleportDebuffTimerPlayer2 = 0;
                                bTeleportDebuffActivatedPlayer2 = false;
                            }
                        }

                        // Debuff codes are acted on only outside mode 3. Each one plays its voice
                        // line and is cleared so it applies once.
                        if (iGlobalVariable.GetGlobalVariable().sGameMode != 3)
                        {
                            if (sEnemyActivateItem == 9)
                            {
                                iSoundManager.PlayVoice(AudioFile.debuff_invertet, false);
                                bTeleportDebuffActivatedPlayer2 = true;
                                sEnemyActivateItem = 0;
                            }
                            else if (sEnemyActivateItem == 10)
                            {
                                iSoundManager.PlayVoice(AudioFile.debuff_slowdown, false);
                                bSchockDebuffActivatedPlayer2 = true;
                                // The reduction is a subtraction, not an absolute value. The timer
                                // above restores the original speed.
                                iGlobalVariable.GetGlobalVariable().fPlayer2Speed -= iGlobalVariable.GetGlobalVariable().fPlayerReduceSpeed;
                                sEnemyActivateItem = 0;
                            }
                            else if (sEnemyActivateItem == 11)
                            {
                                // The energy debuff empties the victim's power bar, so its
                                // finisher is not ready on the next step.
                                iSoundManager.PlayVoice(AudioFile.debuff_energylost, false);
                                CPlayer2.sPowerBar = 0;
                                sEnemyActivateItem = 0;
                            }
                            else if (sEnemyActivateItem == 12)
                            {
                                iSoundManager.PlayVoice(AudioFile.debuff_invertet, false);
                                bTeleportDebuffActivatedPlayer1 = true;
                                sEnemyActivateItem = 0;
                            }
                            else if (sEnemyActivateItem == 13)
                            {
                                iSoundManager.PlayVoice(AudioFile.debuff_slowdown, false);
                                bSchockDebuffActivatedPlayer1 = true;
                                iGlobalVariable.GetGlobalVariable().fPlayer1Speed -= iGlobalVariable.GetGlobalVariable().fPlayerReduceSpeed;
                                sEnemyActivateItem = 0;
                            }
                            else if (sEnemyActivateItem == 14)
                            {
                                iSoundManager.PlayVoice(AudioFile.debuff_energylost, false);
                                CPlayer1.sPowerBar = 0;
                                sEnemyActivateItem = 0;
                            }
                        }


                        // Bounding volumes are refreshed after everything has moved this step.
                        CBall.UpdateBoundingBox();


                        if (iGlobalVariable.GetGlobalVariable().sGameMode != 3)
                        {
                            CItem.UpdateBoundingBox();
                        }
                        CPlayer1.UpdateBoundingBox();
                        CPlayer2.UpdateBoundingBox();
                    }
                }
                else
                {
                    // While a finisher runs, the ready icons stay hidden and all other game logic
                    // waits for CFinisher.Update to report an end.
                    bFinisherReadyDisplayPlayer1 = false;
                    bFinisherReadyDisplayPlayer2 = false;
                    sID = 0;
                    if ((sID = CFinisher.Update(gameTime, BravoRio.Engine.Generals.eController.Master, BravoRio.Engine.Generals.eController.Secondary)) != 0)
                    {
                        // Result 1 ends Player1's finisher and spends its power bar. If Player2 is
                        // at or under its threshold, Player2's health drops to 0 and the ball
                        // returns to Player1. Otherwise the finisher was allowed by Player1's own
                        // low health, so Player1 is refilled to its bar value and its critical
                        // flags are cleared.
                        if (sID == 1)
                        {
                            bFinisherActivated = false;
                            CPlayer1.sPowerBar = 0;
                            if (CPlayer2.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2)
                            {
                                CPlayer2.sHealth = 0;
                                CBall.bIsFlying = false;
                                CPlayer1.bBallAttached = true;
                                CPlayer2.bBallAttached = false;
                                CBall.position = new Vector3(0.0f, 20.0f, 150.0f);
                            }
                            else
                            {
                                iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = false;
                                iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = false;
                                iSoundManager.PlayVoice(AudioFile.survival, false);
                                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Lifebarload);
                                CPlayer1.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer1;
                            }
                        }
                        else if (sID == 2)
                        {
                            // Result 2 mirrors result 1 for Player2, with the ball returning to Z
                            // = -150 when Player1 is finished off.
                            CPlayer2.sPowerBar = 0;
                            bFinisherActivated = false;
                            if (CPlayer1.sHealth <= iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1)
                            {
                                CPlayer1.sHealth = 0;
                                CBall.bIsFlying = false;
                                CPlayer1.bBallAttached = false;
                                CPlayer2.bBallAttached = true;
                                CBall.position = new Vector3(0.0f, 20.0f, -150.0f);
                            }
                            else 
                            {
                                iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = false;
                                iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = false;
                                iSoundManager.PlayVoice(AudioFile.survival, false);
                                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Lifebarload);
                                CPlayer2.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBarPlayer2;

                            }
                        }
                    }
                }
            }

            // Animations advance even while the game is paused or the guide is visible.
            CPlayer1.Animation.AnimationUpdate(gameTime);
            CPlayer2.Animation.AnimationUpdate(gameTime);

            base.Update(gameTime);
        }
        #region Funktions
        /// <summary>
        /// fSampleMeshTimer advances by 0.01 for every effect drawn and wraps to 0 above 1, feeding
        /// the shader's iTimer.
        /// </summary>
        public void DrawSampleMesh(Model sampleMesh)
        {
            // The timer advances per effect rather than per frame, so a mesh with more effects
            // cycles iTimer faster.
            foreach (ModelMesh mesh in sampleMesh.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    fSampleMeshTimer += 0.01f;
                    if (fSampleMeshTimer > 1.0f)
                    {
                        fSampleMeshTimer = 0.0f;
                    }
                    currentEffect.Parameters["World"].SetValue(Matrix.Identity);
                    currentEffect.Parameters["iTimer"].SetValue(fSampleMeshTimer);
                    currentEffect.Parameters["View"].SetValue(cameraViewMatrix);
                    currentEffect.Parameters["Projection"].SetValue(cameraProjectionMatrix);
                }
                mesh.Draw();
            }
        }
        /// <summary>
        /// Draws every stored splatter and, once bEndOfTrialShow is set, the end-of-trial overlay,
        /// adding its text layers after more than 150 and 250 total pairs. At 640x576 everything is
        /// scaled by 0.333, so a splatter at X = 1800 lands near X = 600.
        /// </summary>
        private void DrawTrialModeSplatter()
        {
            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1.0f));
            }
            else
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            }
            for (int i = 0; i < lSplatter.Count; i++)
            {
                // Each splatter rotates around its top-left origin, with its angle converted from
                // degrees, at layer depth 1.
                spriteBatch.Draw(lSplatter[i].t2DTexture, lSplatter[i].vPosition, null, lSplatter[i].cColor, MathHelper.ToRadians(lSplatter[i].iRotation), new Vector2(0.0f, 0.0f), lSplatter[i].fScale, lSplatter[i].spriteEffect, 1.0f);
            }
            if (bEndOfTrialShow == true)
            {
                spriteBatch.Draw(t2DEndOfTrial, new Vector2(0, 0), Color.White);

                if (iSplaterTotalCount > 150)
                {
                    spriteBatch.Draw(t2DEndOfTrialIWereNot, new Vector2(-91, -173), Color.White);
                    if (iSplaterTotalCount > 250)
                    {
                        spriteBatch.Draw(t2DEndOfTrialINeedYou, new Vector2(953, -135), Color.White);
                    }
                }
            }

            spriteBatch.End();
        }
        /// <summary>
        /// Draw order is the arena, then players, ball and effects once the kick-off is over, then
        /// the item, kick-off, finisher and splatter overlays, and finally the brightness pass to
        /// the back buffer.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Everything up to the switch back to the back buffer is drawn into renderTarget. The
            // final pass copies it to the back buffer through the brightness effect.
            game.GraphicsDevice.SetRenderTarget(0, renderTarget);
            game.GraphicsDevice.Clear(Color.Black);
            gt = gameTime;
            dFrameLockerDraw = 0;

            if (Guide.IsTrialMode == true && bShowTrialModeInfo == true)
            {
                // The trial info screen, which returns early, goes straight to the back buffer.
                game.GraphicsDevice.SetRenderTarget(0, null);
                if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1.0f));
                }
                else
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                }
                spriteBatch.Draw(t2DTrialModeInfo, Vector2.Zero, Color.White);
                spriteBatch.End();
                return;
            }



            gameArena.Draw(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, CPlayer1.sHealth, CPlayer1.sPowerBar, CPlayer2.sHealth,
                            CPlayer2.sPowerBar, CBall.position);
            // During the kick-off, only the arena is drawn from the 3D scene.
            if (!CKickOff.bActive)
            {
                
                CPlayer1.Draw(ref cameraViewMatrix, ref cameraProjectionMatrix, iGlobalVariable.GetGlobalVariable().sPlayer1Char);
                CPlayer2.Draw(ref cameraViewMatrix, ref cameraProjectionMatrix, iGlobalVariable.GetGlobalVariable().sPlayer2Char);

                DrawBallObject(CBall);

                // Additive blending of source alpha onto one, with alpha test on and depth writes
                // off, for the laser target and auras. Depth testing stays on, so closer geometry
                // still hides them.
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

                // Each player draws only the aura of the item it holds. The laser line appears
                // only while the target is visible and that player's laser block is set.
                if (CPlayer1.strItemName == "Laser")
                {
                    if (CLaserTarget.bIsVisible == true && CPlayer1.bBlockControllLaser == true)
                    {
                        DrawLaserTargetLine(ref CPlayer1.position, ref CLaserTarget.position);
                    }
                    aLaserAuraPlayer1.bIsVisible = true;
                    aLaserAuraPlayer1.position.X = CPlayer1.position.X;
                    aLaserAuraPlayer1.position.Z = CPlayer1.position.Z;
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


                if (CPlayer2.strItemName == "Laser")
                {

                    if (CLaserTarget.bIsVisible == true && CPlayer2.bBlockControllLaser == true)
                    {
                        DrawLaserTargetLine(ref CPlayer2.position, ref CLaserTarget.position);
                    }
                    aLaserAuraPlayer2.bIsVisible = true;
                    aLaserAuraPlayer2.position.X = CPlayer2.position.X;
                    aLaserAuraPlayer2.position.Z = CPlayer2.position.Z;
                    aLaserAuraPlayer2.DrawLaserAura(-90, 3, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
                }
                else if (CPlayer2.strItemName == "Shock")
                {
                    aShockAuraPlayer2.bIsVisible = true;
                    aShockAuraPlayer2.position.X = CPlayer2.position.X;
                    aShockAuraPlayer2.position.Z = CPlayer2.position.Z;
                    aShockAuraPlayer2.DrawShock(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
                }
                else if (CPlayer2.strItemName == "Teleport")
                {
                    aTeleportAuraPlayer2.bIsVisible = true;
                    aTeleportAuraPlayer2.position.X = CPlayer2.position.X;
                    aTeleportAuraPlayer2.position.Z = CPlayer2.position.Z;
                    aTeleportAuraPlayer2.DrawTeleport(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
                }


                // Blending is turned off and depth writes back on before the particles and sprite
                // overlays.
                game.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                game.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;

                psManager.Draw();

            }

            // The item is left out in mode 3, matching Update.
            if (iGlobalVariable.GetGlobalVariable().sGameMode != 3)
            {
                DrawItemObjectAnimated(CItem, CItem.ANIMATIONPLAYER);
            }
            CKickOff.Draw();

            

            CFinisher.Draw();

            if (Guide.IsTrialMode == true)
            {
                DrawTrialModeSplatter();
            }

            // Mode 4 splatters are hidden while a finisher runs. Trial splatters are drawn
            // regardless of the finisher.
            if (iGlobalVariable.GetGlobalVariable().sGameMode == 4 && !bFinisherActivated)
            {
                DrawTrialModeSplatter();
            }
            if (bFinisherReadyDisplayPlayer1 == true ||
                bFinisherReadyDisplayPlayer2 == true)
            {
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                if (bFinisherReadyDisplayPlayer1)
                {
                    spriteBatch.Draw(t2DFinisherReady, vFinisherPosition1Ready, Color.White);
                }
                if (bFinisherReadyDisplayPlayer2)
                {
                    spriteBatch.Draw(t2DFinisherReady, vFinisherPosition2Ready, Color.White);
                }
                spriteBatch.End();
            }



            // The target is detached before GetTexture. SpriteSortMode.Immediate makes the effect
            // pass begun below apply to the single scene draw.
            game.GraphicsDevice.SetRenderTarget(0, null);
            renderTargetTexture = renderTarget.GetTexture();

            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            eMainMenuEffect.Begin();
            eMainMenuEffect.CurrentTechnique.Passes[0].Begin();
            // Brightness is read from the settings service on every frame.
            eMainMenuEffect.Parameters[brightness].SetValue(iGlobalVariable.getSettings().fBrightess);
            spriteBatch.Draw(renderTargetTexture, vRenderTarget, Color.White);
            eMainMenuEffect.CurrentTechnique.Passes[0].End();
            eMainMenuEffect.End();
            spriteBatch.End();

            base.Draw(gameTime);
        }
        /// <summary>
        /// Draws one red line from the player to the laser target. Vector3 is a struct, so setting
        /// points[0].Position.Y to 20 raises the line's start without moving the player.
        /// </summary>
        private void DrawLaserTargetLine(ref Vector3 vPlayerVector, ref Vector3 vTargetVector)
        {
            points[0].Position = vPlayerVector;
            points[1].Position = vTargetVector;

            points[0].Position.Y = 20.0f;
            
            // The vertex declaration is set on the device before the user primitives are drawn.
            game.GraphicsDevice.VertexDeclaration = VertexDeclaration;
            shader.World = Matrix.Identity;

            shader.View = cameraViewMatrix;
            shader.Projection = cameraProjectionMatrix;
            shader.DiffuseColor = Color.Red.ToVector3();

            shader.Begin();
            // Each pass draws one line primitive from two vertices using the index pair 0, 1.
            for (int i = 0; i < shader.CurrentTechnique.Passes.Count; i++)
            {
                shader.CurrentTechnique.Passes[i].Begin();

                // Now draw the line
                game.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionColor>(PrimitiveType.LineList, points, 0, 2, inds, 0, 1);
                shader.CurrentTechnique.Passes[i].End();
            }
            shader.End();
        }
        /// <summary>
        /// Draws the item with its skinned animation, only while it is active. The item's effect
        /// must expose Texture, N_Texture, S_Texture, World, Bones, View and Projection.
        /// </summary>
        private void DrawItemObjectAnimated(Entity.Item Item, AnimationPlayer ap)
        {
            if (Item.bActivate)
            {
                
                Matrix[] boneTransforms = ap.GetSkinTransforms();

                // Yaw, pitch and roll come from rotation Y, X and Z; then scale, then translation,
                // so the model turns and scales about its own origin before moving into place.
                Matrix world = Matrix.CreateFromYawPitchRoll(Item.rotation.Y, Item.rotation.X, Item.rotation.Z) *
                               Matrix.CreateScale(Item.scale) *
                               Matrix.CreateTranslation(Item.position);

                foreach (ModelMesh mesh in Item.model.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        currentEffect.Parameters["Texture"].SetValue(Item.colMap);
                        currentEffect.Parameters["N_Texture"].SetValue(Item.norMap);
                        currentEffect.Parameters["S_Texture"].SetValue(Item.specMap);
                        currentEffect.Parameters["World"].SetValue(world);
                        currentEffect.Parameters["Bones"].SetValue(boneTransforms);
                        currentEffect.Parameters["View"].SetValue(cameraViewMatrix);
                        currentEffect.Parameters["Projection"].SetValue(cameraProjectionMatrix);
                    }

                    mesh.Draw();


                }
            }
        }

        /// <summary>
        /// Draws a gladiator with BasicEffect default per-pixel lighting. The foreach casts each
        /// effect to BasicEffect, so a mesh with any other effect throws InvalidCastException.
        /// </summary>
        private void DrawGameObjectDemo(Entity.Gladiator CPlayer1)
        {
            foreach (ModelMesh mesh in CPlayer1.model.Meshes)
            {
                foreach (BasicEffect currentEffect in mesh.Effects)
                {
                    currentEffect.EnableDefaultLighting();
                    currentEffect.PreferPerPixelLighting = true;
                    currentEffect.World = Matrix.CreateFromYawPitchRoll(CPlayer1.rotation.Y, CPlayer1.rotation.X, CPlayer1.rotation.Z) *
                                    Matrix.CreateScale(CPlayer1.scale) *
                                    Matrix.CreateTranslation(CPlayer1.position);
                    currentEffect.Projection = cameraProjectionMatrix;
                    currentEffect.View = cameraViewMatrix;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Skinned gladiator draw using the animation player's bone transforms and the same world
        /// order as the item.
        /// </summary>
        private void DrawGameObjectAnimated(Entity.Gladiator Player, AnimationPlayer ap)
        {
            Matrix[] boneTransforms = ap.GetSkinTransforms();

            Matrix world = Matrix.CreateFromYawPitchRoll(Player.rotation.Y, Player.rotation.X, Player.rotation.Z) *
                           Matrix.CreateScale(Player.scale) *
                           Matrix.CreateTranslation(Player.position);

            foreach (ModelMesh mesh in Player.model.Meshes)
            {
                foreach (Effect currentEffect in mesh.Effects)
                {
                    currentEffect.Parameters["World"].SetValue(world);
                    currentEffect.Parameters["Bones"].SetValue(boneTransforms);
                    currentEffect.Parameters["View"].SetValue(cameraViewMatrix);
                    currentEffect.Parameters["Projection"].SetValue(cameraProjectionMatrix);
                }

                mesh.Draw();


            }

            
        }

        /// <summary>
        /// Sets blending of source alpha onto destination alpha, alpha test and no depth writes,
        /// draws the ball if it is visible, and then turns blending off and depth writes back on.
        /// Draw sets its own blend states again after this call.
        /// </summary>
        private void DrawBallObject(Entity.Ball gameobject)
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
             

            if (gameobject.bIsVisible)
            {
                foreach (ModelMesh mesh in gameobject.model.Meshes)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        Matrix world = Matrix.CreateFromYawPitchRoll(gameobject.rotation.Y, gameobject.rotation.X, gameobject.rotation.Z) *
                                       Matrix.CreateScale(gameobject.scale) *
                                       Matrix.CreateTranslation(gameobject.position);

                        Matrix projection = cameraProjectionMatrix;
                        Matrix view = cameraViewMatrix;

                        // The ball shader takes a single combined matrix in world, view,
                        // projection order.
                        currentEffect.Parameters["matWorldViewProj"].SetValue(world * view * projection);
                        
                        currentEffect.Parameters["ColorMap"].SetValue(gameobject.colMap);
                        // Uses real time rather than game time, so the shader animation keeps
                        // moving while the game's pause flag is on.
                        currentEffect.Parameters["fTimer"].SetValue((float)gt.TotalRealTime.TotalSeconds);
                    }
                    mesh.Draw();
                }
            }

            game.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;
        }

        /// <summary>
        /// Draws the item with BasicEffect lighting, only while it is active. It has the same
        /// BasicEffect cast requirement as DrawGameObjectDemo.
        /// </summary>
        private void DrawItemObject(Entity.Item gameobject)
        {
            if (gameobject.bActivate)
            {
                foreach (ModelMesh mesh in gameobject.model.Meshes)
                {
                    foreach (BasicEffect currentEffect in mesh.Effects)
                    {
                        currentEffect.EnableDefaultLighting();
                        currentEffect.PreferPerPixelLighting = true;
                        currentEffect.World = Matrix.CreateFromYawPitchRoll(gameobject.rotation.Y, gameobject.rotation.X, gameobject.rotation.Z) *
                                        Matrix.CreateScale(gameobject.scale) *
                                        Matrix.CreateTranslation(gameobject.position);
                        currentEffect.Projection = cameraProjectionMatrix;
                        currentEffect.View = cameraViewMatrix;
                    }
                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// The same BasicEffect draw for any entity, with no visibility check.
        /// </summary>
        private void DrawGameObject(Entity.BaseEntity gameobject)
        {
            {
                foreach (ModelMesh mesh in gameobject.model.Meshes)
                {
                    foreach (BasicEffect currentEffect in mesh.Effects)
                    {
                        currentEffect.EnableDefaultLighting();
                        currentEffect.PreferPerPixelLighting = true;
                        currentEffect.World = Matrix.CreateFromYawPitchRoll(gameobject.rotation.Y, gameobject.rotation.X, gameobject.rotation.Z) *
                                        Matrix.CreateScale(gameobject.scale) *
                                        Matrix.CreateTranslation(gameobject.position);
                        currentEffect.Projection = cameraProjectionMatrix;
                        currentEffect.View = cameraViewMatrix;
                    }
                    mesh.Draw();
                }
            }
        }
        #endregion

        /// <summary>
        /// One splatter sprite as stored in lSplatter. DrawTrialModeSplatter reads its texture,
        /// position, color, rotation in degrees, flip and fScale.
        /// </summary>
        private struct sSplatter
        {
            public Texture2D t2DTexture;
            public Vector2 vPosition;
            public Color cColor;
            public int iRotation;
            public float fScaling;
            public SpriteEffects spriteEffect;
            public float fScale;
        }

    }
}
