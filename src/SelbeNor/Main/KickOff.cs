/*
 * Runs a timed duel between two fighters on screen. Door textures and both fighters slide in, a
 * banner drops, a 3-2-1 countdown runs, and then a random face button is shown that the players
 * race to press. Update (two controllers) or UpdateSinglePlayer (one controller against a timed
 * opponent) moves this shared state forward each frame, and Draw renders it from the same fields.
 * A correct press wins and a wrong press gives the win to the other side. The winner's punch and
 * then ball animation plays for about three seconds, after which setValueBack resets the state and
 * the update returns 1 or 2; on all other frames it returns 0, and nothing happens once bActive is
 * false.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using BravoRio.Engine.Generals;

using SelbeNor;
using SelbeNor.Audio;
using SelbeNor.Interace;

namespace SelbeNor.Main
{
    public class KickOff
    {
        #region Variablen

        bool bGCCollect = true;

        /// <summary>
        /// Draw copies the door X offsets into these each frame. Their Y stays 0, so both door
        /// textures are drawn from the top edge of the screen.
        /// </summary>
        private Vector2 vWallRightVector = Vector2.Zero;
        private Vector2 vWallLeftVector = Vector2.Zero;

        /// <summary>
        /// Fixed screen positions for the countdown digit images 1, 2 and 3. Draw picks one by the
        /// current iKickOffNumber.
        /// </summary>
        private Vector2 vt2DCount1 = new Vector2(379.0f, 305.0f);
        private Vector2 vt2DCount2 = new Vector2(369.0f, 305.0f);
        private Vector2 vt2DCount3 = new Vector2(369.0f, 305.0f);

        /// <summary>
        /// Screen position of the prompt button image that sKickOffButton selects.
        /// </summary>
        private Vector2 vt2DButton = new Vector2(913.0f, 346.0f);
        /// <summary>
        /// Banner position. Draw overwrites only Y, from fKickOffFontYAxis, so X stays at 361.
        /// </summary>
        private Vector2 vt2DKickOffText = new Vector2(361.0f, 0.0f);

        private Microsoft.Xna.Framework.Graphics.Color cColor = new Microsoft.Xna.Framework.Graphics.Color(192, 1, 1, 1);

        /// <summary>
        /// Destination rectangles that Draw reuses each frame. They are structs, so their fields
        /// are set in place on the existing values.
        /// </summary>
        private Rectangle rPlayer1Stand = new Rectangle();
        private Rectangle rPlayer2Stand = new Rectangle(); 
        
        private Rectangle rPlayer1Ball = new Rectangle();
        private Rectangle rPlayer2Ball = new Rectangle();

        /// <summary>
        /// Gates Update, UpdateSinglePlayer and Draw, which all do nothing while it is false.
        /// setValueBack sets it false when a winner is returned, and nothing in this class sets it
        /// back to true.
        /// </summary>
        public bool bActive = true;
        /// <summary>
        /// True until a prompt button has been picked; the pick happens on the first frame of the
        /// button stage.
        /// </summary>
        private bool bButtonGenerated = true;
        /// <summary>
        /// True while the 3-2-1 countdown runs. The button pick, the input checks and the prompt
        /// image happen only once it is false.
        /// </summary>
        private bool bNumberBlending = true;
        /// <summary>
        /// When true, the next Draw replaces both fighter poses with the stand textures of the
        /// characters chosen in the global variables, and resets their Y to 239.
        /// </summary>
        private bool bLoadPlayerCharDecision = true;

        /// <summary>
        /// Countdown value that Draw shows. It drops by one for each full second counted, and the
        /// countdown ends at 0.
        /// </summary>
        private int iKickOffNumber = 3;

        /// <summary>
        /// Prompt button: 0 is A, 1 is X, 2 is Y and 3 is B. CheckInput and Draw both use this same
        /// mapping.
        /// </summary>
        private short sKickOffButton;

        /// <summary>
        /// Current X of the fighters and doors. They start off screen at -760, 1920, -1155 and
        /// 1920, and the intro brings them to 115, 1057, 0 and 840.
        /// </summary>
        private float fPlayer1StandXAxis;
        private float fPlayer2StandXAxis;
        /// <summary>
        /// Banner Y. It starts at -200 and the intro lowers it until it is clamped at 68.
        /// </summary>
        private float fKickOffFontYAxis;
        /// <summary>
        /// Time since the last intro step. It is reset to 0 after each step, so a step happens at
        /// most once per call.
        /// </summary>
        private float fScreenTimer;
        private float fWallLeftXAxis;
        private float fWallRightXAxis;
        /// <summary>
        /// Time since both fighters reached their places. It is never reset, not even by
        /// setValueBack, so once it passes 0.01 s it no longer holds the banner back and the banner
        /// moves on every call.
        /// </summary>
        private float fKickOffFontTimer = 0;
        /// <summary>
        /// Seconds since a winner was set. Draw shows both fighters while it is below 1, and only
        /// the winner's ball image after that.
        /// </summary>
        private float fHitTimer;
        /// <summary>
        /// Seconds the ball image has been shown. Once it passes 2, the update ends the kickoff.
        /// </summary>
        private float fBallHitTimer;

        /// <summary>
        /// Milliseconds counted toward the next countdown step.
        /// </summary>
        private int iNumberBlendingCounter;

        /// <summary>
        /// 0 while undecided, otherwise the winning player, 1 or 2. The first value written sticks,
        /// because both updates write it only while it is 0.
        /// </summary>
        private short sPlayerWin;

        private bool bKickOffPlayer1Win;
        private bool bKickOffPlayer2Win;
        /// <summary>
        /// Set once the banner is in place. This ends the intro, and from then on the countdown and
        /// button stages run.
        /// </summary>
        private bool bCharAndPlayerShowed;
        /// <summary>
        /// Ensures the strong rumble, and in two-player mode the punch sound, start only once per
        /// win.
        /// </summary>
        private bool bHitVibration;

        /// <summary>
        /// Seconds the single-player prompt has been open. It is compared with the opponent's
        /// latency from the global variables.
        /// </summary>
        private float fAITimer = 0.0f;

        /// <summary>
        /// Limits the extra beep and the voice line to the first completed countdown second.
        /// </summary>
        private bool bGetReadyFightVoive = false;

        /// <summary>
        /// Play-once guard for the background sound started when the right fighter arrives.
        /// </summary>
        private bool bPlayBackgroundSound = false;

        /// <summary>
        /// Play-once guard for the door sound played on the first intro frame.
        /// </summary>
        private bool bPlayDoorSound = false;

        private Color cWhite = Color.White;

        private ISoundManager iSoundManager;

        private SpriteFont spriteFontKickOff;
        private SpriteFont spriteFontNumbers;

        private IGlobalVariable iGlobalVariable;

        /// <summary>
        /// The instance created in the constructor is replaced by a time-seeded one before any
        /// number is drawn from it.
        /// </summary>
        private System.Random randomCounter;

        private SpriteBatch spriteBatch;

        /// <summary>
        /// A texture together with its mirroring and drawing Y. As a struct it is copied on
        /// assignment. Changing sprEffect or iYAxis on t2dPlayer1 or t2dPlayer2 never alters source
        /// entries such as PunchRed, and each new assignment from a source brings that source's own
        /// two values back.
        /// </summary>
        private struct GladiatorTexture
        {
            public Texture2D t2dTexture;
            public SpriteEffects sprEffect;
            public int iYAxis;
        }

        /// <summary>
        /// Poses currently drawn for each fighter. Update and Draw replace them with copies of the
        /// stand, punch, hit and ball entries below.
        /// </summary>
        private GladiatorTexture t2dPlayer1; 
        private GladiatorTexture t2dPlayer2;

        private Texture2D t2DWallLeft;
        private Texture2D t2DWallRight;

        private Texture2D t2DAButton;
        private Texture2D t2DBButton;
        private Texture2D t2DXButton;
        private Texture2D t2DYButton;

        private Texture2D t2DCount1;
        private Texture2D t2DCount2;
        private Texture2D t2DCount3;

        private Texture2D t2DKickOffText;

        //Balls
        private GladiatorTexture BallBlau = new GladiatorTexture();
        /// <summary>
        /// The constructor fills in only t2dTexture for every pose entry, so each stored entry
        /// keeps sprEffect at None and iYAxis at 0. Only the copies in t2dPlayer1 and t2dPlayer2
        /// get other values.
        /// </summary>
        private GladiatorTexture BallGelb = new GladiatorTexture();
        private GladiatorTexture BallGreen = new GladiatorTexture();
        private GladiatorTexture BallRed = new GladiatorTexture();

        //Schlag Textturen
        private GladiatorTexture PunchBlue = new GladiatorTexture();
        private GladiatorTexture PunchYellow = new GladiatorTexture();
        private GladiatorTexture PunchGreen = new GladiatorTexture();
        private GladiatorTexture PunchRed = new GladiatorTexture();

        //Stand Textturen
        private GladiatorTexture StandBlue = new GladiatorTexture();
        private GladiatorTexture StandYellow = new GladiatorTexture();
        private GladiatorTexture StandGreen = new GladiatorTexture();
        private GladiatorTexture StandRot = new GladiatorTexture();

        //Treffer Textturen
        private GladiatorTexture HitBlue = new GladiatorTexture();
        private GladiatorTexture HitYellow = new GladiatorTexture();
        private GladiatorTexture HitGreen = new GladiatorTexture();
        private GladiatorTexture HitRed = new GladiatorTexture();

        private IInput iInput;

        #endregion Variablen

        #region KickOff Constructor

        /// <summary>
        /// Fetches the sound, input and global-variable services from the game's service container,
        /// and loads every texture and both fonts through the game's content manager. It then
        /// places fighters, doors and banner at their off-screen starting points. The services are
        /// fetched only here, so they must be registered before a KickOff is built.
        /// </summary>
        public KickOff(Game game)
        {
            this.iSoundManager = ((ISoundManager)game.Services.GetService(typeof(ISoundManager)));

            this.randomCounter = new System.Random(200);

            this.iInput = (IInput)game.Services.GetService(typeof(IInput));

            this.iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));

            this.BallBlau.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_blau");
            this.BallGelb.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_yellow");
            this.BallGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_green");
            this.BallRed.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_red");

            this.PunchBlue.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_blue");
            this.PunchYellow.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_yellow");
            this.PunchGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_green");
            this.PunchRed.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_red");

            this.StandBlue.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_blue");
            this.StandYellow.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_yellow");
            this.StandGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_green");
            this.StandRot.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_red");

            this.HitBlue.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_blue");
            this.HitYellow.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_yellow");
            this.HitGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_green");
            this.HitRed.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_red");

            this.t2DCount1 = game.Content.Load<Texture2D>("Screens\\KickOff\\Count1");
            this.t2DCount2 = game.Content.Load<Texture2D>("Screens\\KickOff\\Count2");
            this.t2DCount3 = game.Content.Load<Texture2D>("Screens\\KickOff\\Count3");
            this.t2DWallLeft = game.Content.Load<Texture2D>("Screens\\KickOff\\Tex_door_left_BG");
            this.t2DWallRight = game.Content.Load<Texture2D>("Screens\\KickOff\\Tex_door_right_BG");

            // Same start values that setValueBack restores. The intro moves from these toward
            // fixed end points.
            this.fPlayer1StandXAxis = -760;
            this.fPlayer2StandXAxis = 1920;
            this.fKickOffFontYAxis = -200;
            this.fScreenTimer = 0;

            this.t2DAButton = game.Content.Load<Texture2D>("Screens\\KickOff\\a");
            this.t2DBButton = game.Content.Load<Texture2D>("Screens\\KickOff\\b");
            this.t2DXButton = game.Content.Load<Texture2D>("Screens\\KickOff\\x");
            this.t2DYButton = game.Content.Load<Texture2D>("Screens\\KickOff\\y");

            this.fWallLeftXAxis = -1155;
            this.fWallRightXAxis = 1920;

            this.spriteFontKickOff = game.Content.Load<SpriteFont>("Fonts\\Decrepit96");
            this.spriteFontNumbers = game.Content.Load<SpriteFont>("Fonts\\Decrepit120");

            //Standurm
            this.t2dPlayer1 = this.StandBlue;

            // Player 1 is mirrored so the two stand poses face each other. These blue and yellow
            // defaults are replaced by the chosen characters' poses on the first Draw.
            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
            this.t2dPlayer1.iYAxis = 239;

            this.t2dPlayer2 = this.StandYellow;

            this.t2dPlayer2.iYAxis = 239;

            this.t2DKickOffText = game.Content.Load<Texture2D>("Screens\\KickOff\\kickoff");

            // Sprite batch created and used only by this class, in Draw.
            this.spriteBatch = new SpriteBatch(game.GraphicsDevice);
        }

        #endregion KickOff Constructor

        #region CheckInput

        /// <summary>
        /// Reads one controller and returns 0 when none of A, X, Y or B is active, 1 when the
        /// active button matches sKickOffButton, and 2 when it does not. The buttons are tested in
        /// the order A, X, Y, B and only the first active one counts. For example, with X as the
        /// prompt, holding A together with X returns 2.
        /// </summary>
        private short CheckInput(eController playerIndex)
        {
            // Must come first, because it selects which controller the button properties below
            // report on.
            this.iInput.AsignePlayerIndex(playerIndex);

            if (iInput.BButtonAActivate)
            {
                if (this.sKickOffButton == 0)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (iInput.BButtonXActivate)
            {
                if (this.sKickOffButton == 1)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (iInput.BButtonYActivate)
            {
                if (this.sKickOffButton == 2)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (iInput.BButtonBActivate)
            {
                if (this.sKickOffButton == 3)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }

            return 0;
        }

        #endregion

        /// <summary>
        /// Runs once when the winner is returned. It deactivates the kickoff so Update and Draw
        /// become no-ops, hands the sound manager back to the running game, and puts the fighters,
        /// doors, banner, timers, button and winner back to their starting values.
        /// bLoadPlayerCharDecision is set so the next Draw picks the stand textures again.
        /// </summary>
        private void setValueBack()
        {
            this.bGCCollect = true;
            this.bGetReadyFightVoive = false;

            // Undoes the GameIsRunning(false) call that each active update makes.
            this.iSoundManager.GameIsRunning(true);
            this.bPlayBackgroundSound = false;

            this.bActive = false;
            this.bLoadPlayerCharDecision = true;
            this.fPlayer1StandXAxis = -760;
            this.fPlayer2StandXAxis = 1920;
            this.fKickOffFontYAxis = -200;
            this.fScreenTimer = 0;
            this.fWallLeftXAxis = -1155;
            this.fWallRightXAxis = 1920;
            this.fHitTimer = 0;
            this.fBallHitTimer = 0;
            this.bButtonGenerated = true;
            this.sPlayerWin = 0;
            // bNumberBlending ends false and iKickOffNumber stays at 0, so if the kickoff is
            // activated again it goes from the intro straight to the button prompt without a
            // countdown.
            this.bNumberBlending = false;

            this.bCharAndPlayerShowed = false;
            // Stand height restored here as well; Draw sets it again when it reloads the stand
            // poses.
            this.t2dPlayer1.iYAxis = 239;
            this.t2dPlayer2.iYAxis = 239;

            this.bHitVibration = false;

            this.fAITimer = 0.0f;

            this.bPlayDoorSound = false;

        }

        #region KickOff Update

        /// <summary>
        /// Two-controller update, called once per frame. It runs the intro slide, then the
        /// countdown, then the button race and win animation, and bCharAndPlayerShowed and
        /// bNumberBlending decide which stage runs. The fighters' characters are read from the
        /// global variable service. It returns 1 or 2 on the frame the kickoff finishes, and 0
        /// otherwise.
        /// </summary>
        internal short Update(Microsoft.Xna.Framework.GameTime gameTime, ref double dFrameLockerUpdate, eController playerIndex1, eController playerIndex2, short sPlayer1Char, short sPlayer2Char)
        {
            if (this.bActive)
            {
                // Tells the sound manager the game is not running, on every active frame.
                // setValueBack sets it to running again.
                this.iSoundManager.GameIsRunning(false);

                if (!this.bCharAndPlayerShowed)
                {
                    this.fScreenTimer = this.fScreenTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // The door sound starts once, on the first intro frame. It is stopped when the
                    // right fighter arrives.
                    if(!this.bPlayDoorSound)
                    {
                        this.bPlayDoorSound = true;

                        this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_BackgroundDoorclose);
                    }

                    // Both pads rumble for the whole slide. They are switched off again once both
                    // fighters are in place.
                    this.iInput.SetControllerVibration(playerIndex1, 0.7f, 0.1f);
                    this.iInput.SetControllerVibration(playerIndex2, 0.7f, 0.1f);

                    // Any frame longer than 0.01 s, such as 1/60 s, makes exactly one step, so the
                    // slide speed is set per frame and not per second.
                    if (fScreenTimer > 0.01)
                    {
                        fScreenTimer = 0.0f;

                        // Player 1 climbs by 8.82 per step. From -760 it reaches 122 after 100
                        // steps, which is past 115, so the next step clamps it to 115 and puts the
                        // left door at 0. By then the door is at -1155 + 100 × 11.50 = -5.
                        if (this.fPlayer1StandXAxis < 115)
                        {
                            this.fPlayer1StandXAxis += 8.82f;
                            this.fWallLeftXAxis += 11.50f;
                        }
                        else
                        {
                            this.fPlayer1StandXAxis = 115;
                            this.fWallLeftXAxis = 0;
                        }

                        // Player 2 falls by 8.82 per step. From 1920 it reaches about 1055.6 after
                        // 98 steps, so the next step clamps it to 1057 and the right door, then
                        // near 839.1, to 840.
                        if (this.fPlayer2StandXAxis > 1057)
                        {
                            this.fPlayer2StandXAxis -= 8.82f;
                            this.fWallRightXAxis -= 11.03f;
                        }
                        else
                        {
                            this.fPlayer2StandXAxis = 1057;
                            this.fWallRightXAxis = 840;

                            // When player 2 arrives, the door sound is stopped and the background
                            // sound starts. The guard keeps this from repeating on later clamped
                            // steps.
                            if (!this.bPlayBackgroundSound)
                            {
                                this.bPlayBackgroundSound = true;

                                this.iSoundManager.StopSfx("SelbeNor_BackgroundDoorclose");

                                this.iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Background);
                            }
                        }
                    }
                    // Exact float comparison works here because the clamp branches assign these
                    // exact literals. Only the clamped values 115 and 1057 match, so the banner
                    // waits for both fighters.
                    if (this.fPlayer2StandXAxis == 1057 && this.fPlayer1StandXAxis == 115)
                    {
                        this.iInput.SetControllerVibration(playerIndex1, 0.0f, 0.1f);
                        this.iInput.SetControllerVibration(playerIndex2, 0.0f, 0.1f);

                        fKickOffFontTimer = fKickOffFontTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (fKickOffFontTimer > 0.01)
                        {
                            this.fKickOffFontYAxis += 8.82f;

                            // The banner moves 8.82 per call from -200. After 31 moves it is at
                            // about 73.4, which is past 68, so it is clamped to 68 and the intro
                            // ends.
                            if (this.fKickOffFontYAxis > 68)
                            {
                                this.bCharAndPlayerShowed = true;
                                this.fKickOffFontYAxis = 68;
                            }
                        }
                    }

                    // The caller's dFrameLockerUpdate is set to 0 on each intro frame, and the
                    // later stages do the same.
                    dFrameLockerUpdate = 0.0f;

                    return 0;
                }

                // Button stage once the countdown is over; the else branch runs the countdown.
                // bNumberBlending starts true, so on the first kickoff the countdown comes right
                // after the intro.
                if (this.bNumberBlending == false)
                {
                    if (this.bButtonGenerated)
                    {
                        // Reseeded from the real-time ticks, cast to Int32, so the prompt is not
                        // the same each run.
                        this.randomCounter = new Random((Int32)gameTime.ElapsedRealTime.Ticks);

                        // Next(-1, 101) yields -1 to 100. The chain maps -1..25 to A (27 values),
                        // 26..50 to X, 51..75 to Y and 76..100 to B (25 values each).
                        this.sKickOffButton = (short)this.randomCounter.Next(-1, 101);

                        if (this.sKickOffButton < 26)
                        {
                            this.sKickOffButton = 0;
                        }
                        else if (this.sKickOffButton > 25 && this.sKickOffButton < 51)
                        {
                            this.sKickOffButton = 1;
                        }
                        else if (this.sKickOffButton > 50 && this.sKickOffButton < 76)
                        {
                            this.sKickOffButton = 2;
                        }
                        else if (this.sKickOffButton > 75)
                        {
                            this.sKickOffButton = 3;
                        }

                        // The button is picked only once per kickoff, because this flag is cleared
                        // here and set again only by setValueBack.
                        this.bButtonGenerated = false;
                    }

                    if (this.bActive)
                    {
                        short sPlayer1Result = 0;
                        short sPlayer2Result = 0;

                        // Player 1 is checked first, and sPlayerWin is written only while it is 0.
                        // So if both press the right button on the same frame, player 1 wins.
                        if ((sPlayer1Result = this.CheckInput(playerIndex1)) != 0)
                        {
                            if (this.sPlayerWin == 0)
                            {
                                if (sPlayer1Result == 1)
                                {
                                    this.sPlayerWin = 1;
                                }
                                else
                                {
                                    this.sPlayerWin = 2;
                                }
                            }
                        }

                        // A result of 2 means a wrong button, which gives the win to player 1. A
                        // press by player 2 after player 1 already decided the round changes
                        // nothing.
                        if ((sPlayer2Result = this.CheckInput(playerIndex2)) != 0)
                        {
                            if (this.sPlayerWin == 0)
                            {
                                if (sPlayer2Result == 1)
                                {
                                    this.sPlayerWin = 2;
                                }
                                else
                                {
                                    this.sPlayerWin = 1;
                                }
                            }
                        }

                        dFrameLockerUpdate = 0.0f;
                    }
                }
                else
                {
                    // Adds the millisecond part of the frame time. At 1/60 s that is 16 per frame,
                    // so 63 frames reach 1008, which is past 999. The counter then restarts at 0
                    // and the extra 8 ms are dropped.
                    this.iNumberBlendingCounter += gameTime.ElapsedGameTime.Milliseconds;

                    if (this.iNumberBlendingCounter > 999)
                    {
                        // On the first completed second only, a beep and the voice line play. The
                        // guard is cleared again by setValueBack.
                        if (!this.bGetReadyFightVoive)
                        {
                            this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Beep, false);
                            
                            this.bGetReadyFightVoive = true;

                            this.iSoundManager.PlaySfxWithoutCue(AudioFile.Ingame_getreadyfight);
                        }

                        this.iNumberBlendingCounter = 0;

                        this.iKickOffNumber = this.iKickOffNumber - 1;
                    }

                    // After three decrements the count is 0, which opens the button stage on the
                    // next frame.
                    if (this.iKickOffNumber == 0)
                    {
                        this.bNumberBlending = false;
                    }

                    dFrameLockerUpdate = 0.0f;
                }

                // Player 1 won. This block runs on every frame of the win animation and keeps
                // re-applying the punch pose for player 1 and the hit pose for player 2 at fixed
                // places.
                if (this.sPlayerWin == 1)
                {
                    //zeit für treffer animation
                    this.fHitTimer = this.fHitTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (!bHitVibration)
                    {
                        this.bHitVibration = true;
                        // Sound and a strong rumble on both pads start once, on the first win
                        // frame.
                        this.iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                        this.iInput.SetControllerVibration(playerIndex1, 0.9f, 0.2f);
                        this.iInput.SetControllerVibration(playerIndex2, 0.9f, 0.2f);
                    }

                    // Set before the switch, so player 1 stays mirrored even if its character
                    // matches no case and the previous texture is kept.
                    this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer1 = this.PunchRed;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer1 = this.PunchBlue;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer1 = this.PunchGreen;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer1 = this.PunchYellow;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                    }
                    // Player 2 is shown hit at X 1072 and, lower than when standing, at Y 286, and
                    // mirrored.
                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer2 = this.HitRed;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;
                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer2 = this.HitBlue;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;
                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer2 = this.HitGreen;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;
                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer2 = this.HitYellow;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;
                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                    }
                }
                // Player 2 won. This mirrors the block above: player 1 is shown hit at X 99, Y
                // 286, and player 2 punches from X 730.
                if (this.sPlayerWin == 2)
                {
                    //zeit für treffer animation
                    this.fHitTimer = this.fHitTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (!bHitVibration)
                    {
                        this.bHitVibration = true;
                        this.iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                        this.iInput.SetControllerVibration(playerIndex1, 0.9f, 0.2f);
                        this.iInput.SetControllerVibration(playerIndex2, 0.9f, 0.2f);
                    }

                    // The hit copies for player 1 take their sprEffect from the source entry,
                    // which is None, so this pose is not mirrored.
                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer1 = this.HitRed;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer1 = this.HitBlue;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer1 = this.HitGreen;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer1 = this.HitYellow;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                    }
                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer2 = this.PunchRed;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer2 = this.PunchBlue;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer2 = this.PunchGreen;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer2 = this.PunchYellow;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;
                    
                    }
                }

                // After one second of punch and hit, the winner's pose becomes the ball image.
                // This assignment comes after the pose switches above in the same call, so the
                // ball copy is what Draw sees.
                if (fHitTimer > 1.0f)
                {
                    this.fBallHitTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (this.sPlayerWin == 1)
                    {
                        switch (this.iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                        {
                            case (short)eChar.Rot:

                                this.t2dPlayer1 = this.BallRed;

                                break;
                            case (short)eChar.Blau:

                                this.t2dPlayer1 = this.BallBlau;

                                break;
                            case (short)eChar.Gruen:

                                this.t2dPlayer1 = this.BallGreen;

                                break;
                            case (short)eChar.Gelb:

                                this.t2dPlayer1 = this.BallGelb;

                                break;
                        }
                    }
                    else if (this.sPlayerWin == 2)
                    {
                        switch (this.iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                        {
                            case (short)eChar.Rot:

                                this.t2dPlayer2 = this.BallRed;

                                break;
                            case (short)eChar.Blau:

                                this.t2dPlayer2 =this.BallBlau;

                                break;
                            case (short)eChar.Gruen:

                                this.t2dPlayer2 = this.BallGreen;

                                break;
                            case (short)eChar.Gelb:

                                this.t2dPlayer2 = this.BallGelb;

                                break;
                        }
                    }

                    if (this.fBallHitTimer > 1.0f && this.bGCCollect)
                    {
                        bGCCollect = false;
                    }

                    // After two more seconds, both rumbles stop, the state is reset and the winner
                    // is returned. The kickoff therefore ends about three seconds after the
                    // decisive press.
                    if (this.fBallHitTimer > 2.0f)
                    {
                        if (this.sPlayerWin == 1)
                        {
                            this.iInput.SetControllerVibration(playerIndex1, 0.0f, 0.0f);
                            this.iInput.SetControllerVibration(playerIndex2, 0.0f, 0.0f);

                            this.sPlayerWin = 1;

                            this.setValueBack();

                            return 1;
                        }
                        else
                        {
                            this.iInput.SetControllerVibration(playerIndex1, 0.0f, 0.0f);
                            this.iInput.SetControllerVibration(playerIndex2, 0.0f, 0.0f);

                            this.sPlayerWin = 2;

                            this.setValueBack();

                            return 2;
                        }
                    }
                }
            }

            // Reached while inactive or while the win animation is still running.
            return 0;
        }

        /// <summary>
        /// Single-controller update for play against a computer opponent, with the same stages and
        /// timings as Update. It rumbles only playerIndex1, and while no winner is set it awards
        /// the round to player 2 once fAITimer passes fAIKickOffLatency from the global variables.
        /// It plays the punch sound at the moment the winner is decided, not at the first win
        /// frame.
        /// </summary>
        internal short UpdateSinglePlayer(ref Microsoft.Xna.Framework.GameTime gameTime, ref double dFrameLockerUpdate, eController playerIndex1, short sPlayer1Char, short sPlayer2Char)
        {
            if (this.bActive)
            {
                this.iSoundManager.GameIsRunning(false);

                if (!this.bCharAndPlayerShowed)
                {
                    this.fScreenTimer = this.fScreenTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;


                    if (!this.bPlayDoorSound)
                    {
                        this.bPlayDoorSound = true;

                        this.iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_BackgroundDoorclose);
                    }

                    // Only the human player's pad rumbles during the slide.
                    this.iInput.SetControllerVibration(playerIndex1, 0.7f, 0.1f);

                    if (fScreenTimer > 0.01)
                    {
                        fScreenTimer = 0.0f;

                        if (this.fPlayer1StandXAxis < 115)
                        {
                            this.fPlayer1StandXAxis += 8.82f;
                            this.fWallLeftXAxis += 11.50f;
                        }
                        else
                        {
                            this.fPlayer1StandXAxis = 115;
                            this.fWallLeftXAxis = 0;
                        }

                        if (this.fPlayer2StandXAxis > 1057)
                        {
                            this.fPlayer2StandXAxis -= 8.82f;
                            this.fWallRightXAxis -= 11.03f;
                        }
                        else
                        {
                            this.fPlayer2StandXAxis = 1057;
                            this.fWallRightXAxis = 840;

                            if (!this.bPlayBackgroundSound)
                            {
                                this.bPlayBackgroundSound = true;
                                
                                this.iSoundManager.StopSfx("SelbeNor_BackgroundDoorclose");
                                
                                // Here the background sound is started with PlaySfx and looping
                                // off, where the two-player update uses PlaySfxWithoutCue.
                                this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Background, false);
                            }
                        }



                    }
                    if (this.fPlayer2StandXAxis == 1057 && this.fPlayer1StandXAxis == 115)
                    {
                        this.iInput.SetControllerVibration(playerIndex1, 0.0f, 0.1f);

                        fKickOffFontTimer = fKickOffFontTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (fKickOffFontTimer > 0.01)
                        {
                            this.fKickOffFontYAxis += 8.82f;

                            if (this.fKickOffFontYAxis > 68)
                            {
                                this.bCharAndPlayerShowed = true;
                                this.fKickOffFontYAxis = 68;
                            }
                        }
                    }

                    dFrameLockerUpdate = 0.0f;

                    return 0;
                }

                // Same stage order as Update: after the intro comes the countdown, then the button
                // prompt and the opponent timer.
                if (this.bNumberBlending == false)
                {
                    if (this.bButtonGenerated)
                    {
                        this.randomCounter = new Random((Int32)gameTime.ElapsedRealTime.Ticks);

                        this.sKickOffButton = (short)this.randomCounter.Next(-1, 101);

                        if (this.sKickOffButton < 26)
                        {
                            this.sKickOffButton = 0;
                        }
                        else if (this.sKickOffButton > 25 && this.sKickOffButton < 51)
                        {
                            this.sKickOffButton = 1;
                        }
                        else if (this.sKickOffButton > 50 && this.sKickOffButton < 76)
                        {
                            this.sKickOffButton = 2;
                        }
                        else if (this.sKickOffButton > 75)
                        {
                            this.sKickOffButton = 3;
                        }

                        this.bButtonGenerated = false;
                    }

                    if (this.bActive)
                    {
                        short sPlayer1Result = 0;

                        // The opponent's timer runs only in the button stage, which starts after
                        // the countdown. For example, with a latency of 0.5 the player has about
                        // half a second after the prompt appears to press it.
                        if (this.sPlayerWin == 0)
                        {
                            this.fAITimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                            if (this.fAITimer > this.iGlobalVariable.GetGlobalVariable().fAIKickOffLatency)
                            {
                                this.sPlayerWin = 2;
                                this.iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                            }                            
                        }

                        // The human press is read after the opponent's timer. If the latency is
                        // passed on the same frame as a correct press, player 2 has already won
                        // and the press is ignored.
                        if ((sPlayer1Result = this.CheckInput(playerIndex1)) != 0)
                        {
                            if (this.sPlayerWin == 0)
                            {
                                if (sPlayer1Result == 1)
                                {
                                    this.sPlayerWin = 1;
                                    this.iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                                }
                                else
                                {
                                    // A wrong button gives the round to the opponent straight
                                    // away, with the same punch sound.
                                    this.iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                                    this.sPlayerWin = 2;
                                }
                            }
                        }



                        dFrameLockerUpdate = 0.0f;
                    }
                }
                else
                {
                    this.iNumberBlendingCounter += gameTime.ElapsedGameTime.Milliseconds;

                    // Here the beep is requested on every countdown frame, and not only once per
                    // second.
                    this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Beep, false);

                    if (this.iNumberBlendingCounter > 999)
                    {
                        if (!this.bGetReadyFightVoive)
                        {
                            // On the first completed second the beep is stopped and started again,
                            // and the voice line plays once.
                            this.iSoundManager.StopSfx("SelbeNor_Beep");
                            this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Beep, false);

                            this.bGetReadyFightVoive = true;

                            this.iSoundManager.PlaySfxWithoutCue(AudioFile.Ingame_getreadyfight);
                        }

                        
                        this.iNumberBlendingCounter = 0;

                        this.iKickOffNumber = this.iKickOffNumber - 1;
                    }

                    if (this.iKickOffNumber == 0)
                    {
                        this.bNumberBlending = false;
                    }

                    dFrameLockerUpdate = 0.0f;
                }

                if (this.sPlayerWin == 1)
                {
                    //zeit für treffer animation
                    this.fHitTimer = this.fHitTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // Only the human pad gets the strong rumble. The punch sound was already
                    // played when the winner was set.
                    if (!bHitVibration)
                    {
                        this.bHitVibration = true;
                        this.iInput.SetControllerVibration(playerIndex1, 0.9f, 0.2f);
                    }

                    this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer1 = this.PunchRed;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer1 = this.PunchBlue;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;


                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer1 = this.PunchGreen;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;


                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer1 = this.PunchYellow;
                            this.fPlayer1StandXAxis = 458;
                            this.t2dPlayer1.iYAxis = 239;
                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;


                            break;
                    }
                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer2 = this.HitRed;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;

                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer2 = this.HitBlue;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;

                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer2 = this.HitGreen;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;

                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer2 = this.HitYellow;
                            this.fPlayer2StandXAxis = 1072;
                            this.t2dPlayer2.iYAxis = 286;

                            this.t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                    }
                }
                if (this.sPlayerWin == 2)
                {
                    //zeit für treffer animation
                    this.fHitTimer = this.fHitTimer + (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (!bHitVibration)
                    {
                        this.bHitVibration = true;
                        this.iInput.SetControllerVibration(playerIndex1, 0.9f, 0.2f);
                    }

                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer1 = this.HitRed;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer1 = this.HitBlue;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer1 = this.HitGreen;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer1 = this.HitYellow;
                            this.fPlayer1StandXAxis = 99;
                            this.t2dPlayer1.iYAxis = 286;

                            break;
                    }
                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer2 = this.PunchRed;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer2 = this.PunchBlue;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer2 = this.PunchGreen;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer2 = this.PunchYellow;
                            this.fPlayer2StandXAxis = 730;
                            this.t2dPlayer2.iYAxis = 239;

                            break;

                    }
                }

                // Ball phase, as in Update: one second after the decisive press the winner's pose
                // becomes the ball image, and two seconds later the kickoff ends.
                if (fHitTimer > 1.0f)
                {
                    this.fBallHitTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (this.sPlayerWin == 1)
                    {
                        switch (this.iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                        {
                            case (short)eChar.Rot:

                                this.t2dPlayer1 = this.BallRed;

                                break;
                            case (short)eChar.Blau:

                                this.t2dPlayer1 = this.BallBlau;

                                break;
                            case (short)eChar.Gruen:

                                this.t2dPlayer1 = this.BallGreen;

                                break;
                            case (short)eChar.Gelb:

                                this.t2dPlayer1 = this.BallGelb;

                                break;
                        }
                    }
                    else if (this.sPlayerWin == 2)
                    {
                        switch (this.iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                        {
                            case (short)eChar.Rot:

                                this.t2dPlayer2 = this.BallRed;

                                break;
                            case (short)eChar.Blau:

                                this.t2dPlayer2 = this.BallBlau;

                                break;
                            case (short)eChar.Gruen:

                                this.t2dPlayer2 = this.BallGreen;

                                break;
                            case (short)eChar.Gelb:

                                this.t2dPlayer2 = this.BallGelb;

                                break;
                        }
                    }

                    if (this.fBallHitTimer > 1.0f && this.bGCCollect)
                    {
                        bGCCollect = false;
                    }

                    // Stops the single pad's rumble, resets the state and returns the winner. The
                    // opponent's win returns 2.
                    if (this.fBallHitTimer > 2.0f)
                    {
                        if (this.sPlayerWin == 1)
                        {
                            this.iInput.SetControllerVibration(playerIndex1, 0.0f, 0.0f);
                            
                            this.sPlayerWin = 1;

                            this.setValueBack();

                            return 1;
                        }
                        else
                        {
                            this.iInput.SetControllerVibration(playerIndex1, 0.0f, 0.0f);
                            
                            this.sPlayerWin = 2;

                            this.setValueBack();

                            return 2;
                        }
                    }
                }
            }

            // Reached while inactive or while the win animation is still running.
            return 0;
        }

        #endregion KickOff Update

        #region KickOff Draw

        /// <summary>
        /// Renders the current state in one sprite batch pass. The order is the doors, then the
        /// fighters or the winner's ball, then the banner, then either the prompt button or the
        /// countdown digit. It only reads state, except for the one-time stand pose load, so its
        /// picture follows whichever update ran before it.
        /// </summary>
        internal void Draw()
        {
            if (this.bActive)
            {
                // Runs on the first Draw of each kickoff, since setValueBack sets the flag again.
                // Player 1's stand copy is mirrored, and player 2's keeps the source's None.
                if (this.bLoadPlayerCharDecision)
                {
                    this.bLoadPlayerCharDecision = false;

                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer1 = this.StandRot;

                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;


                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer1 = this.StandBlue;

                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;


                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer1 = this.StandGreen;

                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer1 = this.StandYellow;

                            this.t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;

                            break;
                    }
                    switch (this.iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case (short)eChar.Rot:

                            this.t2dPlayer2 = this.StandRot;

                            break;
                        case (short)eChar.Blau:

                            this.t2dPlayer2 = this.StandBlue;

                            break;
                        case (short)eChar.Gruen:

                            this.t2dPlayer2 = this.StandGreen;

                            break;
                        case (short)eChar.Gelb:

                            this.t2dPlayer2 = this.StandYellow;

                            break;
                    }

                    // Both stand poses are drawn at Y 239, the height the punch poses use too.
                    this.t2dPlayer1.iYAxis = 239;
                    this.t2dPlayer2.iYAxis = 239;
                }
             
                // The right door texture is drawn at the right-side offset and the left door
                // texture at the left-side offset.
                this.vWallRightVector.X = this.fWallRightXAxis;
                this.vWallLeftVector.X = this.fWallLeftXAxis;

                // At the 640x576 setting, every position and size is scaled to a third. For
                // example, the right door at X 840 lands at about 280. SaveState makes the batch
                // restore the device state when it ends.
                if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
                {
                    this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred,
                                          SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1.0f));
                }
                else
                {
                    this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred,
                                          SaveStateMode.SaveState);
                }

                // The doors are drawn first, so fighters, banner and prompts appear on top of
                // them.
                this.spriteBatch.Draw(t2DWallRight, this.vWallRightVector, this.cWhite);
                this.spriteBatch.Draw(t2DWallLeft, this.vWallLeftVector, this.cWhite);

                // For the first second after a win, and before any win, both fighters are drawn at
                // their current X and pose Y, sized to their textures.
                if (this.fHitTimer < 1)
                {
                    this.rPlayer1Stand.X = (Int32)this.fPlayer1StandXAxis;
                    this.rPlayer1Stand.Y = this.t2dPlayer1.iYAxis;
                    this.rPlayer1Stand.Width = this.t2dPlayer1.t2dTexture.Width;
                    this.rPlayer1Stand.Height = this.t2dPlayer1.t2dTexture.Height;

                    this.rPlayer2Stand.X = (Int32)this.fPlayer2StandXAxis;
                    this.rPlayer2Stand.Y = this.t2dPlayer2.iYAxis;
                    this.rPlayer2Stand.Width = this.t2dPlayer2.t2dTexture.Width;
                    this.rPlayer2Stand.Height = this.t2dPlayer2.t2dTexture.Height;

                    this.spriteBatch.Draw(this.t2dPlayer1.t2dTexture, this.rPlayer1Stand, null, this.cWhite, 0.0f, Vector2.Zero, this.t2dPlayer1.sprEffect, 0.0f);
                    this.spriteBatch.Draw(this.t2dPlayer2.t2dTexture, this.rPlayer2Stand, null, this.cWhite, 0.0f, Vector2.Zero, this.t2dPlayer2.sprEffect, 0.0f);
                }
                else if(this.sPlayerWin == 1)
                {
                    // Only the winner's ball image is drawn, at a fixed spot. iYAxis and the
                    // fighter X are ignored here.
                    this.rPlayer1Ball.X = 602;
                    this.rPlayer1Ball.Y = 236;
                    this.rPlayer1Ball.Width = t2dPlayer1.t2dTexture.Width;
                    this.rPlayer1Ball.Height = t2dPlayer1.t2dTexture.Height;

                    this.spriteBatch.Draw(this.t2dPlayer1.t2dTexture, this.rPlayer1Ball, null, this.cWhite, 0.0f, Vector2.Zero, this.t2dPlayer1.sprEffect, 0.0f);
                }
                else if (this.sPlayerWin == 2)
                {
                    this.rPlayer2Ball.X = 602;
                    this.rPlayer2Ball.Y = 236;
                    this.rPlayer2Ball.Width = t2dPlayer2.t2dTexture.Width;
                    this.rPlayer2Ball.Height = t2dPlayer2.t2dTexture.Height;

                    this.spriteBatch.Draw(this.t2dPlayer2.t2dTexture, this.rPlayer2Ball, null, this.cWhite, 0.0f, Vector2.Zero, this.t2dPlayer2.sprEffect, 0.0f);
                }
                
                // The banner is drawn in every stage, so it stays visible at Y 68 after the intro.
                this.vt2DKickOffText.Y = this.fKickOffFontYAxis;

                this.spriteBatch.Draw(this.t2DKickOffText, this.vt2DKickOffText, this.cWhite);

                // The prompt is shown only in the button stage, before anyone has won. It
                // disappears on the frame a winner is set.
                if (this.bNumberBlending == false &&this.bCharAndPlayerShowed && sPlayerWin == 0)
                {
                    if (this.sKickOffButton == 0)
                    {
                        this.spriteBatch.Draw(this.t2DAButton, vt2DButton, this.cWhite);
                    }
                    else if (this.sKickOffButton == 1)
                    {
                        this.spriteBatch.Draw(this.t2DXButton, vt2DButton, this.cWhite);
                    }
                    else if (this.sKickOffButton == 2)
                    {
                        this.spriteBatch.Draw(this.t2DYButton, vt2DButton, this.cWhite);
                    }
                    else if (this.sKickOffButton == 3)
                    {
                        this.spriteBatch.Draw(this.t2DBButton, vt2DButton, this.cWhite);
                    }
                }
                else if (this.bCharAndPlayerShowed )
                {
                    // Shows 3, 2 or 1 during the countdown. Once iKickOffNumber is 0, including
                    // during the win animation, no digit is drawn.
                    switch (this.iKickOffNumber)
                    {
                        case 1:
                           
                            this.spriteBatch.Draw(this.t2DCount1, this.vt2DCount1, this.cWhite);

                            break;
                        case 2:

                            this.spriteBatch.Draw(this.t2DCount2, this.vt2DCount2, this.cWhite);

                            break;
                        case 3:

                            this.spriteBatch.Draw(this.t2DCount3, this.vt2DCount3, this.cWhite);

                            break;
                    }
                }

                // Ends the batch that Begin opened above. Both are inside the bActive check, so
                // they always come in pairs.
                this.spriteBatch.End();
            }
        }

        #endregion KickOff Draw
    }
}
