/*
 * Shows the end-of-match screen: two wall textures slide in from the sides, and once they meet,
 * the players' portraits, per-player round digits, win and lose pictures and a three-entry menu
 * are drawn over them. Each frame, Update reads the shared global state to pick character and
 * digit textures. It runs the wall animation through moveWallAndPlayer until that reports
 * completion, loads the winner and loser pictures once per visit, and only then handles stick
 * navigation and confirmation. Draw follows the same phase flag, drawing only the walls until
 * bWallPShowed is set. Confirming an entry resets the wall and picture state so the next visit
 * replays the animation, and returns the screen to switch to.
 */
namespace SelbeNor.Screens
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using BravoRio.Engine.Generals;
    public class TryAgain : BaseScreen
    {

        #region Declerations

        SpriteFont spriteFont;
        bool bKeyLockerUp;                  // the KeyLocker is used for menu navigation (up)
        bool bKeyLockerDown;                // the KeyLocker is used for menu navigation (down)
        bool bKeyLockerEnter;
        /// <summary>
        /// Only the three listed values are ever assigned; the stick moves the selection one step
        /// at a time and does not wrap, so up at 240 and down at 280 do nothing.
        /// </summary>
        int iCurrentState;                   // the current State 240 YES 260 ChoosePlayer 280 MainMenu

        Texture2D t2dTryAgain;
        Texture2D t2DChoosePlayer;
        Texture2D t2dChoosePlayerSelecter;
        Texture2D t2dYes;
        Texture2D t2dYesSelecter;
        Texture2D t2dGladiatorWinPic;
        Texture2D t2dGladiatorLoosePic;
        Texture2D t2DMainMenu;
        Texture2D blankTexture;

        Texture2D t2DWallLeft;
        Texture2D t2DWallRight;
        Texture2D t2DStatisticScreen;
        /// <summary>
        /// Setting this to false returns the selection to 240 and clears the up and enter lockers,
        /// so the next visit starts on the top entry and a stick held up is not treated as already
        /// handled.
        /// </summary>
        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                if (value == false)
                {
                    iCurrentState = 240;
                    bKeyLockerUp = false;
                    bKeyLockerEnter = false;
                }
            }
        }


        bool bDisplayStatisticScreen;

        /// <summary>
        /// These four per-player digit slots start as the "0" texture in the constructor and are
        /// rebound every Update to one of the ten shared digit textures below; they never own a
        /// texture of their own.
        /// </summary>
        Texture2D t2DNumber0Player1;
        Texture2D t2DNumber1Player1;
        Texture2D t2DNumber0Player2;
        Texture2D t2DNumber1Player2;
        Texture2D t2DNumber0;
        Texture2D t2DNumber1;
        Texture2D t2DNumber2;
        Texture2D t2DNumber3;
        Texture2D t2DNumber4;
        Texture2D t2DNumber5;
        Texture2D t2DNumber6;
        Texture2D t2DNumber7;
        Texture2D t2DNumber8;
        Texture2D t2DNumber9;
        Texture2D t2DPlayer1;
        Texture2D t2DPlayer2;
        Texture2D t2DDiko;
        Texture2D t2DGooze;
        Texture2D t2DNihil;
        Texture2D t2DIsi;
        /// <summary>
        /// False means the win and lose pictures must be chosen and loaded on the next Update after
        /// the walls close; it is set true once loaded and cleared again whenever a menu entry is
        /// confirmed.
        /// </summary>
        bool bLoadGladiator;

        /// <summary>
        /// These positions are in the unscaled layout space that Draw uses; in the 640x576 mode,
        /// the sprite batch matrix shrinks them by 0.333.
        /// </summary>
        private Vector2 v2StatisticScreen = new Vector2(267, 275);
        private Vector2 v2Number0Player1 = new Vector2(347, 364);
        private Vector2 v2Number1Player1 = new Vector2(431, 364);
        private Vector2 v2Number0Player2 = new Vector2(536, 364);
        private Vector2 v2Number1Player2 = new Vector2(620, 364);
        /// <summary>
        /// This is a destination rectangle, so Draw scales whichever texture t2DPlayer1 holds to
        /// this width and height; the constructor fills in the size from the Diko texture, since it
        /// starts as 0 by 0.
        /// </summary>
        private Rectangle r2DPlayer1 = new Rectangle(293, 276, 0, 0);
        private Vector2 v2DPlayer2 = new Vector2(491, 276);

        /// <summary>
        /// The walls start at -1155 and 1920 and close to exactly 0 and 840; moveWallAndPlayer
        /// relies on those exact end values to detect completion.
        /// </summary>
        float fWallLeftXAxis;
        float fWallRightXAxis;
        /// <summary>
        /// This accumulates elapsed seconds between wall steps and is reset to 0 after each step.
        /// </summary>
        float fScreenTimer;
        /// <summary>
        /// This becomes true once the walls have closed; until then, Update ignores input and Draw
        /// shows only the walls.
        /// </summary>
        bool bWallPShowed;


        #endregion


        public TryAgain(Game game, int iId)
            : base(game, iId)
        {
            // All textures except the win and lose pictures are loaded once here, so the screen
            // has to be built after the content manager is ready.
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");
           
            iCurrentState = 240;
            bKeyLockerUp = false;
            bKeyLockerEnter = false;

            sb = new SpriteBatch(game.GraphicsDevice);
            t2dTryAgain = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain");
            t2DChoosePlayer = game.Content.Load<Texture2D>("Screens\\TryAgain\\ChangePlayer");
            t2dChoosePlayerSelecter = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_MainMenu_select");
            t2dYes = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_Yes");
            t2dYesSelecter = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_Yes_select");
            t2DMainMenu = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_MainMenu");
            blankTexture = game.Content.Load<Texture2D>("Screens\\ChoosePlayer\\Menu_Back");

            t2DWallLeft = game.Content.Load<Texture2D>("Screens\\KickOff\\Tex_door_left_BG");
            t2DWallRight = game.Content.Load<Texture2D>("Screens\\KickOff\\Tex_door_right_BG");
            // These are the starting wall positions; the confirm branches in Update write the same
            // values back so the animation restarts on the next visit.
            fWallLeftXAxis = -1155;
            fWallRightXAxis = 1920;

            t2DStatisticScreen = game.Content.Load<Texture2D>("Screens\\TryAgain\\try_again_statistic");
            // All four digit slots begin on the "0" texture, so the statistics panel shows zeros
            // until Update reads the round counters.
            t2DNumber0Player1 = game.Content.Load<Texture2D>("Screens\\TryAgain\\0");
            t2DNumber1Player1 = game.Content.Load<Texture2D>("Screens\\TryAgain\\0");
            t2DNumber0Player2 = game.Content.Load<Texture2D>("Screens\\TryAgain\\0");
            t2DNumber1Player2 = game.Content.Load<Texture2D>("Screens\\TryAgain\\0");

            t2DNumber0 = game.Content.Load<Texture2D>("Screens\\TryAgain\\0");
            t2DNumber1 = game.Content.Load<Texture2D>("Screens\\TryAgain\\1");
            t2DNumber2 = game.Content.Load<Texture2D>("Screens\\TryAgain\\2");
            t2DNumber3 = game.Content.Load<Texture2D>("Screens\\TryAgain\\3");
            t2DNumber4 = game.Content.Load<Texture2D>("Screens\\TryAgain\\4");
            t2DNumber5 = game.Content.Load<Texture2D>("Screens\\TryAgain\\5");
            t2DNumber6 = game.Content.Load<Texture2D>("Screens\\TryAgain\\6");
            t2DNumber7 = game.Content.Load<Texture2D>("Screens\\TryAgain\\7");
            t2DNumber8 = game.Content.Load<Texture2D>("Screens\\TryAgain\\8");
            t2DNumber9 = game.Content.Load<Texture2D>("Screens\\TryAgain\\9");

            t2DDiko = game.Content.Load<Texture2D>("Screens\\TryAgain\\choose_red_ta"); 
            t2DGooze = game.Content.Load<Texture2D>("Screens\\TryAgain\\choose_green_ta");
            t2DNihil = game.Content.Load<Texture2D>("Screens\\TryAgain\\choose_blue_ta");
            t2DIsi = game.Content.Load<Texture2D>("Screens\\TryAgain\\choose_yellow_ta"); 
            // Both portraits default to the Diko texture until Update reads the chosen characters.
            t2DPlayer1 = t2DDiko;
            t2DPlayer2 = t2DDiko;

            // The player 1 destination rectangle takes the Diko texture's size, and Draw stretches
            // every player 1 portrait to that size.
            r2DPlayer1.Width = t2DDiko.Width;
            r2DPlayer1.Height = t2DDiko.Height;

        }

        /// <summary>
        /// Advances the walls one step at most per call once more than 0.01 s have built up, and
        /// returns true while they are still moving. Because the timer is reset to 0 rather than
        /// reduced, a long frame still yields only one step.
        /// </summary>
        private bool moveWallAndPlayer(GameTime gameTime)
        {
            fScreenTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // At 60 updates per second (about 0.0167 s each), every call passes this check, so the
            // walls move one step per frame.
            if (fScreenTimer > 0.01)
            {
                fScreenTimer = 0.0f;
                if (fWallLeftXAxis < 0)
                {
                    // Trace from -1155: after 100 steps the wall is at -5, the next step takes it
                    // to 6.5, and the step after that snaps it to 0, which takes 102 steps in all.
                    fWallLeftXAxis += 11.5f;
                }
                else
                {
                    // This snaps any overshoot to exactly 0, so the equality test below can
                    // succeed; the wall is drawn at 6.5 for one frame before this.
                    fWallLeftXAxis = 0;
                }

                // Trace from 1920: after 95 steps of 11.03 the wall is at 872.15, the 96th step
                // brings it to 861.12, and the 97th snaps it to 840.
                if (fWallRightXAxis > 863)
                {
                    fWallRightXAxis -= 11.03f;
                }
                else
                {
                    // The snap target 840 is below the 863 threshold, so later calls keep
                    // reassigning 840 and the value stays exact.
                    fWallRightXAxis = 840;
                }
            }

            // Exact float comparison works here only because both end values are assigned as
            // literals rather than reached by addition.
            if (fWallLeftXAxis == 0 && fWallRightXAxis == 840)
            {
                return false;
            }

            return true;
            
        }

        /// <summary>
        /// Returns ScreenName.Null to stay on this screen, or the target screen when an entry is
        /// confirmed. Texture selection from global state happens every frame before the animation
        /// and input phases, so Draw always sees current digits and portraits.
        /// </summary>
        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            //set player looks
            switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
            {
                // Character index 0 maps to the red Diko texture, 1 to Nihil, 2 to Gooze and 3 to
                // Isi; any other value leaves the previous portrait in place.
                case 0:
                    t2DPlayer1 = t2DDiko;
                    break;
                case 1:
                    t2DPlayer1 = t2DNihil;
                    break;
                case 2:
                    t2DPlayer1 = t2DGooze;
                    break;
                case 3:
                    t2DPlayer1 = t2DIsi;
                    break;
            }
            switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
            {
                case 0:
                    t2DPlayer2 = t2DDiko;
                    break;
                case 1:
                    t2DPlayer2 = t2DNihil;
                    break;
                case 2:
                    t2DPlayer2 = t2DGooze;
                    break;
                case 3:
                    t2DPlayer2 = t2DIsi;
                    break;
            }

            //set Counter Images Player1
            switch (iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer1Number0)
            {
                // Each round counter digit from 0 to 9 selects the matching shared digit texture;
                // a value outside 0 to 9 keeps whatever texture the slot last held.
                case 0:
                    t2DNumber0Player1 = t2DNumber0;
                    break;
                case 1:
                    t2DNumber0Player1 = t2DNumber1;
                    break;
                case 2:
                    t2DNumber0Player1 = t2DNumber2;
                    break;
                case 3:
                    t2DNumber0Player1 = t2DNumber3;
                    break;
                case 4:
                    t2DNumber0Player1 = t2DNumber4;
                    break;
                case 5:
                    t2DNumber0Player1 = t2DNumber5;
                    break;
                case 6:
                    t2DNumber0Player1 = t2DNumber6;
                    break;
                case 7:
                    t2DNumber0Player1 = t2DNumber7;
                    break;
                case 8:
                    t2DNumber0Player1 = t2DNumber8;
                    break;
                case 9:
                    t2DNumber0Player1 = t2DNumber9;
                    break;
            }
            switch (iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer1Number1)
            {
                case 0:
                    t2DNumber1Player1 = t2DNumber0;
                    break;
                case 1:
                    t2DNumber1Player1 = t2DNumber1;
                    break;
                case 2:
                    t2DNumber1Player1 = t2DNumber2;
                    break;
                case 3:
                    t2DNumber1Player1 = t2DNumber3;
                    break;
                case 4:
                    t2DNumber1Player1 = t2DNumber4;
                    break;
                case 5:
                    t2DNumber1Player1 = t2DNumber5;
                    break;
                case 6:
                    t2DNumber1Player1 = t2DNumber6;
                    break;
                case 7:
                    t2DNumber1Player1 = t2DNumber7;
                    break;
                case 8:
                    t2DNumber1Player1 = t2DNumber8;
                    break;
                case 9:
                    t2DNumber1Player1 = t2DNumber9;
                    break;
            }

            //set Counter Images Player2
            switch (iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer2Number0)
            {
                case 0:
                    t2DNumber0Player2 = t2DNumber0;
                    break;
                case 1:
                    t2DNumber0Player2 = t2DNumber1;
                    break;
                case 2:
                    t2DNumber0Player2 = t2DNumber2;
                    break;
                case 3:
                    t2DNumber0Player2 = t2DNumber3;
                    break;
                case 4:
                    t2DNumber0Player2 = t2DNumber4;
                    break;
                case 5:
                    t2DNumber0Player2 = t2DNumber5;
                    break;
                case 6:
                    t2DNumber0Player2 = t2DNumber6;
                    break;
                case 7:
                    t2DNumber0Player2 = t2DNumber7;
                    break;
                case 8:
                    t2DNumber0Player2 = t2DNumber8;
                    break;
                case 9:
                    t2DNumber0Player2 = t2DNumber9;
                    break;
            }
            switch (iGlobalVariable.GetGlobalVariable().iRoundCounterPlayer2Number1)
            {
                case 0:
                    t2DNumber1Player2 = t2DNumber0;
                    break;
                case 1:
                    t2DNumber1Player2 = t2DNumber1;
                    break;
                case 2:
                    t2DNumber1Player2 = t2DNumber2;
                    break;
                case 3:
                    t2DNumber1Player2 = t2DNumber3;
                    break;
                case 4:
                    t2DNumber1Player2 = t2DNumber4;
                    break;
                case 5:
                    t2DNumber1Player2 = t2DNumber5;
                    break;
                case 6:
                    t2DNumber1Player2 = t2DNumber6;
                    break;
                case 7:
                    t2DNumber1Player2 = t2DNumber7;
                    break;
                case 8:
                    t2DNumber1Player2 = t2DNumber8;
                    break;
                case 9:
                    t2DNumber1Player2 = t2DNumber9;
                    break;

            }

            // While the walls are moving, Update returns here before the picture loading and input
            // handling, so the menu cannot be used mid-animation.
            if (!bWallPShowed)
            {
                if (moveWallAndPlayer(gameTime))
                {
                    return ScreenManager.ScreenManager.ScreenName.Null;
                }
                else
                {
                    // The walls have reached 0 and 840, so from now on Draw shows the portraits,
                    // statistics and menu.
                    bWallPShowed = true;
                }
                
            }

            // This runs once per visit. The winner's character picks a win picture and the other
            // player's character picks a lose picture, using the same colour order as the portrait
            // mapping: 0 red, 1 blue, 2 green, 3 yellow.
            if (!bLoadGladiator)
            {
                bLoadGladiator = true;
                // When player 1 won, player 1's character supplies the win picture and player 2's
                // the lose picture; the else branch swaps the roles.
                if (iGlobalVariable.GetGlobalVariable().bPlayer1Wins)
                {
                    switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case 0:
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_red");
                            break;
                        case 1: 
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_blue");
                            break;
                        case 2:
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_green");
                            break;
                        case 3:
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_yellow");
                            break;
                    }
                    
                    switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case 0:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_red");
                            break;
                        case 1:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_blue");
                            break;
                        case 2:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_green");
                            break;
                        case 3:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_yellow");
                            break; 
                    }
                }
                else
                {
                    switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case 0:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_red");
                            break;
                        case 1:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_blue");
                            break;
                        case 2:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_green");
                            break;
                        case 3:
                            t2dGladiatorLoosePic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_lose_yellow");
                            break;
                    }

                    switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case 0:
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_red");
                            break;
                        case 1:
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_blue");
                            break;
                        case 2:
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_green");
                            break;
                        case 3:
                            t2dGladiatorWinPic = game.Content.Load<Texture2D>("Screens\\TryAgain\\tryagain_win_yellow");
                            break;
                    }
                }
            }

            #region //Input

            iInput.AsignePlayerIndex(eController.Master);

                //up
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y > 0.0f)
                {
                    // The locker makes one stick push move the selection one step; it stays set
                    // until the stick returns to exactly 0.
                    if (!bKeyLockerUp)
                    {
                        bKeyLockerUp = true;
                        switch (iCurrentState)
                        {
                            // Moving up goes 280 to 260 and 260 to 240; at 240 no case matches, so
                            // no sound plays.
                            case 260:
                                iSoundManager.PlaySfxImmediate(Audio.AudioFile.SelbeNor_PauseButton);
                                iCurrentState = 240;
                                break;
                            case 280:
                                iSoundManager.PlaySfxImmediate(Audio.AudioFile.SelbeNor_PauseButton);
                                iCurrentState = 260;
                                break;
                        }
                    }
                }
                else if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y == 0.0f)
                {
                    // Both lockers are released only when the stick reads exactly 0, so a stick
                    // resting slightly off centre blocks further moves in either direction.
                    bKeyLockerUp = false;
                    bKeyLockerDown = false;
                }
                // This is a separate if rather than an else, but the stick value cannot be both
                // positive and negative, so at most one direction acts per frame.
                if (GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left.Y < 0.0f)
                {
                    if (bKeyLockerDown == false)
                    {
                        bKeyLockerDown = true;
                        switch (iCurrentState)
                        {
                            // Moving down goes 240 to 260 and 260 to 280; at 280 no case matches.
                            case 240:
                                iSoundManager.PlaySfxImmediate(Audio.AudioFile.SelbeNor_PauseButton);
                                iCurrentState = 260;
                                break;
                            case 260:
                                iSoundManager.PlaySfxImmediate(Audio.AudioFile.SelbeNor_PauseButton);
                                iCurrentState = 280;
                                break;
                        }
                    }
                }

                // Each branch plays the confirm sound and puts the walls, phase flag and picture
                // flag back to their starting values before returning, so the next entry to this
                // screen replays the wall animation and reloads the pictures. The selection itself
                // is reset through Activate, not here.
                if (iInput.BButtonAActivate)
                {
                    if (iCurrentState == 240)
                    {
                        iSoundManager.PlaySfxImmediate(Audio.AudioFile.SelbeNor_MenuOK);
                        bLoadGladiator = false;
                        fWallLeftXAxis = -1155;
                        fWallRightXAxis = 1920;
                        bWallPShowed = false;
                        return ScreenManager.ScreenManager.ScreenName.Multiplayer;
                    }
                    else if (iCurrentState == 260)
                    {
                        iSoundManager.PlaySfxImmediate(Audio.AudioFile.SelbeNor_MenuOK);
                        bLoadGladiator = false;
                        fWallLeftXAxis = -1155;
                        fWallRightXAxis = 1920;
                        bWallPShowed = false;
                        return ScreenManager.ScreenManager.ScreenName.MultiplayerChoosePlayer;
                    }
                    else if (iCurrentState == 280)
                    {
                        iSoundManager.PlaySfxImmediate(Audio.AudioFile.SelbeNor_MenuOK);
                        bLoadGladiator = false;
                        fWallLeftXAxis = -1155;
                        fWallRightXAxis = 1920;
                        bWallPShowed = false;
                        return ScreenManager.ScreenManager.ScreenName.MainMenu;
                    } 
                }
            #endregion


            // Null keeps this screen active for another frame.
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        /// <summary>
        /// Draws in a layout space roughly 1920 pixels wide; for the 640x576 mode, the batch matrix
        /// scales everything by 0.333, so for example the right wall's start x of 1920 becomes
        /// about 639.
        /// </summary>
        public override void Draw()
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

            //draw background
            sb.Draw(t2DWallRight, new Vector2(fWallRightXAxis, 0), Color.White);
            sb.Draw(t2DWallLeft, new Vector2(fWallLeftXAxis, 0), Color.White);

            // Everything below depends on the walls having closed; the win and lose pictures are
            // also loaded only after that point in Update.
            if (bWallPShowed)
            {
                // Player 1's portrait is mirrored horizontally and stretched into r2DPlayer1,
                // while player 2's is drawn unscaled at its own position.
                sb.Draw(t2DPlayer1, r2DPlayer1, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0.0f);
                sb.Draw(t2DPlayer2, v2DPlayer2, Color.White);
                sb.Draw(t2DStatisticScreen, v2StatisticScreen, Color.White);
                // Each Number0 digit is drawn at the matching Number1 position and the other way
                // round, so for player 1 the Number1 digit appears at x 347 and the Number0 digit
                // at x 431, and player 2 follows the same pattern at 536 and 620.
                sb.Draw(t2DNumber0Player1, v2Number1Player1, Color.White);
                sb.Draw(t2DNumber1Player1, v2Number0Player1, Color.White);
                sb.Draw(t2DNumber0Player2, v2Number1Player2, Color.White);
                sb.Draw(t2DNumber1Player2, v2Number0Player2, Color.White);

                // Each highlight is drawn before the menu labels so the label textures sit on top
                // of it.
                if (iCurrentState == 240)
                {
                    sb.Draw(t2dYesSelecter, new Vector2(-61, 494), Color.White);
                }
                else if (iCurrentState == 260)
                {
                    // Entries 260 and 280 share one highlight texture, drawn 186 units further
                    // down for 280.
                    sb.Draw(t2dChoosePlayerSelecter, new Vector2(-69, 667), Color.White);
                }
                else if (iCurrentState == 280)
                {
                    sb.Draw(t2dChoosePlayerSelecter, new Vector2(-69, 853), Color.White);
                }
                sb.Draw(t2dTryAgain, new Vector2(-8, 68), Color.White);
                sb.Draw(t2dYes, new Vector2(-61, 494), Color.White);
                sb.Draw(t2DChoosePlayer, new Vector2(-29, 675), Color.White);
                sb.Draw(t2DMainMenu, new Vector2(-74, 864), Color.White);
                // Only the win picture is checked; once either branch in Update has loaded both
                // pictures, both fields are non-null for every later frame.
                if (t2dGladiatorWinPic != null)
                {
                    sb.Draw(t2dGladiatorWinPic, new Vector2(1094, -40), Color.White);
                    sb.Draw(t2dGladiatorLoosePic, new Vector2(1085, 480), Color.White);
                }
            }
            

            // End flushes the deferred batch, and SaveStateMode.SaveState restores the device
            // state the batch changed.
            sb.End();
        }


    }
}
