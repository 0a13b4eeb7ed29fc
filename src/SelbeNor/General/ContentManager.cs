/*
 * Loads the game's meshes, textures and sprite fonts through the XNA content pipeline of the Game
 * passed in, and hands them out through get-only properties. All loading happens once, in the
 * constructor, so a caller either gets a fully run constructor or an exception from the first
 * asset that fails to load. The constructor first registers the instance in game.Services under
 * IContentManager, so other components fetch it from there rather than being passed it. Texture2D
 * loads need a graphics device, so the instance has to be built once the Game has one, as in its
 * LoadContent.
 */
using SelbeNor.Entity;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SelbeNor.General
{
    /// <summary>
    /// Shares one instance of each loaded asset with all callers. Every property returns the stored
    /// reference, so a change a caller makes to a Model or Texture2D is seen by every other user.
    /// </summary>
    public class ContentManager : IContentManager
    {
        #region members
        // Models
        private Model mGladiator;
        /// <summary>
        /// Model fields are written only in the constructor and never replaced afterwards. Their
        /// numbered suffixes match the suffixes of the asset names they are loaded from.
        /// </summary>
        private Model mItem;
        /// <summary>
        /// Tank meshes come in 00/01 pairs, each half of a pair loaded from its own asset rather
        /// than shared.
        /// </summary>
        private Model mTank00;
        private Model mTank01;
        private Model mTankGlass00;
        private Model mTankGlass01;
        private Model mTankLiquide00;
        private Model mTankLiquide01;
        private Model mTankCrit00;
        private Model mTankCrit01;
        private Model mHealthBar00;
        private Model mHealthBar01;
        private Model mPowerBar00;
        private Model mPowerBar01;
        /// <summary>
        /// Arena pieces such as lane, canyon, wall, pipes and river are each held as a separate
        /// Model, so each must be drawn on its own.
        /// </summary>
        private Model mLane;
        private Model mCanyon;
        private Model mBall;
        /// <summary>
        /// Loaded from the Particel folder, not from Game\Arena\Mesh like most other meshes.
        /// </summary>
        private Model mLaserTarget;
        private Model mWall;
        private Model mLaneGitter;
        private Model mPipes;
        private Model mRiver;
        private Model mChoosePlayerScreenHoverPlane;

        // Textures
        private Texture2D colItem;
        /// <summary>
        /// The item's three textures come from assets ending in diffuse_128, normals_128 and
        /// spec_128. They are held apart from mItem, so code drawing the item must fetch the mesh
        /// and its textures separately.
        /// </summary>
        private Texture2D norItem;
        private Texture2D specItem;

        // GUI
        private Texture2D t2DBackground;
        /// <summary>
        /// GUI textures below are all loaded from the Screens\ChoosePlayer folder.
        /// </summary>
        private Texture2D t2DSmallFrame;
        private Texture2D t2DBigFrame;
        private Texture2D t2DSmallBar;
        /// <summary>
        /// Diko, Gooze, Nihil and Isi each have a choose_ image here and a symbol_ image further
        /// down. A new entry needs both a field pair and two Load calls.
        /// </summary>
        private Texture2D t2DDiko;
        private Texture2D t2DGooze;
        private Texture2D t2DNihil;
        private Texture2D t2DIsi;
        private Texture2D t2DPlayer1;
        private Texture2D t2DPlayer2;
        private Texture2D t2DAButton;
        private Texture2D t2DBButton;
        private Texture2D t2DHandicapLeft;
        private Texture2D t2DHandicapRight;
        /// <summary>
        /// The three handicap images are separate assets, and the number in each name matches its
        /// asset name.
        /// </summary>
        private Texture2D t2DHandicap75;
        private Texture2D t2DHandicap100;
        private Texture2D t2DHandicap150;
        /// <summary>
        /// Exposed as SMALLBAR2 to SMALLBAR4, without the T2D prefix the other GUI properties
        /// carry.
        /// </summary>
        private Texture2D t2DSmallBar2;
        private Texture2D t2DSmallBar3;
        private Texture2D t2DSmallBar4;
        /// <summary>
        /// Loaded from the interlace asset in the same ChoosePlayer folder as the rest of the GUI.
        /// </summary>
        private Texture2D t2DInterlace;
        private Texture2D t2DDikoSymbol;
        private Texture2D t2DNihilSymbol;
        private Texture2D t2DGoozeSymbol;
        private Texture2D t2DIsiSymbol;

        // Helm, Textures, etc.
        private Texture2D colBlueGladiator;
        /// <summary>
        /// Gladiator body textures come in one set of three per colour. Each set is loaded from
        /// assets whose names carry the colour plus _col, _nor and _spec.
        /// </summary>
        private Texture2D norBlueGladiator;
        private Texture2D specBlueGladiator;

        private Texture2D colGreenGladiator;
        private Texture2D norGreenGladiator;
        private Texture2D specGreenGladiator;

        private Texture2D colYellowGladiator;
        private Texture2D norYellowGladiator;
        private Texture2D specYellowGladiator;

        private Texture2D colRedGladiator;
        private Texture2D norRedGladiator;
        private Texture2D specRedGladiator;

        /// <summary>
        /// Helm sets mirror the body sets, with one trio per colour. They are loaded from assets
        /// whose names contain Hemet, which is the exact spelling a renamed asset must still match.
        /// </summary>
        private Texture2D colHelmRedGladiator;
        private Texture2D norHelmRedGladiator;
        private Texture2D specHelmRedGladiator;

        private Texture2D colHelmBlueGladiator;
        private Texture2D norHelmBlueGladiator;
        private Texture2D specHelmBlueGladiator;

        private Texture2D colHelmGreenGladiator;
        private Texture2D norHelmGreenGladiator;
        private Texture2D specHelmGreenGladiator;

        private Texture2D colHelmYellowGladiator;
        private Texture2D norHelmYellowGladiator;
        private Texture2D specHelmYellowGladiator;

        // SpriteFonts
        private SpriteFont spriteFontVS;
        /// <summary>
        /// Read through SPRITEFONTPLAYER, whose name is shorter than this field's.
        /// </summary>
        private SpriteFont spriteFontPlayerName;

        private Texture2D t2DLightMap;

        // Arena
        private GameArena gameArena;

        #endregion

        #region Properties
        /// <summary>
        /// No property loads anything on access; each one only reads the field the constructor
        /// filled.
        /// </summary>
        public Model GLADIATOR
        {
            get { return this.mGladiator; }
        }

        public Model ITEM
        {
            get { return this.mItem; }
        }

        public Model TANK00
        {
            get { return this.mTank00; }
        }

        public Model TANK01
        {
            get { return this.mTank01; }
        }

        public Model TANKGLASS00
        {
            get { return this.mTankGlass00; }
        }
        public Model TANKGLASS01
        {
            get { return this.mTankGlass01; }
        }

        public Model TANKLIQUIDE00
        {
            get { return this.mTankLiquide00; }
        }

        public Model TANKLIQUIDE01
        {
            get { return this.mTankLiquide01; }
        }

        public Model TANKCRIT00
        {
            get { return this.mTankCrit00; }
        }

        public Model TANKCRIT01
        {
            get { return this.mTankCrit01; }
        }

        public Model HEALTHBAR00
        {
            get { return this.mHealthBar00; }
        }
        public Model HEALTHBAR01
        {
            get { return this.mHealthBar01; }
        }

        public Model POWERBAR00
        {
            get { return this.mPowerBar00; }
        }
        public Model POWERBAR01
        {
            get { return this.mPowerBar01; }
        }
        public Model LANE
        {
            get { return this.mLane; }
        }
        public Model CANYON
        {
            get { return this.mCanyon; }
        }

        public Model BALL
        {
            get { return this.mBall; }
        }

        public Model LASERTARGET
        {
            get { return this.mLaserTarget; }
        }

        public Model WALL
        {
            get { return this.mWall; }
        }

        public Model LANEGITTER
        {
            get { return this.mLaneGitter; }
        }

        public Model PIPES
        {
            get { return this.mPipes; }
        }

        public Model RIVER
        {
            get { return this.mRiver; }
        }

        /// <summary>
        /// Reads the field without this., which behaves the same as the other getters.
        /// </summary>
        public Model CHOOSEPLAYERSCREENHOVERPLANE
        {
            get { return mChoosePlayerScreenHoverPlane; }
        }


        /// <summary>
        /// The item texture getters return the trio loaded with the item mesh.
        /// </summary>
        public Texture2D COLITEM
        {
            get { return this.colItem; }
        }

        public Texture2D NORITEM
        {
            get { return this.norItem; }
        }

        public Texture2D SPECITEM
        {
            get { return this.specItem; }
        }

        public Texture2D T2DBACKGROUND
        {
            get { return this.t2DBackground; }
        }

        public Texture2D T2DSMALLFRAME
        {
            get { return this.t2DSmallFrame; }
        }

        public Texture2D T2DBIGFRAME
        {
            get { return this.t2DBigFrame; }
        }

        public Texture2D T2DSMALLBAR
        {
            get { return this.t2DSmallBar; }
        }

        /// <summary>
        /// The four choose_ portrait textures share one naming pattern, with the getter named T2D
        /// plus the portrait name in capitals.
        /// </summary>
        public Texture2D T2DDIKO
        {
            get { return this.t2DDiko; }
        }

        public Texture2D T2DGOOZE
        {
            get { return this.t2DGooze; }
        }

        public Texture2D T2DNIHIL
        {
            get { return this.t2DNihil; }
        }

        public Texture2D T2DISI
        {
            get { return this.t2DIsi; }
        }

        public Texture2D T2DPLAYER1
        {
            get { return this.t2DPlayer1; }
        }

        public Texture2D T2DPLAYER2
        {
            get { return this.t2DPlayer2; }
        }

        public Texture2D T2DABUTTON
        {
            get { return this.t2DAButton; }
        }

        public Texture2D T2DBBUTTON
        {
            get { return this.t2DBButton; }
        }

        public Texture2D T2DHANDICAPLEFT
        {
            get { return this.t2DHandicapLeft; }
        }

        public Texture2D T2DHANDICAPRIGHT
        {
            get { return this.t2DHandicapRight; }
        }

        public Texture2D T2DHANDICAP75
        {
            get { return this.t2DHandicap75; }
        }

        public Texture2D T2DHANDICAP100
        {
            get { return this.t2DHandicap100; }
        }

        public Texture2D T2DHANDICAP150
        {
            get { return this.t2DHandicap150; }
        }

        /// <summary>
        /// These three getters break the T2D naming pattern, so callers search for SMALLBAR, not
        /// T2DSMALLBAR.
        /// </summary>
        public Texture2D SMALLBAR2
        {
            get { return this.t2DSmallBar2; }
        }

        public Texture2D SMALLBAR3
        {
            get { return this.t2DSmallBar3; }
        }

        public Texture2D SMALLBAR4
        {
            get { return this.t2DSmallBar4; }
        }

        public Texture2D T2DINTERLACE
        {
            get { return this.t2DInterlace; }
        }
        /// <summary>
        /// The symbol getters follow the same order of names as their fields: Diko, Nihil, Gooze,
        /// Isi.
        /// </summary>
        public Texture2D T2DDIKOSYMBOL
        {
            get { return this.t2DDikoSymbol; }
        }
        public Texture2D T2DNIHILSYMBOL
        {
            get { return this.t2DNihilSymbol; }
        }

        public Texture2D T2DGOOZESYMBOL
        {
            get { return this.t2DGoozeSymbol; }
        }

        public Texture2D T2DISISYMBOL
        {
            get { return this.t2DIsiSymbol; }
        }

        /// <summary>
        /// Body texture getters are grouped by colour. Each colour has COL, NOR and SPEC variants
        /// that map one to one onto the fields.
        /// </summary>
        public Texture2D COLBLUEGLADIATOR
        {
            get { return this.colBlueGladiator; }
        }

        public Texture2D NORBLUEGLADIATOR
        {
            get { return this.norBlueGladiator; }
        }

        public Texture2D SPECBLUEGLADIATOR
        {
            get { return this.specBlueGladiator; }
        }

        public Texture2D COLGREENGLADIATOR
        {
            get { return this.colGreenGladiator; }
        }

        public Texture2D NORGREENGLADIATOR
        {
            get { return this.norGreenGladiator; }
        }

        public Texture2D SPECGREENGLADIATOR
        {
            get { return this.specGreenGladiator; }
        }

        public Texture2D COLYELLOWGLADIATOR
        {
            get { return this.colYellowGladiator; }
        }

        public Texture2D NORYELLOWGLADIATOR
        {
            get { return this.norYellowGladiator; }
        }

        public Texture2D SPECYELLOWGLADIATOR
        {
            get { return this.specYellowGladiator; }
        }

        public Texture2D COLREDGLADIATOR
        {
            get { return this.colRedGladiator; }
        }

        public Texture2D NORREDGLADIATOR
        {
            get { return this.norRedGladiator; }
        }

        public Texture2D SPECREDGLADIATOR
        {
            get { return this.specRedGladiator; }
        }

        /// <summary>
        /// Helm getters start with red, while body getters start with blue. Each name still maps
        /// directly to the field of the same colour and kind.
        /// </summary>
        public Texture2D COLHELMREDGLADIATOR
        {
            get { return this.colHelmRedGladiator; }
        }

        public Texture2D NORHELMREDGLADIATOR
        {
            get { return this.norHelmRedGladiator; }
        }

        public Texture2D SPECHELMREDGLADIATOR
        {
            get { return this.specHelmRedGladiator; }
        }

        public Texture2D COLHELMBLUEGLADIATOR
        {
            get { return this.colHelmBlueGladiator; }
        }

        public Texture2D NORHELMBLUEGLADIATOR
        {
            get { return this.norHelmBlueGladiator; }
        }

        public Texture2D SPECHELMBLUEGLADIATOR
        {
            get { return this.specHelmBlueGladiator; }
        }

        public Texture2D COLHELMGREENGLADIATOR
        {
            get { return this.colHelmGreenGladiator; }
        }

        public Texture2D NORHELMGREENGLADIATOR
        {
            get { return this.norHelmGreenGladiator; }
        }

        public Texture2D SPECHELMGREENGLADIATOR
        {
            get { return this.specHelmGreenGladiator; }
        }

        public Texture2D COLHELMYELLOWGLADIATOR
        {
            get { return this.colHelmYellowGladiator; }
        }

        public Texture2D NORHELMYELLOWGLADIATOR
        {
            get { return this.norHelmYellowGladiator; }
        }

        public Texture2D SPECHELMYELLOWGLADIATOR
        {
            get { return this.specHelmYellowGladiator; }
        }

        /// <summary>
        /// Returns the font loaded from Fonts\Decrepit72.
        /// </summary>
        public SpriteFont SPRITEFONTVS
        {
            get { return this.spriteFontVS; }
        }

        /// <summary>
        /// Returns the font loaded from Fonts\Prefix20.
        /// </summary>
        public SpriteFont SPRITEFONTPLAYER
        {
            get { return this.spriteFontPlayerName; }
        }


        public Texture2D LIGHTMAP
        {
            get { return this.t2DLightMap; }
        }

        public GameArena ARENA
        {
            get { return this.gameArena; }
        }

        #endregion

        #region Konstruktor
        /// <summary>
        /// Builds the instance by loading every asset it assigns in a fixed sequence. The fully
        /// qualified Game type is used because this class's own name is ContentManager.
        /// </summary>
        public ContentManager(Microsoft.Xna.Framework.Game game)
        {
            // Registers before any asset is loaded. GameServiceContainer.AddService throws if
            // IContentManager is already registered, so a second instance for the same Game cannot
            // be created this way.
            game.Services.AddService(typeof(IContentManager), this);
            // Loading Layer0
            this.colItem = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Item_Atom_diffuse_128");
            this.norItem = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Item_Atom_normals_128");
            this.specItem = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Item_Atom_spec_128");
            // The item mesh is loaded after its textures. Order does not matter here because each
            // Load writes only its own field.
            this.mItem = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_Prop_Item_00");
            // Only one gladiator mesh is loaded. Colour variants come from the separate texture
            // sets loaded at the end, not from extra models.
            this.mGladiator = game.Content.Load<Model>(@"Game\Gladiator\Mesh\mod_ch_gladiator");

            // Tank, health bar, power bar, glass and liquid meshes are all loaded as 00/01 pairs
            // from Game\Arena\Mesh.
            this.mTank00 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankMain_00");
            this.mTank01 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankMain_01");
            this.mHealthBar00 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankHealthBar_00");
            this.mHealthBar01 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankHealthBar_01");
            this.mPowerBar00 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankPowerBar_00");
            this.mPowerBar01 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankPowerBar_01");
            this.mTankGlass00 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankGlass_00");
            this.mTankGlass01 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankGlass_01");
            this.mTankLiquide00 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankLiquid_00");
            this.mTankLiquide01 = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_TankLiquid_01");
            // Lane and canyon are loaded from assets with the _00 suffix, like the other arena
            // pieces.
            this.mLane = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_Lane_00");
            this.mCanyon = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_Canyon_00");
            // The ball is loaded from the Game folder root, not from Game\Arena\Mesh.
            this.mBall = game.Content.Load<Model>(@"Game\Mod_BallSphere");
            // The path starts with the Particel folder. A renamed or moved asset must keep this
            // exact folder name or the load throws.
            this.mLaserTarget = game.Content.Load<Model>(@"Particel\Mod_LaserTarget");
            this.mWall = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_Wall_00");
            this.mLaneGitter = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_Lane_gitter_00");
            this.mPipes = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_Pipes_00");
            this.mRiver = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_River_00");

            // ChoosePlayer
            this.mChoosePlayerScreenHoverPlane = game.Content.Load<Model>(@"Screens\ChoosePlayer\Mod_ChoosePlayerInfo_Plane_00");
            // From here down to the fonts, every Texture2D comes from Screens\ChoosePlayer,
            // following the hover-plane model loaded just above.
            this.t2DBackground = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\Menu_Back");
            this.t2DSmallFrame = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\Small_Frame");
            this.t2DBigFrame = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\Big_Frame");
            this.t2DDiko = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\choose_diko");
            this.t2DGooze = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\choose_gooze");
            this.t2DNihil = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\choose_nihil");
            this.t2DIsi = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\choose_isi");
            // P1 and P2 are loaded as two separate textures, one per player.
            this.t2DPlayer1 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\P1");
            this.t2DPlayer2 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\P2");
            this.t2DAButton = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\a_button");
            this.t2DBButton = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\b_button");
            // The left and right handicap images are loaded separately from the three value images
            // that follow.
            this.t2DHandicapLeft = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\handicap_left");
            this.t2DHandicapRight = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\handicap_right");
            this.t2DHandicap75 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\handicap_75");
            this.t2DHandicap100 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\handicap_100");
            this.t2DHandicap150 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\handicap_150");
            this.t2DSmallBar2 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\bar2");
            this.t2DSmallBar3 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\bar3");
            this.t2DSmallBar4 = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\bar4");
            this.t2DInterlace = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\interlace");
            // Symbol images load in the order Diko, Nihil, Gooze, Isi. This differs from the
            // choose_ order above but has no effect, since each goes to its own field.
            this.t2DDikoSymbol = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\symbol_diko");
            this.t2DNihilSymbol = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\symbol_nihil");
            this.t2DGoozeSymbol = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\symbol_gooze");
            this.t2DIsiSymbol = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\symbol_isi");
            // Both fonts come from the Fonts folder. Each asset name ends in a number, which must
            // match the compiled SpriteFont asset name exactly.
            this.spriteFontVS = game.Content.Load<SpriteFont>(@"Fonts\Decrepit72");
            this.spriteFontPlayerName = game.Content.Load<SpriteFont>(@"Fonts\Prefix20");

            // Helm, Textures etc.
            this.colBlueGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorBLUE_col_00");
            // Each body texture set has three loads, and the colour in the asset name must match
            // the colour in the field name.
            this.norBlueGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorBLUE_nor_00");
            this.specBlueGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorBLUE_spec_00");

            // Green body set, loaded from GladiatorGREEN assets.
            this.colGreenGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorGREEN_col_00");
            this.norGreenGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorGREEN_nor_00");
            this.specGreenGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorGREEN_spec_00");

            // Yellow body set, loaded from GladiatorYELLOW assets.
            this.colYellowGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorYELLOW_col_00");
            this.norYellowGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorYELLOW_nor_00");
            this.specYellowGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorYELLOW_spec_00");

            // Red body set, loaded from GladiatorRED assets.
            this.colRedGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorRED_col_00");
            this.norRedGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorRED_nor_00");
            this.specRedGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_GladiatorRED_spec_00");

            // Helm sets follow, red first. Body sets began with blue, but each load stays
            // independent, so order only decides which missing asset is reported first.
            this.colHelmRedGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetRED_col_00");
            this.norHelmRedGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetRED_nor_00");
            this.specHelmRedGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetRED_spec_00");

            // Blue helm set, loaded from HemetBLUE assets.
            this.colHelmBlueGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetBLUE_col_00");
            this.norHelmBlueGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetBLUE_nor_00");
            this.specHelmBlueGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetBLUE_spec_00");

            // Green helm set, loaded from HemetGREEN assets.
            this.colHelmGreenGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetGREEN_col_00");
            this.norHelmGreenGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetGREEN_nor_00");
            this.specHelmGreenGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetGREEN_spec_00");

            // Yellow helm set, loaded from HemetYELLOW assets.
            this.colHelmYellowGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetYELLOW_col_00");
            this.norHelmYellowGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetYELLOW_nor_00");
            // This is the last load. Once it returns, every field the constructor assigns holds
            // its asset, and the registered service is ready for use.
            this.specHelmYellowGladiator = game.Content.Load<Texture2D>(@"Game\Gladiator\Texture\Tex_Ch_HemetYELLOW_spec_00");
        }
        #endregion
    }
}
