/*
 * Shows the trial-version purchase screen: a dimmed backdrop, a full-screen buy image and an
 * animated trigger graphic. Update runs a timer that switches the trigger between two images and
 * positions. It also reads the master gamepad's left stick to toggle a selection value between 240
 * and 260. The A button opens the marketplace or the sign-in guide. The B button either exits the
 * game or returns to the main menu, depending on a global flag. Once the guide stops reporting
 * trial mode, the screen sends the player to the main menu. Draw shrinks everything on the 640x576
 * resolution.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SelbeNor.ScreenManager;
using SelbeNor.Main;

namespace SelbeNor.Screens
{
    public class TrialMode : BaseScreen
    {
        private SpriteFont spriteFont;
        private bool bKeyLockerUp;
        private bool bKeyLockerDown;
        private bool bKeyLockerEnter;
        private int iCurrentState;

        ///textures
        private Texture2D blankTexture;

        private Texture2D t2DEndOfTrial;
        private Texture2D t2DTrial;

        ///Trigger and time
        private Texture2D t2DTriggerDown;
        private Texture2D t2DTriggerUp;
        private Texture2D t2DTrigger;
        /// <summary>
        /// Seconds since the trigger cycle last restarted. Update resets it to zero once it leaves
        /// the 0 to 1 range.
        /// </summary>
        private float fTrigerTimer;
        private Vector2 vTriggerPosition;

        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                if (value == false)
                {
                    // On deactivation the selection goes back to 240, so the next visit starts
                    // there.
                    iCurrentState = 240;
                    bKeyLockerUp = false;
                    bKeyLockerEnter = false;
                }
            }
        }

        public TrialMode(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>(@"Fonts\Arial");
            iCurrentState = 240;
            bKeyLockerUp = false; bKeyLockerEnter = false;
            blankTexture = game.Content.Load<Texture2D>(@"Screens\ChoosePlayer\Menu_Back");
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
            t2DEndOfTrial = game.Content.Load<Texture2D>(@"Screens\TrialMode\BuyFullgame");
            t2DTriggerDown = game.Content.Load<Texture2D>(@"Screens\TrialMode\Trigger_down");
            t2DTriggerUp = game.Content.Load<Texture2D>(@"Screens\TrialMode\Trigger_top");
            t2DTrigger = t2DTriggerUp;
            vTriggerPosition = new Vector2(104, -59);
        }

        ///update the screen
        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            fTrigerTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Traced cycle: at 0.2 s the up image is drawn at (104, -59), and at 0.7 s the down
            // image at (326, 560). Once the timer passes 1 it is zeroed, and the next frame starts
            // again with the up image. A value of exactly 0.5 also takes the reset branch.
            if (fTrigerTimer < 0.5)
            {
                t2DTrigger = t2DTriggerUp;
                vTriggerPosition.X = 104;
                vTriggerPosition.Y = -59;
            }
            else if(fTrigerTimer > 0.5 && fTrigerTimer < 1)
            {
                t2DTrigger = t2DTriggerDown;
                vTriggerPosition.X = 326;
                vTriggerPosition.Y = 560;
            }
            else
                fTrigerTimer = 0;

            // Binds the shared input helper to the master controller before its A and B flags are
            // read below.
            iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);
            #region Up
            // Pushing up moves the selection from 260 to 240 and leaves any other value unchanged.
            // The latch clears only when the stick's Y reads exactly zero, so a stick resting
            // slightly off centre keeps blocking repeats.
            if (GamePad.GetState(globals.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y > 0)
            {
                if (bKeyLockerUp == false)
                {
                    bKeyLockerUp = true;
                    switch (iCurrentState)
                    {
                        case 260:
                            iCurrentState = 240;
                            break;
                    }
                }
            }
            else if (GamePad.GetState(globals.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0)
                bKeyLockerUp = false;
            #endregion
            #region Down
            // Mirror of the up block: a push turns 240 into 260 once.
            if (GamePad.GetState(globals.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y < 0)
            {
                if (bKeyLockerDown == false)
                {
                    bKeyLockerDown = true;
                    switch (iCurrentState)
                    {
                        case 240:
                            iCurrentState = 260;
                            break;
                    }
                }
            }
            else if (GamePad.GetState(globals.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0)
                bKeyLockerDown = false;
            #endregion
            #region A-Button
            if (iInput.BButtonAActivate)
            {
                try
                {
                    // If the master player is signed in, the marketplace opens for that gamer's
                    // controller. Otherwise the sign-in guide opens with one pane, limited to
                    // online profiles. Any exception thrown by the lookup or the guide call falls
                    // back to showing sign-in.
                    if (Gamer.SignedInGamers[globals.GetGlobalVariable().MASTERPLAYER] != null)
                    {
                        if (!Guide.IsVisible && !Guide.IsVisible)
                            Guide.ShowMarketplace(Gamer.SignedInGamers[globals.GetGlobalVariable().MASTERPLAYER].PlayerIndex);
                    }
                    else
                    {
                        if (!Guide.IsVisible)
                            Guide.ShowSignIn(1, true);
                    }
                }
                catch
                {
                    if (!Guide.IsVisible)
                        Guide.ShowSignIn(1, true);
                }
            }
            #endregion
            #region B-Button
            // When bGameExitInTrialMode is set, the game is disposed and told to exit. In that
            // case nothing is returned, so the trial check below still runs in the same frame.
            if (iInput.BButtonBActivate)
                if (globals.GetGlobalVariable().bGameExitInTrialMode)
                {
                    this.game.Dispose();
                    this.game.Exit();
                }
                else
                    return ScreenManager.ScreenManager.ScreenName.MainMenu;
            #endregion
            #region Proof For Trial/Fullgame
            // Checked on every frame, so buying the full game while this screen is open leads to
            // the main menu.
            if (!Guide.IsTrialMode)
            {
                return ScreenManager.ScreenManager.ScreenName.MainMenu;
            }
            #endregion
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// Draw screen, fade, fading
        public override void Draw()
        {
            if (globals.GetGlobalVariable().IsResolution640x576)
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.32f, 0.32f, 1));
            else
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            Viewport viewport = game.GraphicsDevice.Viewport;
            // Draw order matters: blankTexture tinted black at alpha 200 darkens the viewport
            // first, then the buy image and the trigger are drawn on top of it.
            spriteBatch.Draw(blankTexture,
                       new Rectangle(0, 0, viewport.Width, viewport.Height),
                       new Color(0, 0, 0, 200));
            spriteBatch.Draw(t2DEndOfTrial, new Vector2(0, 0), Color.White);
            spriteBatch.Draw(t2DTrigger,vTriggerPosition, Color.White);
            spriteBatch.End();
        }
    }
}
