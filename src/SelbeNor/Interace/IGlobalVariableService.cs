/*
 * Acts as the game's service for shared settings. The constructor registers it under
 * IGlobalVariable and loads the starting GlobalVariable from GlobalVariable.xml. It also builds
 * the render target, Logic, item and 2D renderer that the interface getters later return.
 * LoadPlayerSkill and loadDifficulty each swap in a freshly deserialized GlobalVariable and copy
 * selected runtime fields across by hand, so any field not copied returns to the file's value.
 * Because the instance is replaced rather than edited, a reference taken earlier from
 * GetGlobalVariable keeps pointing at the old object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using SelbeNor.Entity;
using SelbeNor.General;
using Microsoft.Xna.Framework.Input;

using SkinnedModel;


namespace SelbeNor.Interace
{
    /// <summary>
    /// The sound and content managers are looked up from game.Services in the constructor. Those
    /// services must already be registered, or GetService returns null for them.
    /// </summary>
    public class IGlobalVariableService : IGlobalVariable
    {
        GlobalVariable CGlobalVarible;
        Settings setting;
        _2DRenderer C2dRenderer;
        /// <summary>
        /// The reader and serializer are fields that get reused: the character switch in
        /// LoadPlayerSkill deserializes with the serializer created earlier in the same call.
        /// </summary>
        System.IO.TextReader r;
        System.Xml.Serialization.XmlSerializer s;
        ISoundManager iSoundManager;
        IContentManager iContentManager;
        RenderTarget2D renderTarget;
        Logic CLogic;
        Item CItem;
        SkinningData GladiatorSkinningData;

        public IGlobalVariableService(GameServiceContainer service, Game game)
        {
            // Setting wieder auf die Orginal Einstellung setzen.
            setting.iMusik = 100;
            setting.iSfx = 100;
            setting.iVoice = 100;
            setting.fBrightess = 1.0f;
            setting.bRumbel = true;
            setting.bModeratorOff = true;
            setting.iRoundCount = 3;

            // Registration happens before the rest of the constructor runs, so the container
            // already holds this instance while CGlobalVarible is still unset.
            service.AddService(typeof(IGlobalVariable), this);
            GlobalVariable temp = new GlobalVariable();
            
            // XML Datei holen
            s = new System.Xml.Serialization.XmlSerializer(typeof(GlobalVariable));
            // The path is relative to the process working directory; if the file is missing,
            // StreamReader throws and construction fails.
            r = new System.IO.StreamReader("GlobalVariable.xml");

            temp = (GlobalVariable)s.Deserialize(r);
            r.Close();
            C2dRenderer = new _2DRenderer(game);
            iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));
            iContentManager = (IContentManager)game.Services.GetService(typeof(IContentManager));

            PresentationParameters pp = game.GraphicsDevice.PresentationParameters;
            // The target is created once, sized to the back buffer at construction time, with one
            // level and in the display mode's format.
            renderTarget = new RenderTarget2D(game.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, game.GraphicsDevice.DisplayMode.Format);
            CLogic = new Logic(ref game);
            // Gladiator Skin Daten
            GladiatorSkinningData = game.Content.Load<Model>(@"Game\Gladiator\Mesh\mod_ch_gladiator").Tag as SkinningData;

            CGlobalVarible = temp;
            // These are written after deserialization, so the device's viewport takes precedence
            // over the file.
            CGlobalVarible.iViewportWidth = game.GraphicsDevice.Viewport.Width;
            CGlobalVarible.iViewportHeight = game.GraphicsDevice.Viewport.Height;

            // A single Item is built here, and getItem hands out this same instance to every
            // caller.
            CItem = new SelbeNor.Entity.Item(game);
            CItem.model = game.Content.Load<Microsoft.Xna.Framework.Graphics.Model>(@"Game\Arena\Mesh\Mod_Prop_Item_00");
            CItem.colMap = game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Game\Arena\Texture\Item_Atom_diffuse_128");
            CItem.norMap = game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Game\Arena\Texture\Item_Atom_normals_128");
            CItem.specMap = game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Game\Arena\Texture\Item_Atom_spec_128");

            CItem.position = Microsoft.Xna.Framework.Vector3.Zero;
            CItem.scale = 1.0f;

            CItem.LoadAnimation();
        }

        #region IGlobalVariable Members

        /// <summary>
        /// The getters return the objects built once in the constructor, so every caller shares the
        /// same render target, Logic, item and skinning data.
        /// </summary>
        void IGlobalVariable.getItem(out Item cItem)
        {
            cItem = CItem;
        }

        void IGlobalVariable.getGladiatorSkinningData(out SkinningData GladiatorSkinning)
        {
            GladiatorSkinning = GladiatorSkinningData;
        }

        RenderTarget2D IGlobalVariable.getRenderTarget()
        {
            return renderTarget;
            
        }

        Logic IGlobalVariable.getLogic()
        {
            return CLogic;
        }

        void IGlobalVariable.setRenderTarget(RenderTarget2D renderTarget)
        {
            
        }


        #endregion

        #region IGlobalVariable Members

        /// <summary>
        /// Only stores the three values; nothing is drawn or played here.
        /// </summary>
        void IGlobalVariable.DisplayPlayerHit(Vector3 vBallPosition, bool bIs5Hit)
        {
            CGlobalVarible.bDisplayHit = true;
            CGlobalVarible.vBallPosition = vBallPosition;

            CGlobalVarible.bIs5Hit = bIs5Hit;

        }

        GlobalVariable IGlobalVariable.GetGlobalVariable()
        {
            return CGlobalVarible;
        }

        IContentManager IGlobalVariable.GetContentManager()
        {
            return iContentManager;
        }

        Settings IGlobalVariable.getSettings()
        {
            return setting;
        }

        /// <summary>
        /// Volumes are kept as 0 to 100 integers and passed on as 0 to 1 floats. Dividing by 100.0f
        /// keeps the division in floating point, so iMusik 75 gives 0.75 rather than truncating to
        /// 0.
        /// </summary>
        void IGlobalVariable.setSettings(Settings settings)
        {
            // Einstellungen aktualisieren.
            iSoundManager.SetMusikVolumeLevel(settings.iMusik / 100.0f);
            iSoundManager.SetVoiceVolumeLevel(settings.iVoice / 100.0f);
            iSoundManager.SetSfxVolumeLevel(settings.iSfx / 100.0f);
            setting = settings;
        }

        #endregion

        #region GLOBALE Next Methoden

        /// <summary>
        /// Each renderer overload forwards its arguments unchanged to the matching _2DRenderer
        /// method.
        /// </summary>
        void IGlobalVariable.AddFontToRenderer(string strText, Vector2 vPosition)
        {
            C2dRenderer.AddFont(strText, vPosition);
        }


        void IGlobalVariable.AddFontToRenderer(string strText, Vector2 vPosition, Color color)
        {
            C2dRenderer.AddFont(strText, vPosition, color);
        }

        void IGlobalVariable.AddFontToRenderer(string strText, Vector2 vPosition, Color color, SpriteFont spriteFont)
        {
            C2dRenderer.AddFont(strText, vPosition, color, spriteFont);
        }

        void IGlobalVariable.ClearFontRenderer()
        {
            C2dRenderer.ClearFontRenderer();
        }

        void IGlobalVariable.changeDrawOrderOf2DRenderer(int iDrawOrder)
        {
            C2dRenderer.changeDrawOrder(iDrawOrder);
        }

        void IGlobalVariable.AddTextureToRenderer(Texture2D t2d, Vector2 vPosition)
        {
            C2dRenderer.AddTexture(t2d, vPosition);
        }
        void IGlobalVariable.AddTextureToRenderer(Texture2D t2d, Rectangle rRect)
        {
            C2dRenderer.AddTexture(t2d, rRect);
        }

        void IGlobalVariable.AddTexture(Texture2D t2d, Vector2 vPosition, byte byBlendValue)
        {
            C2dRenderer.AddTexture(t2d, vPosition, byBlendValue);
        }

        void IGlobalVariable.AddTextureToRenderer(Texture2D t2d, Vector2 vPosition, SpriteEffects sprEffect)
        {
            C2dRenderer.AddTexture(t2d, vPosition, sprEffect);
        }

        void IGlobalVariable.ClearTextureRender()
        {
            C2dRenderer.ClearTextureRenderer();
        }

        #endregion

        /// <summary>
        /// Lädt die Charakter Einstellungen.
        /// </summary>
        /// <param name="iPlayer1">0 == Diko, 1 == Nihl, 2 == Gooze</param>
        /// <param name="iPlayer2">0 == Diko, 1 == Nihl, 2 == Gooze</param>
        void IGlobalVariable.LoadPlayerSkill(int iPlayer1, int iPlayer2, int iHandicapPlayer1, int iHandicapPlayer2)
        {
            // State is saved first because the whole instance is about to be replaced by a file
            // load. TempHold keeps the old object itself: the assignment copies the reference, and
            // CGlobalVarible is then pointed at a new object.
            short TempGameMode = CGlobalVarible.sGameMode;

            GlobalVariable TempHold = new GlobalVariable();
            TempHold = CGlobalVarible;

            bool TempSetTheSecondaryController = CGlobalVarible.SETSECONDARYCONTROLLE;
            int TempRoundCounterPlayer1Number0 = CGlobalVarible.iRoundCounterPlayer1Number0;
            int TempRoundCounterPlayer1Number1 = CGlobalVarible.iRoundCounterPlayer1Number1;
            int TempRoundCounterPlayer2Number0 = CGlobalVarible.iRoundCounterPlayer2Number0;
            int TempRoundCounterPlayer2Number1 = CGlobalVarible.iRoundCounterPlayer2Number1;
            bool TempRumbelUnMute = CGlobalVarible.bRumbelActivated;
            bool TempGameresolution640x576 = CGlobalVarible.IsResolution640x576;

            // HardcoreToMorrow mode reloads its own base file and every other mode reloads
            // GlobalVariable.xml. In both cases, values changed at runtime and not copied back
            // below return to the file's values.
            if (CGlobalVarible.sGameMode == Screens.Mode.HardcoreToMorrow)
            {
                GlobalVariable TempSpeicher = new GlobalVariable();
                // XML Datei holen
                s = new System.Xml.Serialization.XmlSerializer(typeof(GlobalVariable));
                r = new System.IO.StreamReader("HardCore2Morrow.xml");
                TempSpeicher = (GlobalVariable)s.Deserialize(r);
                r.Close();
                CGlobalVarible = TempSpeicher;
            }
            else
            {
                GlobalVariable TempSpeicher = new GlobalVariable();
                // XML Datei holen
                s = new System.Xml.Serialization.XmlSerializer(typeof(GlobalVariable));
                r = new System.IO.StreamReader("GlobalVariable.xml");
                TempSpeicher = (GlobalVariable)s.Deserialize(r);
                r.Close();
                CGlobalVarible = TempSpeicher;
            }


            CGlobalVarible.SETSECONDARYCONTROLLE = TempSetTheSecondaryController;
            CGlobalVarible.iRoundCounterPlayer1Number0 = TempRoundCounterPlayer1Number0;
            CGlobalVarible.iRoundCounterPlayer1Number1 = TempRoundCounterPlayer1Number1;
            CGlobalVarible.iRoundCounterPlayer2Number0 = TempRoundCounterPlayer2Number0;
            CGlobalVarible.iRoundCounterPlayer2Number1 = TempRoundCounterPlayer2Number1;
            CGlobalVarible.bRumbelActivated = TempRumbelUnMute;
            CGlobalVarible.IsResolution640x576 = TempGameresolution640x576;

            CGlobalVarible.MASTERPLAYER = TempHold.MASTERPLAYER;
            CGlobalVarible.SECONDARYPLAYER = TempHold.SECONDARYPLAYER;

            // AI tuning is taken from the previous instance, so AI values set by an earlier
            // loadDifficulty survive this reload. The soft-finisher AI fields are not in this list
            // and come from the file.
            CGlobalVarible.fAIPerfectHitPercent = TempHold.fAIPerfectHitPercent;
            CGlobalVarible.fAILaserTargetDiff = TempHold.fAILaserTargetDiff;
            CGlobalVarible.fAILaserLatencyTimer = TempHold.fAILaserLatencyTimer;
            CGlobalVarible.fAIBoundary = TempHold.fAIBoundary;
            CGlobalVarible.fAIStartGameLatency = TempHold.fAIStartGameLatency;
            CGlobalVarible.fAILatencyTimer = TempHold.fAILatencyTimer;
            CGlobalVarible.fAIInaccuracy = TempHold.fAIInaccuracy;
            CGlobalVarible.fAIMiddlePointInacccuracy = TempHold.fAIMiddlePointInacccuracy;
            CGlobalVarible.fAIMiddlePointLatency = TempHold.fAIMiddlePointLatency;
            CGlobalVarible.fAIFinisherFailPercent = TempHold.fAIFinisherFailPercent;
            CGlobalVarible.fAIFinisherFailPercentSecond = TempHold.fAIFinisherFailPercentSecond;
            CGlobalVarible.fAIFinisherTimer = TempHold.fAIFinisherTimer;
            CGlobalVarible.fAIFinisherSameButtonTimer = TempHold.fAIFinisherSameButtonTimer;
            // The game mode is restored after the file load, so the mode that chose the file also
            // stays in effect.
            CGlobalVarible.sGameMode = TempGameMode;


            // Character files are also deserialized as GlobalVariable, but only sBallDamage,
            // sHealtBar and fPlayerSpeed are read from them, and each is added to the base value.
            // Any index other than 0, 1 or 2 takes the default branch and uses the base values
            // alone.
            GlobalVariable temp = new GlobalVariable();

            switch (iPlayer1)
            {
                case 0:
                    r = new System.IO.StreamReader("Diko.xml");
                    temp = (GlobalVariable)s.Deserialize(r);
                    r.Close();
                    CGlobalVarible.sBallDamagePlayer1 = (short)( temp.sBallDamage + CGlobalVarible.sBallDamage);
                    // Health is (character + base) / 100 times the handicap, truncated by the
                    // short cast. For example, 20 + 20 = 40, divided by 100 is 0.4; a handicap of
                    // 50 then gives 20, a handicap of 100 gives 40, and a handicap of 0 gives 0.
                    CGlobalVarible.sHealtBarPlayer1 = (short) ((((float)(temp.sHealtBar + CGlobalVarible.sHealtBar) / 100.0f)) * ((float)iHandicapPlayer1));
                    CGlobalVarible.fPlayer1Speed = temp.fPlayerSpeed + CGlobalVarible.fPlayerSpeed;
                    break;
                case 1:
                    r = new System.IO.StreamReader("Nihl.xml");
                    temp = (GlobalVariable)s.Deserialize(r);
                    r.Close();
                    CGlobalVarible.sBallDamagePlayer1 = (short)(temp.sBallDamage + CGlobalVarible.sBallDamage);
                    CGlobalVarible.sHealtBarPlayer1 = (short) ((((float)(temp.sHealtBar + CGlobalVarible.sHealtBar) / 100.0f)) * ((float)iHandicapPlayer1));
                    CGlobalVarible.fPlayer1Speed = temp.fPlayerSpeed + CGlobalVarible.fPlayerSpeed;
                    break;
                case 2:
                    r = new System.IO.StreamReader("Gooze.xml");
                    temp = (GlobalVariable)s.Deserialize(r);
                    r.Close();
                    CGlobalVarible.sBallDamagePlayer1 = (short)(temp.sBallDamage + CGlobalVarible.sBallDamage);
                    CGlobalVarible.sHealtBarPlayer1 = (short) ((((float)(temp.sHealtBar + CGlobalVarible.sHealtBar) / 100.0f)) * ((float)iHandicapPlayer1));
                    CGlobalVarible.fPlayer1Speed = temp.fPlayerSpeed + CGlobalVarible.fPlayerSpeed;
                    break;
                default:
                    CGlobalVarible.sBallDamagePlayer1 = CGlobalVarible.sBallDamage;
                    // With no character, health is base / 100 times the handicap: a base of 20
                    // with a handicap of 100 gives 20.
                    CGlobalVarible.sHealtBarPlayer1 = (short) (((float)CGlobalVarible.sHealtBar / 100.0f) * ((float )iHandicapPlayer1));
                    CGlobalVarible.fPlayer1Speed = CGlobalVarible.fPlayerSpeed;
                    break;
            }
            // Player 2 follows the same rules, using iHandicapPlayer2 and writing the Player2
            // fields.
            switch (iPlayer2)
            {
                case 0:
                    r = new System.IO.StreamReader("Diko.xml");
                    temp = (GlobalVariable)s.Deserialize(r);
                    r.Close();
                    CGlobalVarible.sBallDamagePlayer2 = (short)(temp.sBallDamage + CGlobalVarible.sBallDamage);
                    CGlobalVarible.sHealtBarPlayer2 = (short) ((((float)(temp.sHealtBar + CGlobalVarible.sHealtBar) / 100.0f)) * ((float)iHandicapPlayer2));
                    CGlobalVarible.fPlayer2Speed = temp.fPlayerSpeed + CGlobalVarible.fPlayerSpeed;
                    break;
                case 1:
                    r = new System.IO.StreamReader("Nihl.xml");
                    temp = (GlobalVariable)s.Deserialize(r);
                    r.Close();
                    CGlobalVarible.sBallDamagePlayer2 = (short)(temp.sBallDamage + CGlobalVarible.sBallDamage);
                    CGlobalVarible.sHealtBarPlayer2 = (short) ((((float)(temp.sHealtBar + CGlobalVarible.sHealtBar) / 100.0f)) * ((float)iHandicapPlayer2));
                    CGlobalVarible.fPlayer2Speed = temp.fPlayerSpeed + CGlobalVarible.fPlayerSpeed;
                    break;
                case 2:
                    r = new System.IO.StreamReader("Gooze.xml");
                    temp = (GlobalVariable)s.Deserialize(r);
                    r.Close();
                    CGlobalVarible.sBallDamagePlayer2 = (short)(temp.sBallDamage + CGlobalVarible.sBallDamage);
                    CGlobalVarible.sHealtBarPlayer2 = (short) ((((float)(temp.sHealtBar + CGlobalVarible.sHealtBar) / 100.0f)) * ((float)iHandicapPlayer2));
                    CGlobalVarible.fPlayer2Speed = temp.fPlayerSpeed + CGlobalVarible.fPlayerSpeed;
                    break;
                default:
                    CGlobalVarible.sBallDamagePlayer2 = CGlobalVarible.sBallDamage;
                    CGlobalVarible.sHealtBarPlayer2 = (short)((CGlobalVarible.sHealtBar / 100.0f) * ((float)iHandicapPlayer2));
                    CGlobalVarible.fPlayer2Speed = CGlobalVarible.fPlayerSpeed;
                    break;
            }
			

            // Starting values are recorded only after the character and handicap adjustments, so
            // each Orig or Origin field matches its adjusted working value at match start. Ball,
            // laser-target and shock speeds are copied straight from the freshly loaded file.
            CGlobalVarible.sHealthBarPlayer1Orig = CGlobalVarible.sHealtBarPlayer1;
            CGlobalVarible.sHealthBarPlayer2Orig = CGlobalVarible.sHealtBarPlayer2;

            // The raw indices are stored even when they took the default branch; an int outside
            // short range wraps in the unchecked cast.
            CGlobalVarible.sPlayer1Char = (short)iPlayer1;
            CGlobalVarible.sPlayer2Char = (short)iPlayer2;

            CGlobalVarible.fBallSpeedOriginal = CGlobalVarible.fBallSpeed;

            CGlobalVarible.fPlayer1SpeedOrigin = CGlobalVarible.fPlayer1Speed;
            CGlobalVarible.fPlayer2SpeedOrigin = CGlobalVarible.fPlayer2Speed;

            CGlobalVarible.fLaserTargetSpeedOrigin = CGlobalVarible.fLaserTargetSpeed;
            CGlobalVarible.fShockSpeedOrigin = CGlobalVarible.fShockSpeed;
        }

        /// <summary>
        /// Loads Soft.xml, Hard.xml or HardCore.xml for the exact, case-sensitive strings Soft,
        /// Hard and HardCore, and GlobalVariable.xml for any other string, including null. Only the
        /// controller assignments, secondary-controller flag, rumble, round counters and resolution
        /// flag are carried over. Game mode, AI values and everything else come from the file. No
        /// character values are applied, so calling this after LoadPlayerSkill sets per-player
        /// health, damage and speed back to the file's values.
        /// </summary>
        void IGlobalVariable.loadDifficulty(string strMode)
        {
            System.Xml.Serialization.XmlSerializer sD = new System.Xml.Serialization.XmlSerializer(typeof(GlobalVariable));
            GlobalVariable xc = new GlobalVariable();
            System.IO.TextReader rD;

            if (strMode == "Soft")
            {
                rD = new System.IO.StreamReader("Soft.xml");
            }
            else if (strMode == "Hard")
            {
                rD = new System.IO.StreamReader("Hard.xml");
            }
            else if (strMode == "HardCore")
            {
                rD = new System.IO.StreamReader("HardCore.xml");
            }
            else
            {
                rD = new System.IO.StreamReader("GlobalVariable.xml");
            }

            // The swap into CGlobalVarible happens only after this point, so if the file is
            // missing or cannot be deserialized, the exception leaves the shared instance
            // untouched.
            xc = (GlobalVariable)sD.Deserialize(rD);
            rD.Close();

            // Temp Variable zum zwischenlagern
            bool bTempBRumbelActivated = CGlobalVarible.bRumbelActivated;
            // Hier müssen die Contoller Einstellungen zwischengelagert werden.
            Microsoft.Xna.Framework.PlayerIndex TheMaster = CGlobalVarible.MASTERPLAYER;
            Microsoft.Xna.Framework.PlayerIndex TheSecondary = CGlobalVarible.SECONDARYPLAYER;


            bool TempSetTheSecondaryController = CGlobalVarible.SETSECONDARYCONTROLLE;
            int TempRoundCounterPlayer1Number0 = CGlobalVarible.iRoundCounterPlayer1Number0;
            int TempRoundCounterPlayer1Number1 = CGlobalVarible.iRoundCounterPlayer1Number1;
            int TempRoundCounterPlayer2Number0 = CGlobalVarible.iRoundCounterPlayer2Number0;
            int TempRoundCounterPlayer2Number1 = CGlobalVarible.iRoundCounterPlayer2Number1;
            bool TempGameresolution640x576 = CGlobalVarible.IsResolution640x576;

            // From here on CGlobalVarible is the new object, and any reference obtained earlier
            // from GetGlobalVariable still points at the old one.
            CGlobalVarible = xc;
            CGlobalVarible.MASTERPLAYER = TheMaster;
            CGlobalVarible.SECONDARYPLAYER = TheSecondary;
            CGlobalVarible.bRumbelActivated = bTempBRumbelActivated;

            CGlobalVarible.SETSECONDARYCONTROLLE = TempSetTheSecondaryController;
            CGlobalVarible.iRoundCounterPlayer1Number0 = TempRoundCounterPlayer1Number0;
            CGlobalVarible.iRoundCounterPlayer1Number1 = TempRoundCounterPlayer1Number1;
            CGlobalVarible.iRoundCounterPlayer2Number0 = TempRoundCounterPlayer2Number0;
            CGlobalVarible.iRoundCounterPlayer2Number1 = TempRoundCounterPlayer2Number1;
            CGlobalVarible.IsResolution640x576 = TempGameresolution640x576;
        }
    }
}
