using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SelbeNor.Screens
{
    /// <summary>
    /// Title screen, the only screen active at start. It waits for Start or A on any of the four
    /// pads; that pad becomes the master pad for the rest of the game.
    /// </summary>
    public class SplashScreen : BaseScreen
    {
        #region Declerations
        private Texture2D t2DTitle;
        private Texture2D t2DPressStart;
        private Vector2 vPressStartPosition = new Vector2(640, 900);

        /// <summary>
        /// The hint blinks on a 1 second cycle: shown for the first half second, hidden for the
        /// second.
        /// </summary>
        private float fBlinkTimer;
        #endregion

        public SplashScreen(Game game, int iId)
            : base(game, iId)
        {
            sb = new SpriteBatch(game.GraphicsDevice);
            t2DTitle = game.Content.Load<Texture2D>(@"Screens\SplashScreen\SplashScreen");
            t2DPressStart = game.Content.Load<Texture2D>(@"Screens\SplashScreen\PressStart");
        }

        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            fBlinkTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (fBlinkTimer > 1)
                fBlinkTimer = 0;

            for (PlayerIndex pad = PlayerIndex.One; pad <= PlayerIndex.Four; pad++)
            {
                GamePadState state = GamePad.GetState(pad);
                if (state.Buttons.Start == ButtonState.Pressed || state.Buttons.A == ButtonState.Pressed)
                {
                    iGlobalVariable.GetGlobalVariable().MASTERPLAYER = pad;
                    // The main menu is updated in this same frame; it must not take this A press
                    // as its own.
                    iInput.setInputBack();
                    this.Activate = false;
                    return ScreenManager.ScreenManager.ScreenName.MainMenu;
                }
            }
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        public override void Draw()
        {
            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
                sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1));
            else
                sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            sb.Draw(t2DTitle, new Vector2(0, 0), Color.White);
            if (fBlinkTimer < 0.5)
                sb.Draw(t2DPressStart, vPressStartPosition, Color.White);
            sb.End();
        }
    }
}
