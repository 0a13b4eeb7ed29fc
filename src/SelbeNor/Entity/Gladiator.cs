/*
 * Represents one playable figure in a ball game. It holds a skinned model with four per-player
 * body and helmet texture sets, its position, rotation and scale, and gameplay state such as ball
 * possession, item flags, health and a power bar. Each frame a caller runs one of the three input
 * handlers: it reads the gamepad, moves the figure or a laser target through the shared logic
 * object, fires the ball in a direction chosen by button and side, and then scores the shot
 * through IsAPerfectHit. Update drains the power bar while the ball is held too long, and one of
 * the Draw overloads renders the body plus the matching helmet. Tuning values, speeds and content
 * textures come from the IGlobalVariable service, so the constructors need that service registered
 * on the game. Animation is never set here and model is left null, so a caller assigns both before
 * Draw or the input handlers run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Input;

using SelbeNor.Main;
using SelbeNor.Interace;
using BravoRio.Engine.Generals;
using SelbeNor.Audio;

namespace SelbeNor.Entity
{
    /// <summary>
    /// Game state lives in public fields that the handlers and the logic object write directly. The
    /// handlers read some flags from this instance and others from their Player argument, so the
    /// two act as one only when the caller passes this same object as Player.
    /// </summary>
    public class Gladiator
    {
        #region Constants
        /// <summary>
        /// Name of the body mesh in the model. Draw renders this mesh for every player index and
        /// picks its textures by sPlayer.
        /// </summary>
        private const string mesh_gladiator = "mesh_gladiator";

        /// <summary>
        /// Effect parameter names that Draw binds on every mesh effect it renders. Each one is
        /// looked up by name and SetValue is called on the result directly, so the model's effect
        /// must declare all of them.
        /// </summary>
        private const string World = "World";
        private const string Bones = "Bones";
        private const string View = "View";
        private const string Texture = "Texture";
        /// <summary>
        /// Draw fills Texture from a col map, N_Texture from a nor map and S_Texture from a spec
        /// map of the selected set.
        /// </summary>
        private const string N_Texture = "N_Texture";
        private const string S_Texture = "S_Texture";

        /// <summary>
        /// Helmet mesh names. Draw renders each helmet only for its own sPlayer value (diko 0,
        /// nihil 1, gooze 2, isi 3) and skips it otherwise, so exactly one helmet shows when
        /// sPlayer is 0 to 3.
        /// </summary>
        private const string mesh_helmet_diko = "mesh_helmet_diko";
        private const string mesh_helmet_nihil = "mesh_helmet_nihil";
        private const string mesh_helmet_gooze = "mesh_helmet_gooze";
        private const string mesh_helmet_isi = "mesh_helmet_isi";

        /// <summary>
        /// Bound to the caller's projection matrix, or to this instance's own matrix in
        /// Draw(short).
        /// </summary>
        private const string Projection = "Projection";
        #endregion

        #region Variables
        /// <summary>
        /// Skinned model that Draw walks mesh by mesh. It is null after construction, so it must be
        /// assigned before any Draw call.
        /// </summary>
        public Model model;
        /// <summary>
        /// The handlers compare this with "Player1", "Player2" and "AI" to choose item remapping,
        /// mirrored walk clips and whether to rumble the pad. It is empty after construction.
        /// </summary>
        public string Name;
        /// <summary>
        /// World position used for the translation in Draw and as the base of the bounding box. The
        /// game logic moves it through TranslatePlayer.
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// Angles in degrees. Draw turns Y into yaw, X into pitch and Z into roll.
        /// </summary>
        public Vector3 rotation;
        public float scale;
        /// <summary>
        /// True while this figure holds the ball. It drives the perfect-hit and hot-potato timers
        /// and gates the shoot buttons, and every shot clears it.
        /// </summary>
        public bool bBallAttached;                          //COUSER
        public bool bItemCollected;                         //COUSER
        /// <summary>
        /// Set by button B when a collected item is triggered. When the laser fires, the handlers
        /// clear it together with strItemName.
        /// </summary>
        public bool bItemActivate;                          //COUSER
        public string strItemName;                          //COUSER
        /// <summary>
        /// Starts from the global sHealtBar in the gamer-index constructor and is reset to it by
        /// SetValueBack.
        /// </summary>
        public short sHealth;                               //COUSER
        /// <summary>
        /// Kept between 0 and 6 by this class. A perfect hit adds one but never goes past 6, and
        /// both a normal shot and a ball held too long in Update remove one but never go below 0.
        /// </summary>
        public short sPowerBar;                             //COUSER
        /// <summary>
        /// While true, the stick steers the laser target instead of the figure, shots and items are
        /// blocked, and the laser countdown in the handlers runs. The handlers clear it on the
        /// Player argument when the countdown ends.
        /// </summary>
        public bool bBlockControllLaser;                    //COUSER

        /// <summary>
        /// Axis-aligned box rebuilt from position only when UpdateBoundingBox runs. Moving the
        /// figure does not update it.
        /// </summary>
        public BoundingBox boundingBox;

        //LOCKER
        private bool bButtonXLocked;
        private bool bButtonYLocked;
        private bool bButtonALocked;
        private bool bButtonBLocked;

        /// <summary>
        /// Seconds the ball has been held in the current possession. The handlers add frame time
        /// while it is held and zero it otherwise, and IsAPerfectHit counts a shot fired before the
        /// global fPerfectHitTimer limit as perfect.
        /// </summary>
        private float fPerfectHitTimer;
        /// <summary>
        /// Seconds counted by Update toward the global sPerfectHitEraseTimer. Each time it passes
        /// that limit, one power-bar point is lost.
        /// </summary>
        private float fHotPotatoeTimer;

        /// <summary>
        /// Camera read only by Draw(short). The other Draw overloads take view and projection from
        /// the caller, and their parameters hide these fields.
        /// </summary>
        private Matrix cameraProjectionMatrix;
        private Matrix cameraViewMatrix;
        private Vector3 cameraPosition;
        private Vector3 cameraLookAt; 

        //COUSER
        private ISoundManager iSoundManager;
        private IGlobalVariable iGlobalVariable;
        private IInput iInput;

        //XNA
        private GameTime gt;
        /// <summary>
        /// Pad state read at the start of each input handler. Only the left stick's Y axis is taken
        /// from it; the buttons come through IInput flags.
        /// </summary>
        private GamePadState gamePadStatePlayer;

        //DIKO
        private Texture2D colMapDikoBody;
        /// <summary>
        /// Per-player texture triples for body and helmet. Only the Gladiator(Game) constructor
        /// fills them from the content manager; the gamer-index constructor leaves every one of
        /// them null.
        /// </summary>
        public Texture2D norMapDikoBody;
        public Texture2D specMapDikoBody;
        public Texture2D colMapDikoHelm;                        
        public Texture2D norMapDikoHelm;
        public Texture2D specMapDikoHelm;
        
        //NIHIL
        public Texture2D colMapNihilBody;
        public Texture2D norMapNihilBody;
        public Texture2D specMapNihilBody;
        public Texture2D colMapNihilHelm;
        public Texture2D norMapNihilHelm;
        public Texture2D specMapNihilHelm;
        
        //ISI
        public Texture2D colMapIsiBody;
        public Texture2D norMapIsiBody;
        public Texture2D specMapIsiBody;
        public Texture2D colMapIsiHelm;
        public Texture2D norMapIsiHelm;
        public Texture2D specMapIsiHelm;

        //GOOZE
        public Texture2D colMapGoozeBody;
        public Texture2D norMapGoozeBody;
        public Texture2D specMapGoozeBody;
        public Texture2D colMapGoozeHelm;
        public Texture2D norMapGoozeHelm;
        public Texture2D specMapGoozeHelm;

        private Game game;
        private Texture2D colMap;
        private Texture2D norMap;
        private Texture2D specMap;

        /// <summary>
        /// Supplies the skin transforms that Draw binds to Bones, and receives the walk, idle,
        /// shoot and perfect-hit animation requests from the handlers and IsAPerfectHit.
        /// </summary>
        public PlayerAnimation Animation;

        /// <summary>
        /// False until the first IsAPerfectHit call. That call only arms the flag and zeroes both
        /// timers, so the opening shot of a game is never scored.
        /// </summary>
        public bool bBallGameStart;
        /// <summary>
        /// Scratch vectors that UpdateBoundingBox fills before copying them into boundingBox.
        /// </summary>
        private Vector3 vMinBoundingBox;
        private Vector3 vMaxBoundingBox;
        private Vector3 vecLightDir = new Vector3(0.0f, 50.0f, 0.0f);
        private Vector4 vecEye = new Vector4(0.0f, 0.0f, 15.0f, 0.0f);
        #endregion

        #region Properties
        public Texture2D COLMAP
        {
            set { colMap = value; }
        }

        public Texture2D NORMAP
        {
            set { norMap = value; }
        }

        public Texture2D SPECMAP
        {
            set { specMap = value; }
        }

        public Vector3 POSITION
        {
            get { return position; }
        }
        #endregion

        #region Default Values
        /// <summary>
        /// Integer overload: each coordinate is widened to float, so fractional positions need the
        /// Vector3 overload.
        /// </summary>
        public void setPosition(int x, int y, int z)
        {
            position.X = x;
            position.Y = y;
            position.Z = z;
        }

        internal void setPosition(Vector3 vector3)
        {
            position = vector3;
        }

        /// <summary>
        /// Restores round-start values: health from the global sHealtBar, no ball, no item, an
        /// empty power bar and laser control off. Position, both timers, bBallGameStart and the
        /// animation are not touched.
        /// </summary>
        public void SetValueBack()
        {
            this.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBar;
            this.bBallAttached = false;
            this.bItemCollected = false;
            this.bItemActivate = false;
            this.strItemName = "";
            this.sPowerBar = 0;
            this.bBlockControllLaser = false;
        }
        #endregion

        /// <summary>
        /// Builds the box from position and the global offsets. The left offsets are subtracted on
        /// X and Z, the right offsets are added on X, Y and Z, and the bottom sits at position.Y.
        /// The "Player1" branch and the other branch use the same offsets. Example: position (0, 0,
        /// -150) with LeftX 10, LeftZ 20, RightX 10, RightY 50 and RightZ 20 gives Min (-10, 0,
        /// -170) and Max (10, 50, -130).
        /// </summary>
        public void UpdateBoundingBox()
        {
            if (this.Name == "Player1")
            {
                vMinBoundingBox.X = this.position.X - iGlobalVariable.GetGlobalVariable().iBoundigBoxLeftX;
                vMinBoundingBox.Y = this.position.Y;
                vMinBoundingBox.Z = this.position.Z - iGlobalVariable.GetGlobalVariable().iBoundigBoxLeftZ;

                vMaxBoundingBox.X = this.position.X + iGlobalVariable.GetGlobalVariable().iBoundigBoxRightX;
                vMaxBoundingBox.Y = this.position.Y + iGlobalVariable.GetGlobalVariable().iBoundigBoxRightY;
                vMaxBoundingBox.Z = this.position.Z + iGlobalVariable.GetGlobalVariable().iBoundigBoxRightZ;

                // BoundingBox is a struct held in a field, so Min and Max are written straight
                // into the stored box that other code reads.
                this.boundingBox.Min = vMinBoundingBox;
                this.boundingBox.Max = vMaxBoundingBox;
            }
            else
            {
                vMinBoundingBox.X = this.position.X - iGlobalVariable.GetGlobalVariable().iBoundigBoxLeftX;
                vMinBoundingBox.Y = this.position.Y;
                vMinBoundingBox.Z = this.position.Z - iGlobalVariable.GetGlobalVariable().iBoundigBoxLeftZ;

                vMaxBoundingBox.X = this.position.X + iGlobalVariable.GetGlobalVariable().iBoundigBoxRightX;
                vMaxBoundingBox.Y = this.position.Y + iGlobalVariable.GetGlobalVariable().iBoundigBoxRightY;
                vMaxBoundingBox.Z = this.position.Z + iGlobalVariable.GetGlobalVariable().iBoundigBoxRightZ;

                this.boundingBox.Min = vMinBoundingBox;
                this.boundingBox.Max = vMaxBoundingBox;
            }
        }

        #region Constructor
        /// <summary>
        /// Initialisiert den Gladiator für den Local Multiplayer
        /// </summary>
        /// <param name="game"></param>
        /// <param name="iGamerIndex"></param>
        public Gladiator(Game game, int iGamerIndex)
        {
            // Every field first gets a neutral value. This constructor never loads the per-player
            // textures, so they stay null here.
            gt = null;
            colMap = null;
            norMap = null;
            specMap = null;

            this.game = null;
            colMapDikoBody = null;
            norMapDikoBody = null;
            specMapDikoBody = null;
            colMapDikoHelm = null;
            norMapDikoHelm = null;
            specMapDikoHelm = null;

            colMapNihilBody = null;
            norMapNihilBody = null;
            specMapNihilBody = null;
            colMapNihilHelm = null;
            norMapNihilHelm = null;
            specMapNihilHelm = null;

            colMapIsiBody = null;
            norMapIsiBody = null;
            specMapIsiBody = null;
            colMapIsiHelm = null;
            norMapIsiHelm = null;
            specMapIsiHelm = null;

            colMapGoozeBody = null;
            norMapGoozeBody = null;
            specMapGoozeBody = null;
            colMapGoozeHelm = null;
            norMapGoozeHelm = null;
            specMapGoozeHelm = null;

            this.bBallGameStart = false;
            this.model = null;
            this.Name = "";
            this.position = new Vector3(0, 0, 0);
            this.rotation = new Vector3(0, 0, 0);
            this.scale = 1.0f;

            this.bBallAttached = false;
            this.bItemCollected = false;
            this.bItemActivate = false;
            this.strItemName = "";
            this.sHealth = 0;
            this.sPowerBar = 0;
            this.bBlockControllLaser = false;
            
            bButtonXLocked = false;
            bButtonYLocked = false;
            bButtonALocked = false;
            bButtonBLocked = false;

            this.fPerfectHitTimer = 0;
            this.fHotPotatoeTimer = 0;

            // Fixed camera placed at (592, 561, 0) and looking toward (-395, -367, 0), down and
            // along negative X. The figures stand on the Z axis.
            this.cameraPosition = new Vector3(592, 561, 0.0f);
            this.cameraLookAt = new Vector3(-395, -367, 0.0f);

            // Getting a reference to IGlobalVariable
            this.iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            // The services are looked up on the passed game. If IGlobalVariable is missing, the
            // sHealtBar read below fails on a null reference.
            this.game = game;
            this.iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));
            this.iInput = (IInput)game.Services.GetService(typeof(IInput));

            // Health starts full from the global value, unlike the Gladiator(Game) constructor,
            // which leaves it at 0.
            this.sHealth = iGlobalVariable.GetGlobalVariable().sHealtBar;

            this.cameraViewMatrix = Matrix.CreateLookAt(this.cameraPosition, this.cameraLookAt, Vector3.Up);
            // 22-degree vertical field of view with near plane 1 and far plane 10000. The aspect
            // ratio is taken from the viewport once, at construction.
            this.cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22), game.GraphicsDevice.Viewport.AspectRatio, 1.0f, 10000.0f);

            // Gamer index 0 starts at Z = -150 and every other index at Z = +150, putting the two
            // figures on opposite sides of the origin.
            if (iGamerIndex == 0)
            {
                this.position = new Vector3(0, 0, -150);
            }
            else
            {
                this.position = new Vector3(0, 0, 150);
            }

            this.rotation = new Vector3(0, 0, 0);
            this.scale = 1.0f;

            this.cameraViewMatrix = Matrix.CreateLookAt(this.cameraPosition, this.cameraLookAt, Vector3.Up);
            this.cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22), game.GraphicsDevice.Viewport.AspectRatio, 1.0f, 10000.0f);
            
        }

        /// <summary>
        /// Initialisiert den Gladiator für den On- und Offline Multiplayer
        /// </summary>
        /// <param name="game"></param>
        public Gladiator(Game game)
        {
            // Network constructor: the same neutral defaults as the gamer-index constructor, but
            // position stays at the origin and sHealth stays 0. The texture sets are loaded at the
            // end.
            gt = null;
            colMap = null;
            norMap = null;
            specMap = null;

            this.game = null;
            colMapDikoBody = null;
            norMapDikoBody = null;
            specMapDikoBody = null;
            colMapDikoHelm = null;
            norMapDikoHelm = null;
            specMapDikoHelm = null;

            colMapNihilBody = null;
            norMapNihilBody = null;
            specMapNihilBody = null;
            colMapNihilHelm = null;
            norMapNihilHelm = null;
            specMapNihilHelm = null;

            colMapIsiBody = null;
            norMapIsiBody = null;
            specMapIsiBody = null;
            colMapIsiHelm = null;
            norMapIsiHelm = null;
            specMapIsiHelm = null;

            colMapGoozeBody = null;
            norMapGoozeBody = null;
            specMapGoozeBody = null;
            colMapGoozeHelm = null;
            norMapGoozeHelm = null;
            specMapGoozeHelm = null;

            this.bBallGameStart = false;
            this.model = null;
            this.Name = "";
            this.position = new Vector3(0, 0, 0);
            this.rotation = new Vector3(0, 0, 0);
            this.scale = 1.0f;

            this.bBallAttached = false;
            this.bItemCollected = false;
            this.bItemActivate = false;
            this.strItemName = "";
            this.sHealth = 0;
            this.sPowerBar = 0;
            this.bBlockControllLaser = false;

            this.bButtonXLocked = false;
            this.bButtonYLocked = false;
            this.bButtonALocked = false;
            this.bButtonBLocked = false;

            this.fPerfectHitTimer = 0;
            this.fHotPotatoeTimer = 0;

            this.cameraPosition = new Vector3(592, 561, 0.0f);
            this.cameraLookAt = new Vector3(-395, -367, 0.0f);

            // Getting a reference to IGlobalVariable
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            this.game = game;
            this.iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));

            this.cameraViewMatrix = Matrix.CreateLookAt(this.cameraPosition, this.cameraLookAt, Vector3.Up);
            this.cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22), game.GraphicsDevice.Viewport.AspectRatio, 1.0f, 10000.0f);
            this.iInput = (IInput)game.Services.GetService(typeof(IInput));
           

            // Body, Helme; COL, NOR, SPEC
            this.colMapDikoBody = iGlobalVariable.GetContentManager().COLREDGLADIATOR;
            this.norMapDikoBody = iGlobalVariable.GetContentManager().NORREDGLADIATOR;
            this.specMapDikoBody = iGlobalVariable.GetContentManager().SPECREDGLADIATOR;
            this.colMapDikoHelm = iGlobalVariable.GetContentManager().COLHELMREDGLADIATOR;
            this.norMapDikoHelm = iGlobalVariable.GetContentManager().NORHELMREDGLADIATOR;
            this.specMapDikoHelm = iGlobalVariable.GetContentManager().SPECHELMREDGLADIATOR;

            this.colMapNihilBody = iGlobalVariable.GetContentManager().COLBLUEGLADIATOR;
            this.norMapNihilBody = iGlobalVariable.GetContentManager().NORBLUEGLADIATOR;
            this.specMapNihilBody = iGlobalVariable.GetContentManager().SPECBLUEGLADIATOR;
            this.colMapNihilHelm = iGlobalVariable.GetContentManager().COLHELMBLUEGLADIATOR;
            this.norMapNihilHelm = iGlobalVariable.GetContentManager().NORHELMBLUEGLADIATOR;
            this.specMapNihilHelm = iGlobalVariable.GetContentManager().SPECHELMBLUEGLADIATOR;

            this.colMapIsiBody = iGlobalVariable.GetContentManager().COLYELLOWGLADIATOR;
            this.norMapIsiBody = iGlobalVariable.GetContentManager().NORYELLOWGLADIATOR;
            this.specMapIsiBody = iGlobalVariable.GetContentManager().SPECYELLOWGLADIATOR;
            this.colMapIsiHelm = iGlobalVariable.GetContentManager().COLHELMYELLOWGLADIATOR;
            this.norMapIsiHelm = iGlobalVariable.GetContentManager().NORHELMYELLOWGLADIATOR;
            this.specMapIsiHelm = iGlobalVariable.GetContentManager().SPECHELMYELLOWGLADIATOR;

            this.colMapGoozeBody = iGlobalVariable.GetContentManager().COLGREENGLADIATOR;
            this.norMapGoozeBody = iGlobalVariable.GetContentManager().NORGREENGLADIATOR;
            this.specMapGoozeBody = iGlobalVariable.GetContentManager().SPECGREENGLADIATOR;
            this.colMapGoozeHelm = iGlobalVariable.GetContentManager().COLHELMGREENGLADIATOR;
            this.norMapGoozeHelm = iGlobalVariable.GetContentManager().NORHELMGREENGLADIATOR;
            this.specMapGoozeHelm = iGlobalVariable.GetContentManager().SPECHELMGREENGLADIATOR;
        }
        #endregion


        /// <summary>
        /// Scores a shot that one of the handlers has just fired. sPB is the shooter's power bar
        /// and sEnemyActivateItem the pending enemy item, both changed in the caller's variables.
        /// The outcome depends only on fPerfectHitTimer, which the handlers grow while the ball is
        /// held and which this method zeroes after every shot.
        /// </summary>
        public void IsAPerfectHit(ref short sPB, ref short sEnemyActivateItem, ref Gladiator CPlayer)
        {
            // The first call after construction only arms bBallGameStart and zeroes both timers.
            // Nothing is scored, animated or played for it.
            if (this.bBallGameStart == true)
            {
                // A shot is perfect when the ball left before the global limit. Example: with a
                // limit of 0.5 s, a ball held 0.3 s gives a perfect hit and a ball held 0.7 s
                // gives a normal shot.
                if (this.fPerfectHitTimer < iGlobalVariable.GetGlobalVariable().fPerfectHitTimer)
                {
                    this.Animation.StartAnimation(AnimationType.PerfectHit);
                    this.iSoundManager.PlaySfxImmediate(SelbeNor.Audio.AudioFile.SelbeNor_PerfAnnahme);
                    this.iSoundManager.PlayConterVoice();

                    this.fPerfectHitTimer = 0;

                    // A perfect hit cancels the pending enemy item in the caller's variable. The
                    // online handler passes a local dummy, so there the reset reaches nothing
                    // else.
                    sEnemyActivateItem = 0;

                    // The bar stops at 6. Example: 2 becomes 3 and plays the half sound, 5 becomes
                    // 6 and plays the full sound, and 6 stays 6 with no bar sound and no second
                    // counter voice.
                    if (sPB < 6)
                    {
                        sPB++;

                        if (sPB == 3)
                        {
                            iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Energybarhalf);
                        }

                        if (sPB == 6)
                        {
                            iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Energybarfull);
                        }

                        iSoundManager.PlayConterVoice();
                    }

                    // In game mode 2 the ball gains 80 speed only while it is at
                    // fBallSpeedOriginal, so consecutive perfect hits do not stack. A normal shot
                    // below restores the original speed.
                    if (iGlobalVariable.GetGlobalVariable().sGameMode == 2 && iGlobalVariable.GetGlobalVariable().fBallSpeed == iGlobalVariable.GetGlobalVariable().fBallSpeedOriginal)
                    {
                        iGlobalVariable.GetGlobalVariable().fBallSpeed = iGlobalVariable.GetGlobalVariable().fBallSpeed + 80.0f;
                    }
                }
                else
                {
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Abschuss);
                    this.Animation.StartAnimation(AnimationType.Shoot);

                    this.fPerfectHitTimer = 0;

                    // A normal shot costs one point and restarts the hot-potato count. At 0 the
                    // bar and that timer are left as they are.
                    if (sPB > 0)
                    {
                        this.fHotPotatoeTimer = 0;
                        sPB--;
                    }

                    if (iGlobalVariable.GetGlobalVariable().sGameMode == 2 && iGlobalVariable.GetGlobalVariable().fBallSpeed != iGlobalVariable.GetGlobalVariable().fBallSpeedOriginal)
                    {
                        iGlobalVariable.GetGlobalVariable().fBallSpeed = iGlobalVariable.GetGlobalVariable().fBallSpeedOriginal;
                    }
                }

            }
            else
            {
                this.bBallGameStart = true;
                this.fPerfectHitTimer = 0;
                this.fHotPotatoeTimer = 0;
            }
        }

        /// <summary>
        /// Runs with the frame time and drains the power bar while the ball is held and laser
        /// control is off. Example: with a limit of 3 at a steady 60 frames per second, holding the
        /// ball 7 s crosses the limit near 3.02 s and 6.03 s and costs two points. Each crossing
        /// restarts the count from 0, so the excess over the limit is dropped.
        /// </summary>
        public void Update(ref GameTime gameTime)
        {
            if (this.bBallAttached == true && this.bBlockControllLaser == false)
            {
                this.fHotPotatoeTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (this.fHotPotatoeTimer > iGlobalVariable.GetGlobalVariable().sPerfectHitEraseTimer)
                {
                    this.fHotPotatoeTimer = 0;
                    // The bar never goes below 0, so a held ball with an empty bar only keeps
                    // resetting the timer.
                    if (sPowerBar > 0) sPowerBar--;
                }
            }
            else
                this.fHotPotatoeTimer = 0;
        }

        /// <summary>
        /// Renders the body and the helmet for sPlayer with the caller's view and projection
        /// matrices. The bone palette and world matrix are recomputed on every call.
        /// </summary>
        public void Draw(ref Matrix cameraViewMatrix, ref Matrix cameraProjectionMatrix, short sPlayer, ref Vector3 vBallPosition)
        {
            // Bone palette from the animation player for the current pose. Animation and model
            // must both be set before any Draw call.
            Matrix[] boneTransforms = this.Animation.ANIMATIONPLAYER.GetSkinTransforms();
            // World = rotation (degrees: Y as yaw, X as pitch, Z as roll), then uniform scale,
            // then translation. The figure turns and scales about its own origin before it is
            // moved to position.
            Matrix world = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(rotation.Y), MathHelper.ToRadians(rotation.X), MathHelper.ToRadians(rotation.Z)) *
                                                           Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);

            foreach (ModelMesh mesh in this.model.Meshes)
            {
                // The body mesh is always drawn. Its textures follow sPlayer: 0 Diko, 1 Nihil, 2
                // Gooze, 3 Isi. For any other value the switch sets no textures, and the effect
                // keeps whatever it last held.
                if (mesh.Name == mesh_gladiator)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        currentEffect.Parameters[World].SetValue(world);
                        currentEffect.Parameters[Bones].SetValue(boneTransforms);
                        currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                        currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                        switch (sPlayer)
                        {
                            case 0:
                                currentEffect.Parameters[Texture].SetValue(this.colMapDikoBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapDikoBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapDikoBody);
                                break;
                            case 1:
                                currentEffect.Parameters[Texture].SetValue(this.colMapNihilBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapNihilBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapNihilBody);
                                break;
                            case 2:
                                currentEffect.Parameters[Texture].SetValue(this.colMapGoozeBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapGoozeBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapGoozeBody);
                                break;
                            case 3:
                                currentEffect.Parameters[Texture].SetValue(this.colMapIsiBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapIsiBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapIsiBody);
                                break;
                        }
                    }
                    // mesh.Draw renders all parts of the mesh with their effects, so it runs once
                    // after every effect has its parameters.
                    mesh.Draw();
                }
                else
                {
                    // Each helmet is drawn only when sPlayer selects it. A mesh that matches none
                    // of the five names is never drawn.
                    if (mesh.Name == mesh_helmet_diko)
                    {
                        if (sPlayer == 0)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapDikoHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapDikoHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapDikoHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_nihil)
                    {
                        if (sPlayer == 1)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapNihilHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapNihilHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapNihilHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_gooze)
                    {
                        if (sPlayer == 2)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapGoozeHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapGoozeHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapGoozeHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_isi)
                    {
                        if (sPlayer == 3)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapIsiHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapIsiHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapIsiHelm);
                            }
                            mesh.Draw();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same body-and-helmet rendering as the overload above, without the ball position
        /// argument. The caller still supplies view and projection.
        /// </summary>
        public void Draw(ref Matrix cameraViewMatrix, ref Matrix cameraProjectionMatrix, short sPlayer)
        {
            Matrix[] boneTransforms = this.Animation.ANIMATIONPLAYER.GetSkinTransforms();
            Matrix world = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(rotation.Y), MathHelper.ToRadians(rotation.X), MathHelper.ToRadians(rotation.Z)) *
                                                           Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);

            foreach (ModelMesh mesh in this.model.Meshes)
            {
                if (mesh.Name == mesh_gladiator)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        currentEffect.Parameters[World].SetValue(world);
                        currentEffect.Parameters[Bones].SetValue(boneTransforms);
                        currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                        currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                        switch (sPlayer)
                        {
                            case 0:
                                currentEffect.Parameters[Texture].SetValue(this.colMapDikoBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapDikoBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapDikoBody);
                                break;
                            case 1:
                                currentEffect.Parameters[Texture].SetValue(this.colMapNihilBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapNihilBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapNihilBody);
                                break;
                            case 2:
                                currentEffect.Parameters[Texture].SetValue(this.colMapGoozeBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapGoozeBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapGoozeBody);
                                break;
                            case 3:
                                currentEffect.Parameters[Texture].SetValue(this.colMapIsiBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapIsiBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapIsiBody);
                                break;
                        }
                    }
                    mesh.Draw();
                }
                else
                {
                    if (mesh.Name == mesh_helmet_diko)
                    {
                        if (sPlayer == 0)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapDikoHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapDikoHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapDikoHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_nihil)
                    {
                        if (sPlayer == 1)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapNihilHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapNihilHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapNihilHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_gooze)
                    {
                        if (sPlayer == 2)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapGoozeHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapGoozeHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapGoozeHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_isi)
                    {
                        if (sPlayer == 3)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapIsiHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapIsiHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapIsiHelm);
                            }
                            mesh.Draw();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same body-and-helmet rendering, but with the fixed camera built in the constructor
        /// instead of caller matrices.
        /// </summary>
        public void Draw(short sPlayer)
        {
            Matrix[] boneTransforms = this.Animation.ANIMATIONPLAYER.GetSkinTransforms();
            Matrix world = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(rotation.Y), MathHelper.ToRadians(rotation.X), MathHelper.ToRadians(rotation.Z)) *
                                                           Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);

            foreach (ModelMesh mesh in this.model.Meshes)
            {
                if (mesh.Name == mesh_gladiator)
                {
                    foreach (Effect currentEffect in mesh.Effects)
                    {
                        currentEffect.Parameters[World].SetValue(world);
                        currentEffect.Parameters[Bones].SetValue(boneTransforms);
                        currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                        // With no parameters of these names, cameraViewMatrix and
                        // cameraProjectionMatrix here are the instance fields from the
                        // constructor.
                        currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                        switch (sPlayer)
                        {
                            case 0:
                                currentEffect.Parameters[Texture].SetValue(this.colMapDikoBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapDikoBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapDikoBody);
                                break;
                            case 1:
                                currentEffect.Parameters[Texture].SetValue(this.colMapNihilBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapNihilBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapNihilBody);
                                break;
                            case 2:
                                currentEffect.Parameters[Texture].SetValue(this.colMapGoozeBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapGoozeBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapGoozeBody);
                                break;
                            case 3:
                                currentEffect.Parameters[Texture].SetValue(this.colMapIsiBody);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapIsiBody);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapIsiBody);
                                break;
                        }
                    }
                    mesh.Draw();
                }
                else
                {
                    if (mesh.Name == mesh_helmet_diko)
                    {
                        if (sPlayer == 0)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapDikoHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapDikoHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapDikoHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_nihil)
                    {
                        if (sPlayer == 1)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapNihilHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapNihilHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapNihilHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_gooze)
                    {
                        if (sPlayer == 2)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapGoozeHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapGoozeHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapGoozeHelm);
                            }
                            mesh.Draw();
                        }
                    }
                    else if (mesh.Name == mesh_helmet_isi)
                    {
                        if (sPlayer == 3)
                        {
                            foreach (Effect currentEffect in mesh.Effects)
                            {
                                currentEffect.Parameters[World].SetValue(world);
                                currentEffect.Parameters[Bones].SetValue(boneTransforms);
                                currentEffect.Parameters[View].SetValue(cameraViewMatrix);
                                currentEffect.Parameters[Projection].SetValue(cameraProjectionMatrix);

                                currentEffect.Parameters[Texture].SetValue(this.colMapIsiHelm);
                                currentEffect.Parameters[N_Texture].SetValue(this.norMapIsiHelm);
                                currentEffect.Parameters[S_Texture].SetValue(this.specMapIsiHelm);
                            }
                            mesh.Draw();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Timed-mode ramp that HandleInputMultiplayer runs on each X, Y or A shot in game mode 3.
        /// It adds 3 to the ball speed and to both player speeds while fTimedCounter is at most
        /// 100. Example: from a counter of 0 the ramp runs at counts 0 to 100, which is 101 shots
        /// adding up to 303 to each speed. Later shots change nothing.
        /// </summary>
        private void increaseTimedModeValue()
        {
            if (iGlobalVariable.GetGlobalVariable().fTimedCounter <= 100.0f)
            {
                iGlobalVariable.GetGlobalVariable().fBallSpeed += 3.0f;
                iGlobalVariable.GetGlobalVariable().fPlayer1Speed += 3.0f;
                iGlobalVariable.GetGlobalVariable().fPlayer2Speed += 3.0f;               
                iGlobalVariable.GetGlobalVariable().fTimedCounter += 1;
            }
        }
        /// <summary>
        /// Local two-player frame handler. It reads the pad for the master or secondary index,
        /// advances the perfect-hit and laser timers, moves the figure or laser target by the left
        /// stick, and then fires one shot or triggers an item. Unlike HandleInput, it remaps enemy
        /// items by Name, mirrors walk clips for Player2, sends the laser shot to the triggering
        /// side and ramps speeds in game mode 3.
        /// </summary>
        public void HandleInputMultiplayer(Gladiator Player, eController playerIndex, Ball CBall, GameTime gameTime, ref LaserTarget CLaserTarget, ref short sEnemyActivateItem, bool bTeleportDebuffActivated)
        {
            if (playerIndex == eController.Master)
                gamePadStatePlayer = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER);
            else
                gamePadStatePlayer = GamePad.GetState(iGlobalVariable.GetGlobalVariable().SECONDARYPLAYER);

            // The shared IInput receives this handler's controller before its button flags are
            // read further down.
            this.iInput.AsignePlayerIndex(playerIndex);

            // Frame time kept in gt for the perfect-hit timer below.
            this.gt = gameTime;

            #region Timer/Abzug
            //Update Values
            if (Player.bBallAttached)
            {
                // Seconds accumulate only while the ball is held; releasing it zeroes the count.
                this.fPerfectHitTimer += (float)gt.ElapsedGameTime.TotalSeconds;

                // Once the ball has been held past the perfect-hit window, a pending enemy item
                // switches to a follow-up code. For Player1, 4, 5 and 6 become 12, 13 and 14; for
                // Player2, 1, 2 and 3 become 9, 10 and 11. Any other value, including one already
                // switched, passes unchanged, so the switch happens once.
                if (fPerfectHitTimer > iGlobalVariable.GetGlobalVariable().fPerfectHitTimer)
                {
                    if (sEnemyActivateItem != 0 && Name == "Player1")
                    {
                        switch (sEnemyActivateItem)
                        {
                            case 4: sEnemyActivateItem = 12; break;
                            case 5: sEnemyActivateItem = 13; break;
                            case 6: sEnemyActivateItem = 14; break;
                        }
                    }
                    else if (sEnemyActivateItem != 0 && Name == "Player2")
                    {
                        switch (sEnemyActivateItem)
                        {
                            case 1: sEnemyActivateItem = 9; break;
                            case 2: sEnemyActivateItem = 10; break;
                            case 3: sEnemyActivateItem = 11; break;
                        }
                    }
                }
            }
            else
            {
                this.fPerfectHitTimer = 0;
            }

            #endregion

            if (this.bBlockControllLaser == true)
            {
                // Laser countdown in milliseconds on the shared target. It fires when the count in
                // seconds exceeds the global sLaserTargetActiveTarget. Example: with a limit of 3
                // and 16 ms frames, iLaserTimer reaches 3008 on the 188th frame, and that frame
                // fires.
                CLaserTarget.iLaserTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (CLaserTarget.iLaserTimer / 1000f > iGlobalVariable.GetGlobalVariable().sLaserTargetActiveTarget)
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Laser);
                    Player.bBlockControllLaser = false;
                    Player.bItemActivate = false;
                    Player.strItemName = "";

                    // The shot flag goes to the side whose controller steered the laser.
                    if (playerIndex == eController.Master)
                        CLaserTarget.bShootPlayer1 = true;
                    else if (playerIndex == eController.Secondary)
                        CLaserTarget.bShootPlayer2 = true;

                    CLaserTarget.iLaserTimer = 0;
                }
                else
                {
                    // While the countdown runs, the targeting sound is requested on every frame.
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_LaserTarget);
                }                                  
            }

            // Positive stick Y moves LEFT and negative Y moves RIGHT, and an active teleport
            // debuff swaps the two. For every direction, Player2 plays the opposite walk clip from
            // other names.
            if (this.gamePadStatePlayer.ThumbSticks.Left.Y > 0) /* Nach links bewegt */
            {       
                if (!this.bBlockControllLaser)
                {
                    if (!bTeleportDebuffActivated)
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.LEFT);
                        if (this.Name == "Player2")
                            Player.Animation.StartAnimation(AnimationType.WalkRight);
                        else
                            Player.Animation.StartAnimation(AnimationType.WalkLeft);
                    }
                    else
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.RIGHT);
                        if (this.Name == "Player2")
                            Player.Animation.StartAnimation(AnimationType.WalkLeft);
                        else
                            Player.Animation.StartAnimation(AnimationType.WalkRight);
                    }
                }
                else
                {
                    // Under laser control the stick steers the laser target and the figure stays
                    // where it is.
                    this.iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.LEFT);
                }
            }
            else if (this.gamePadStatePlayer.ThumbSticks.Left.Y < 0) /* ... Rechte ... */
            {               
                if (!this.bBlockControllLaser)
                {
                    if (!bTeleportDebuffActivated)
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.RIGHT);
                        if (this.Name == "Player2")
                            Player.Animation.StartAnimation(AnimationType.WalkLeft);
                        else
                            Player.Animation.StartAnimation(AnimationType.WalkRight);
                    }
                    else
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.LEFT);
                        if (this.Name == "Player2")
                            Player.Animation.StartAnimation(AnimationType.WalkRight);
                        else
                            Player.Animation.StartAnimation(AnimationType.WalkLeft);
                    }
                }
                else
                {

                    this.iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.RIGHT);
                }
            }
            else if (this.gamePadStatePlayer.ThumbSticks.Left.Y == 0)
            {
                Player.Animation.StartAnimation(AnimationType.Idle);
            }

            // X, Y and A are tried in that order and the first that applies wins. Each needs the
            // ball held and laser control off, and B is tried only if none of the three applied.
            if (iInput.BButtonXActivate && this.bBallAttached && !this.bBlockControllLaser) /* Button X wurde gedrückt */
            {
                // Game mode 3 ramps the speeds on every shot before the ball is released.
                if (iGlobalVariable.GetGlobalVariable().sGameMode == 3)
                {
                    this.increaseTimedModeValue();
                }

                this.bBallAttached = false;
                CBall.bIsFlying = true;

                // Flight direction codes by button and side: X gives 1 for master and 0 for
                // secondary, Y gives 2 and 4, A gives 3 and 5.
                if (playerIndex == eController.Master)
                    CBall.sFlightDirection = 1;
                else
                    CBall.sFlightDirection = 0;


                // X starts no animation or sound of its own. IsAPerfectHit supplies either the
                // perfect-hit or the shoot animation and sound.
                IsAPerfectHit(ref this.sPowerBar, ref sEnemyActivateItem, ref Player);
            }
            else if (iInput.BButtonYActivate && this.bBallAttached && !this.bBlockControllLaser) /* Button Y wurde gedrückt */
            {
                // Y and A start the shoot animation and sound here, and IsAPerfectHit then starts
                // its own animation and sound for the same shot.
                this.Animation.StartAnimation(AnimationType.Shoot);

                if (iGlobalVariable.GetGlobalVariable().sGameMode == 3)
                {
                    this.increaseTimedModeValue();
                }

                this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Abschuss);
                this.bButtonYLocked = true;
                this.bBallAttached = false;
                CBall.bIsFlying = true;


                if (playerIndex == eController.Master)
                    CBall.sFlightDirection = 2;
                else
                    CBall.sFlightDirection = 4;

                IsAPerfectHit(ref this.sPowerBar, ref sEnemyActivateItem, ref Player);
            }
            else if (iInput.BButtonAActivate && this.bBallAttached && !this.bBlockControllLaser) /* Button A wurde gedrückt */
            {
                this.Animation.StartAnimation(AnimationType.Shoot);
                if (iGlobalVariable.GetGlobalVariable().sGameMode == 3)
                {
                    this.increaseTimedModeValue();
                }
                this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Abschuss);
                this.bButtonALocked = true;
                this.bBallAttached = false;
                CBall.bIsFlying = true;

                if (playerIndex == eController.Master)
                    CBall.sFlightDirection = 3;
                else
                    CBall.sFlightDirection = 5;

                IsAPerfectHit(ref this.sPowerBar, ref sEnemyActivateItem, ref Player);
            }
            else if (iInput.BButtonBActivate) /* Button B wurde gedrückt */
            {
                // An item fires only while the ball is held and not flying. It moves from
                // collected to active and rumbles the pad at 0.5 and 0.3. Pressing B with the ball
                // but no item plays the no-item sound; without the ball nothing happens.
                if (this.bItemCollected && this.bBallAttached && !CBall.bIsFlying)
                {
                    this.bItemCollected = false;
                    this.bItemActivate = true;
                    this.bButtonBLocked = true;

                    iInput.SetControllerVibration(playerIndex, 0.5f, 0.3f);
                }
                else if (this.bBallAttached && !this.bItemCollected)
                {
                    iSoundManager.PlaySfxWithoutCue(SelbeNor.Audio.AudioFile.SelbeNor_NoItem);
                }
            }
        }
        /// <summary>
        /// Network handler for a local gamer. The pad comes from the gamer's signed-in index, the
        /// side follows gamer.IsHost, and the laser always sets bShootPlayer1. It has no enemy-item
        /// remapping, teleport debuff, idle clip, targeting sound, vibration or timed-mode ramp,
        /// and it never calls AsignePlayerIndex before reading IInput.
        /// </summary>
        public void HandleInputOnlineMultiplayer(Gladiator Player, LocalNetworkGamer gamer, Ball CBall, GameTime gameTime, ref LaserTarget CLaserTarget)
        {
            this.gamePadStatePlayer = GamePad.GetState(gamer.SignedInGamer.PlayerIndex);

            this.gt = gameTime;

            //Update Values
            if (Player.bBallAttached)
            {
                // The timer runs as in the local handlers, but passing the window switches nothing
                // here.
                this.fPerfectHitTimer += (float)gt.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                this.fPerfectHitTimer = 0;
            }

            if (this.bBlockControllLaser == true)
            {
                CLaserTarget.iLaserTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (CLaserTarget.iLaserTimer / 1000f > iGlobalVariable.GetGlobalVariable().sLaserTargetActiveTarget)
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Laser);
                    Player.bBlockControllLaser = false;
                    Player.bItemActivate = false;
                    Player.strItemName = "";

                    // Always Player1's shot flag, whichever side steered the laser.
                    CLaserTarget.bShootPlayer1 = true;
                    CLaserTarget.iLaserTimer = 0;
                }
            }

            // No debuff reversal and no Name-based mirroring here, and a centred stick does not
            // start Idle.
            if (this.gamePadStatePlayer.ThumbSticks.Left.Y > 0) /* Nach links bewegt */
            {
                if (!this.bBlockControllLaser)
                {
                    this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.LEFT);
                    Player.Animation.StartAnimation(AnimationType.WalkLeft);
                }
                else
                {
                    this.iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.LEFT);
                }
            }
            else if (this.gamePadStatePlayer.ThumbSticks.Left.Y < 0) /* ... Rechte ... */
            {
                if (!this.bBlockControllLaser)
                {
                    this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.RIGHT);
                    Player.Animation.StartAnimation(AnimationType.WalkRight);
                }
                else
                {

                    this.iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.RIGHT);
                }
            }

            // As in the local handlers, one shot at most fires per frame.
            if (this.bBallAttached && !this.bBlockControllLaser)
            {
                // Host shots use codes 1, 3 and 2 for X, A and Y, and the other peer uses 0, 5 and
                // 4. These are the codes that master and secondary get locally.
                if (this.iInput.BButtonXActivate) /* Button X wurde gedrückt */
                {
                    this.bButtonXLocked = true;
                    this.bBallAttached = false;
                    CBall.bIsFlying = true;

                    if (gamer.IsHost)
                        CBall.sFlightDirection = 1;
                    else
                        CBall.sFlightDirection = 0;

                    // Throwaway enemy-item variable, so the perfect hit's reset of it changes
                    // nothing outside this branch.
                    short sDummyEnemyItem = 0;
                    IsAPerfectHit(ref this.sPowerBar,ref sDummyEnemyItem, ref Player);
                }
                else if (this.iInput.BButtonAActivate) /* Button A wurde gedrückt */
                {
                    this.Animation.StartAnimation(AnimationType.Shoot);
                    this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Abschuss);
                    this.bButtonALocked = true;
                    this.bBallAttached = false;
                    CBall.bIsFlying = true;

                    if (gamer.IsHost)
                        CBall.sFlightDirection = 3;
                    else
                        CBall.sFlightDirection = 5;

                    short sDummyEnemyItem = 0;
                    IsAPerfectHit(ref this.sPowerBar, ref sDummyEnemyItem, ref Player);
                }
                else if (this.iInput.BButtonYActivate) /* Button Y wurde gedrückt */
                {
                    this.Animation.StartAnimation(AnimationType.Shoot);
                    this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Abschuss);
                    this.bButtonYLocked = true;
                    this.bBallAttached = false;
                    CBall.bIsFlying = true;

                    if (gamer.IsHost)
                        CBall.sFlightDirection = 2;
                    else
                        CBall.sFlightDirection = 4;

                    short sDummyEnemyItem = 0;
                    IsAPerfectHit(ref this.sPowerBar, ref sDummyEnemyItem, ref Player);
                }
                // B is checked after the shot chain, not within it. After a shot the ball is
                // flying and no longer attached, so neither B branch acts in that same frame.
                if (this.iInput.BButtonBActivate) /* Button B wurde gedrückt */
                {
                    if (this.bItemCollected && !CBall.bIsFlying)
                    {
                        this.bItemCollected = false;
                        this.bItemActivate = true;
                        this.bButtonBLocked = true;
                    }
                    else if (this.bBallAttached && !this.bItemCollected)
                    {
                        this.iSoundManager.PlaySfx(AudioFile.SelbeNor_NoItem);
                    }
                }
            }
            else
            {
                // Without the ball, or under laser control, every button flag on IInput is
                // cleared, so presses made in this state are dropped.
                iInput.BButtonAActivate = false;
                iInput.BButtonXActivate = false;
                iInput.BButtonYActivate = false;
                iInput.BButtonBActivate = false;
            }
        }

        /// <summary>
        /// Local handler that takes Player by reference. Compared with HandleInputMultiplayer, it
        /// remaps only items 4, 5 and 6 whatever the Name, always sets bShootPlayer1 when the laser
        /// fires, uses the same walk clips for every name, has no game-mode-3 ramp, and skips
        /// vibration when Name is "AI".
        /// </summary>
        public void HandleInput(ref Gladiator Player, eController playerIndex, Ball CBall, GameTime gameTime,ref LaserTarget CLaserTarget, ref short sEnemyActivateItem, bool bTeleportDebuffActive)
        {
            if (playerIndex == eController.Master)
                gamePadStatePlayer = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER);
            else
                gamePadStatePlayer = GamePad.GetState(iGlobalVariable.GetGlobalVariable().SECONDARYPLAYER);

            this.iInput.AsignePlayerIndex(playerIndex);

            this.gt = gameTime;

            #region Timer/Abzug
            //Update Values
            if (Player.bBallAttached)
            {
                this.fPerfectHitTimer += (float)gt.ElapsedGameTime.TotalSeconds;

                // Past the window, 4, 5 and 6 become 12, 13 and 14. Codes 1, 2 and 3 are left
                // alone in this handler.
                if (fPerfectHitTimer > iGlobalVariable.GetGlobalVariable().fPerfectHitTimer)
                    if (sEnemyActivateItem != 0)
                    {
                        switch (sEnemyActivateItem)
                        {
                            case 4: sEnemyActivateItem = 12; break;
                            case 5: sEnemyActivateItem = 13; break;
                            case 6: sEnemyActivateItem = 14; break;
                        }
                    }
            }
            else
            {
                this.fPerfectHitTimer = 0;
            }

            #endregion

            if (this.bBlockControllLaser == true)
            {
                
                CLaserTarget.iLaserTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (CLaserTarget.iLaserTimer / 1000f > iGlobalVariable.GetGlobalVariable().sLaserTargetActiveTarget)
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Laser);
                    Player.bBlockControllLaser = false;
                    Player.bItemActivate = false;
                    Player.strItemName = "";

                    // The laser shot goes to bShootPlayer1 whichever controller steered it.
                    CLaserTarget.bShootPlayer1 = true;
                    CLaserTarget.iLaserTimer = 0;
                }
                else
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_LaserTarget);
                }
            }

            // Stick mapping as in the multiplayer handler: the teleport debuff swaps the
            // directions, but Player2 is not mirrored.
            if (this.gamePadStatePlayer.ThumbSticks.Left.Y > 0) /* Nach links bewegt */
            {
                if (!this.bBlockControllLaser)
                {
                    if (!bTeleportDebuffActive)
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.LEFT);
                        Player.Animation.StartAnimation(AnimationType.WalkLeft);
                    }
                    else
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.RIGHT);
                        Player.Animation.StartAnimation(AnimationType.WalkRight);
                    }
                }
                else
                {
                    this.iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.LEFT);
                }
            }
            else if (this.gamePadStatePlayer.ThumbSticks.Left.Y < 0) /* ... Rechte ... */
            {
                if (!this.bBlockControllLaser)
                {
                    if (!bTeleportDebuffActive)
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.RIGHT);
                        Player.Animation.StartAnimation(AnimationType.WalkRight);
                    }
                    else
                    {
                        this.iGlobalVariable.getLogic().TranslatePlayer(ref Player, ref CBall, (short)TranslateType.LEFT);
                        Player.Animation.StartAnimation(AnimationType.WalkLeft);
                    }
                }
                else
                {

                    this.iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.RIGHT);
                }
            }
            else if (this.gamePadStatePlayer.ThumbSticks.Left.Y == 0)
            {
                Player.Animation.StartAnimation(AnimationType.Idle);
            }

            // Shots and items are taken only with the ball held and laser control off. X, A and Y
            // form one chain, and B is checked after it.
            if (this.bBallAttached && !this.bBlockControllLaser)
            {
                if (this.iInput.BButtonXActivate) /* Button X wurde gedrückt */
                {
                    this.bButtonXLocked = true;
                    this.bBallAttached = false;
                    CBall.bIsFlying = true;

                    if (playerIndex == eController.Master)
                        CBall.sFlightDirection = 1;
                    else
                        CBall.sFlightDirection = 0;


                    // sEnemyActivateItem is the caller's variable, so a perfect hit zeroes the
                    // enemy's pending item there.
                    IsAPerfectHit(ref this.sPowerBar, ref sEnemyActivateItem,ref Player);
                }
                else if (this.iInput.BButtonAActivate) /* Button A wurde gedrückt */
                {
                    this.Animation.StartAnimation(AnimationType.Shoot);
                    this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Abschuss);
                    this.bButtonALocked = true;
                    this.bBallAttached = false;
                    CBall.bIsFlying = true;

                    if (playerIndex == eController.Master)
                        CBall.sFlightDirection = 3;
                    else
                        CBall.sFlightDirection = 5;

                    IsAPerfectHit(ref this.sPowerBar, ref sEnemyActivateItem,ref Player);
                }
                else if (this.iInput.BButtonYActivate) /* Button Y wurde gedrückt */
                {
                    this.Animation.StartAnimation(AnimationType.Shoot);
                    this.iSoundManager.PlaySfx(AudioFile.SelbeNor_Abschuss);
                    this.bButtonYLocked = true;
                    this.bBallAttached = false;
                    CBall.bIsFlying = true;

                    if (playerIndex == eController.Master)
                        CBall.sFlightDirection = 2;
                    else
                        CBall.sFlightDirection = 4;

                    IsAPerfectHit(ref this.sPowerBar, ref sEnemyActivateItem,ref Player);
                }
                if (this.iInput.BButtonBActivate) /* Button B wurde gedrückt */
                {
                    // The enclosing block already requires the ball, so only the item and flight
                    // state are tested. The pad rumbles for every name except "AI".
                    if (this.bItemCollected && !CBall.bIsFlying)
                    {
                        if (this.Name != "AI")
                            iInput.SetControllerVibration(playerIndex, 0.5f, 0.3f);

                        this.bItemCollected = false;
                        this.bItemActivate = true;
                        this.bButtonBLocked = true;
                        
                    }
                    else if (this.bBallAttached && !this.bItemCollected)
                    {
                        this.iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_NoItem);
                    }
                }
            }
            else
            {
                // Same flag clearing as in the online handler, for when the ball is not held or
                // the laser is being steered.
                iInput.BButtonAActivate = false;
                iInput.BButtonXActivate = false;
                iInput.BButtonYActivate = false;
                iInput.BButtonBActivate = false;
            }
        }
    }
}
