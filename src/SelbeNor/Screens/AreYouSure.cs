/*
 * Asks a yes-or-no question using only the master pad. Each Update checks B first, then lets
 * PauseScreen.SelectEntry change iCurrentState and bKeyLockerStick in place, then checks A. Draw
 * passes the same state to PauseScreen.DrawMenu, so this screen shares its selection logic and
 * layout with the pause screen. The selection goes back to 240 whenever Activate is set.
 */
namespace SelbeNor.Screens
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using BravoRio.Engine.Generals;
    using SelbeNor.Audio;
    /// <summary>
    /// Asks before a paused match is quit: yes (240) leaves for the main menu, no (260) or B goes
    /// back to the pause screen. ScreenManager resets the match.
    /// </summary>
    public class AreYouSure : BaseScreen
    {

        #region Declerations

        /// <summary>
        /// Passed by ref to SelectEntry, so its value carries over from one Update to the next.
        /// </summary>
        bool bKeyLockerStick;
        int iCurrentState;                   // the current State 240 Yes 260 No

        Texture2D blankTexture;
        Texture2D t2DAreYouSure;
        Texture2D t2DYes;
        Texture2D t2DYesSelecter;
        Texture2D t2DNo;
        Texture2D t2DNoSelecter;

        #endregion

        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                // Setting Activate to either value resets the selection to yes, so the screen also
                // comes back on yes after it was deactivated.
                iCurrentState = 240;
            }
        }

        public AreYouSure(Game game, int iId)
            : base(game, iId)
        {
            iCurrentState = 240;

            sb = new SpriteBatch(game.GraphicsDevice);
            blankTexture = game.Content.Load<Texture2D>("Screens\\ChoosePlayer\\Menu_Back");
            t2DAreYouSure = game.Content.Load<Texture2D>("Screens\\AreYouSure\\AreYouSure");
            t2DYes = game.Content.Load<Texture2D>("Screens\\AreYouSure\\AreYouSure_Yes");
            t2DYesSelecter = game.Content.Load<Texture2D>("Screens\\AreYouSure\\AreYouSure_Yes_select");
            t2DNo = game.Content.Load<Texture2D>("Screens\\AreYouSure\\AreYouSure_No");
            t2DNoSelecter = game.Content.Load<Texture2D>("Screens\\AreYouSure\\AreYouSure_No_select");
        }

        public override ScreenManager.ScreenManager.ScreenName Update()
        {
            // CInput's flag getters read the controller that was assigned last, so the master must
            // be assigned before any flag is read.
            iInput.AsignePlayerIndex(eController.Master);

            // B is checked before SelectEntry runs, so leaving with B never moves the selection.
            if (iInput.BButtonBActivate)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                return ScreenManager.ScreenManager.ScreenName.PauseScreen;
            }

            PauseScreen.SelectEntry(ref iCurrentState, ref bKeyLockerStick, iGlobalVariable, iSoundManager);

            if (iInput.BButtonAActivate)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuOK);
                if (iCurrentState == 240)
                {
                    return ScreenManager.ScreenManager.ScreenName.MainMenu;
                }
                // Any other state, which here is 260, also goes back to the pause screen.
                return ScreenManager.ScreenManager.ScreenName.PauseScreen;
            }

            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        public override void Draw()
        {
            // Each entry gets its select texture only while it is current: 240 highlights yes and
            // 260 highlights no.
            PauseScreen.DrawMenu(sb, iGlobalVariable, t2DAreYouSure,
                iCurrentState == 240 ? t2DYesSelecter : t2DYes,
                iCurrentState == 260 ? t2DNoSelecter : t2DNo,
                blankTexture);
        }
    }
}
