/*
 * Runs the screen for a two-player network game. The constructor creates a
 * Main.C2PlayerMultiplayer component that starts disabled and hidden. Each Update turns the
 * component on for updating and drawing, unless Start has just been pressed; in that case it
 * disables the component and asks the screen manager for the pause screen. ReInitGame hides the
 * component and leaves its session. Draw shows a title and, when bFade is set, a translucent black
 * rectangle over the whole viewport.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using SelbeNor.ScreenManager;
using SelbeNor.Interace;
#endregion

namespace SelbeNor.Screens
{
    public class OnlineMultiplayer : BaseScreen
    {
        private Texture2D blankTexture;
        private SpriteFont spriteFont;
        private bool bKeyLockerUp;
        private bool bKeyLockerDown;
        /// <summary>
        /// Start-button latch. It is set when a pause is requested and cleared only when Start
        /// reads Released, so holding Start gives one pause request instead of one per frame.
        /// </summary>
        private bool bKeyPauseScreenLocker;
        private int iCurrentState;
        private bool bFade;

        private Main.C2PlayerMultiplayer C2PlayerMultiplayer;
        private ISoundManager iSoundManager;

        private Video vIntro;
        private VideoPlayer player;

        public OnlineMultiplayer(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>(@"Fonts\Arial");
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
            bKeyPauseScreenLocker = false;
            C2PlayerMultiplayer = new Main.C2PlayerMultiplayer(game,game.Content);
            // Stays off until this screen's first Update enables it and makes it visible.
            C2PlayerMultiplayer.Enabled = false;
            C2PlayerMultiplayer.Visible = false;
            iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));
        }

        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                if (value == false)
                {
                    bKeyLockerUp = false;
                    bKeyLockerDown = false;
                    // Because Draw uses iCurrentState as the title's Y coordinate, deactivation
                    // puts the title back at y = 20.
                    iCurrentState = 20;
                }
            }
        }

        public void ReInitGame()
        {
            C2PlayerMultiplayer.Enabled = false;
            C2PlayerMultiplayer.Visible = false;
            // Both flags are cleared before the session is left, and the next Update of this
            // screen turns them back on.
            C2PlayerMultiplayer.LeaveSession();
        }

        public override ScreenManager.ScreenManager.ScreenName Update()
        {
            #region Start-Button
            if (GamePad.GetState(globals.GetGlobalVariable().MASTERPLAYER).Buttons.Start == ButtonState.Pressed)
            {
                if (!bKeyPauseScreenLocker)
                {
                    bKeyPauseScreenLocker = true;
                    // Only updating is stopped here. Visible keeps whatever value the last Update
                    // gave it.
                    C2PlayerMultiplayer.Enabled = false;
                    return ScreenManager.ScreenManager.ScreenName.PauseScreen;
                }
            }
            else
                if (GamePad.GetState(globals.GetGlobalVariable().MASTERPLAYER).Buttons.Start == ButtonState.Released)
                {
                    bKeyPauseScreenLocker = false;
                }
            #endregion
            // Runs on every frame without a fresh Start press, which re-enables the component
            // after a pause. Returning Null asks for no screen change.
            C2PlayerMultiplayer.Enabled = true;
            C2PlayerMultiplayer.Visible = true;
            return ScreenManager.ScreenManager.ScreenName.Null;
        }
        public override void Draw()
        {
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            spriteBatch.DrawString(spriteFont, "Mutliplayer", new Vector2(200, iCurrentState), Color.White);
            ///Fading with black bars
            if (bFade == true)
            {
                Viewport viewport = game.GraphicsDevice.Viewport;
                spriteBatch.Draw(blankTexture,
                       new Rectangle(0, 0, viewport.Width, viewport.Height),
                       new Color(0, 0, 0, 200));
            }

            spriteBatch.End();
        }
    }
}
