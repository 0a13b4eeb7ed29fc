/*
 * Shows one full-screen image. Update reads only the master's B flag and returns MainMenu on a
 * press; otherwise it returns Null, which keeps this screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Audio;

namespace SelbeNor.Screens
{
    /// <summary>
    /// Shows the credits until the master player presses B, then goes back to the main menu.
    /// ScreenManager releases the menu video while this screen runs.
    /// </summary>
    public class Credits : BaseScreen
    {
        private Texture2D t2DCredits;

        public Credits(Game game, int iId)
            : base(game, iId)
        {
            sb = new SpriteBatch(game.GraphicsDevice);
            t2DCredits = game.Content.Load<Texture2D>(@"Screens\Credits\Credits");
        }

        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            // The B flag belongs to whichever controller was assigned last, so the master is set
            // first.
            iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);
            if (iInput.BButtonBActivate)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                return ScreenManager.ScreenManager.ScreenName.MainMenu;
            }
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        public override void Draw()
        {
            // At 640x576 everything is drawn at 0.333 scale, so a point at 1500 lands at about
            // 500.
            if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
                sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1));
            else
                sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
            sb.Draw(t2DCredits, new Vector2(0, 0), Color.White);
            // End flushes the deferred batch, which is when the credits image is drawn.
            sb.End();
        }
    }
}
