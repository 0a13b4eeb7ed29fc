/*
 * Menu screen where the master controller picks local or online multiplayer. The field
 * iCurrentState is both the selected entry and the arrow's y position: 20 for Local, 40 for
 * Online. Update checks B to go back, then A to confirm, then the left stick to move the cursor.
 * Draw rebuilds the shared font renderer's labels on every call. Deactivating resets the cursor
 * and the lockers and clears the renderer.
 */
using BravoRio.Engine.Generals;
using SelbeNor.Interace;
using SelbeNor.ScreenManager;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SelbeNor.Screens
{
    public class MultiplayerChooseLokalOrLive : BaseScreen
    {
        private SpriteFont spriteFont;

        /// <summary>
        /// A locker is set when the stick first leaves rest in its direction and is cleared only
        /// when Y is exactly 0, so holding the stick moves the cursor once.
        /// </summary>
        private bool bKeyLockerUp, bKeyLockerDown;
        /// <summary>
        /// Choice and arrow y at once: 20 means Local, 40 means Online.
        /// </summary>
        private int iCurrentState;
        private bool bKeyLockerEnter, bKeyLockerLeave;

        private IGlobalVariable iGlobalVariable;

        public MultiplayerChooseLokalOrLive(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");
            // Starts on Local.
            this.iCurrentState = 20;

            this.bKeyLockerUp = false;

            this.bKeyLockerEnter = false;
            this.bKeyLockerLeave = false;


            this.iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));           
        }

        public override bool Activate
        {
            get
            {
                return base.bIsScreenActivate;
            }
            set
            {
                this.bIsScreenActivate = value;
                // Only deactivation resets, so the next visit starts on Local.
                if (value == false)
                {
                    this.iCurrentState = 20;

                    this.bKeyLockerUp = false;

                    this.bKeyLockerEnter = false;
                    this.bKeyLockerLeave = false;
                    // The labels leave the font renderer with the screen.
                    this.iGlobalVariable.ClearFontRenderer();
                }

            }
        }

        public override ScreenManager.ScreenManager.ScreenName Update()
        {
            // Buttons are read from the master controller.
            this.iInput.AsignePlayerIndex(eController.Master);

            if (iInput.BButtonBActivate)
            {
                // Deactivating before returning resets this screen on the way back to
                // StartNewGame.
                this.Activate = false;
                return ScreenManager.ScreenManager.ScreenName.StartNewGame;
                
            }

            // A does not deactivate; the target follows the cursor, e.g. state 40 returns
            // OnlineMultiplayer.
            if (this.iInput.BButtonAActivate)
            {
                switch (this.iCurrentState)
                {
                    case 20:
                        return ScreenManager.ScreenManager.ScreenName.MultiplayerChoosePlayer;

                    case 40:
                        return ScreenManager.ScreenManager.ScreenName.OnlineMultiplayer;
                                        
                }

            }

            // Up only moves 40 to 20; at 20 the locker is still set, so nothing moves.
            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y > 0)
            {
                if (this.bKeyLockerUp == false)
                {
                    this.bKeyLockerUp = true;
                    switch (this.iCurrentState)
                    {
                        case 40:
                            this.iCurrentState = 20;
                            break;
                }

                }
            }
            else
            {
                // A negative Y keeps the up locker set, since only an exact 0 releases it.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0)
                {
                    this.bKeyLockerUp = false;
                }

            }

            // Mirrors the up branch: only 20 moves to 40.
            if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y < 0)
            {
                if(this.bKeyLockerDown == false)
                {
                    this.bKeyLockerDown = true;

                    switch (this.iCurrentState)
                    {
                        case 20:
                            this.iCurrentState = 40;
                            break;

                        
                    }
                }
            }
            else
            {
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0)
                {
                    this.bKeyLockerDown = false;
                }
            }


            // Null is returned when no button chose another screen.
            return ScreenManager.ScreenManager.ScreenName.Null;

        }

        public override void Draw()
        {
            // Clearing first keeps labels from piling up across frames.
            this.iGlobalVariable.ClearFontRenderer();
            // The arrow sits at x 200 on the same y as the selected label.
            this.iGlobalVariable.AddFontToRenderer("<--", new Vector2(200, this.iCurrentState));

            this.iGlobalVariable.AddFontToRenderer("Local", new Vector2(0, 20));
            this.iGlobalVariable.AddFontToRenderer("Online", new Vector2(0, 40));
            
        } 
    }
}
