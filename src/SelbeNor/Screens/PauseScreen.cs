namespace SelbeNor.Screens
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using BravoRio.Engine.Generals;
    using SelbeNor.Interace;
    using SelbeNor.Audio;
    /// <summary>
    /// Pause overlay over a running match. The master player resumes (240) or quits (260); quit
    /// asks AreYouSure first. Start resumes too. GlobalVariable.GAMEPAUSE is true while it is
    /// shown.
    /// </summary>
    public class PauseScreen : BaseScreen
    {

        #region Declerations

        bool bKeyLockerStick;
        /// <summary>
        /// Set on every activation: the Start press that opened the pause is still held for a few
        /// frames, so Start counts only after it has been seen released.
        /// </summary>
        bool bKeyLockerStart;
        int iCurrentState;                   // the current State 240 Resume 260 Quit

        Texture2D blankTexture;
        Texture2D t2DResume;
        Texture2D t2DResumeSelecter;
        Texture2D t2DQuit;
        Texture2D t2DQuitSelecter;

        static readonly Vector2 v2Title = new Vector2(660, 240);
        static readonly Vector2 v2FirstEntry = new Vector2(660, 420);
        static readonly Vector2 v2SecondEntry = new Vector2(660, 580);

        #endregion

        /// <summary>
        /// Showing or leaving the pause sets GAMEPAUSE, puts the cursor back on resume and locks
        /// Start until it is released.
        /// </summary>
        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                iGlobalVariable.GetGlobalVariable().GAMEPAUSE = value;
                iCurrentState = 240;
                bKeyLockerStart = true;
            }
        }

        public PauseScreen(Game game, int iId)
            : base(game, iId)
        {
            iCurrentState = 240;

            sb = new SpriteBatch(game.GraphicsDevice);
            blankTexture = game.Content.Load<Texture2D>("Screens\\ChoosePlayer\\Menu_Back");
            t2DResume = game.Content.Load<Texture2D>("Screens\\PauseScreen\\Pause_Resume");
            t2DResumeSelecter = game.Content.Load<Texture2D>("Screens\\PauseScreen\\Pause_Resume_select");
            t2DQuit = game.Content.Load<Texture2D>("Screens\\PauseScreen\\Pause_Quit");
            t2DQuitSelecter = game.Content.Load<Texture2D>("Screens\\PauseScreen\\Pause_Quit_select");
        }

        public override ScreenManager.ScreenManager.ScreenName Update()
        {
            iInput.AsignePlayerIndex(eController.Master);
            SelectEntry(ref iCurrentState, ref bKeyLockerStick, iGlobalVariable, iSoundManager);

            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).Buttons.Start == ButtonState.Released)
            {
                bKeyLockerStart = false;
            }
            else if (bKeyLockerStart == false)
            {
                return ScreenManager.ScreenManager.ScreenName.PauseScreenOff;
            }

            if (iInput.BButtonAActivate)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                if (iCurrentState == 240)
                {
                    return ScreenManager.ScreenManager.ScreenName.PauseScreenOff;
                }
                return ScreenManager.ScreenManager.ScreenName.AreYouSure;
            }

            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        public override void Draw()
        {
            DrawMenu(sb, iGlobalVariable, null,
                iCurrentState == 240 ? t2DResumeSelecter : t2DResume,
                iCurrentState == 260 ? t2DQuitSelecter : t2DQuit,
                blankTexture);
        }

        /// <summary>
        /// Moves the selection of a two-entry overlay (240 upper, 260 lower) one step per push of
        /// the master pad's left stick; the lock is released once the stick is back at rest.
        /// AreYouSure uses it too.
        /// </summary>
        internal static void SelectEntry(ref int iCurrentState, ref bool bKeyLocker, IGlobalVariable iGlobalVariable, ISoundManager iSoundManager)
        {
            float fStickY = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y;
            if (fStickY == 0.0f)
            {
                bKeyLocker = false;
            }
            else if (bKeyLocker == false)
            {
                bKeyLocker = true;
                int iNewState = fStickY > 0.0f ? 240 : 260;
                if (iNewState != iCurrentState)
                {
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_PauseButton);
                    iCurrentState = iNewState;
                }
            }
        }

        /// <summary>
        /// Draws a two-entry overlay over the darkened match: the optional title, then both
        /// entries. AreYouSure draws with it too.
        /// </summary>
        internal static void DrawMenu(SpriteBatch sb, IGlobalVariable iGlobalVariable, Texture2D t2DTitle, Texture2D t2DFirstEntry, Texture2D t2DSecondEntry, Texture2D blankTexture)
        {
            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
            {
                sb.Begin(SpriteBlendMode.AlphaBlend,
                        SpriteSortMode.Deferred,
                        SaveStateMode.SaveState,
                        Matrix.CreateScale(0.333f, 0.333f, 1));
            }
            else
            {
                sb.Begin(SpriteBlendMode.AlphaBlend,
                        SpriteSortMode.Deferred,
                        SaveStateMode.SaveState);
            }

            Viewport viewport = sb.GraphicsDevice.Viewport;
            sb.Draw(blankTexture,
                   new Rectangle(0, 0, viewport.Width, viewport.Height),
                   new Color(0, 0, 0, 200));
            if (t2DTitle != null)
            {
                sb.Draw(t2DTitle, v2Title, Color.White);
            }
            sb.Draw(t2DFirstEntry, v2FirstEntry, Color.White);
            sb.Draw(t2DSecondEntry, v2SecondEntry, Color.White);

            sb.End();
        }
    }
}
