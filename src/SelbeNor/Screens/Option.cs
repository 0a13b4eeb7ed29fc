/*
 * Lets the master pad edit the game settings over a video texture. Up and down on the left stick
 * move a cursor through seven rows, coded 20 to 140 in steps of 20, and left and right change the
 * selected value. Each change that actually moves a value plays a sound and is handed to
 * setSettings at once. B saves the settings through the IStorageManager service and returns to the
 * main menu. Activating the screen reloads the settings, puts the cursor back on 20 and clears
 * both stick locks.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SelbeNor.Interace;
using SelbeNor.Audio;
using BravoRio.Engine.Generals;

namespace SelbeNor.Screens
{
    /// <summary>
    /// Optionen über dem Menü Video: Stick hoch/runter wählt die Zeile (20 Runden, 40 Moderator,
    /// 60 Rumble, 80 Musik, 100 Sfx, 120 Voice, 140 Helligkeit), links/rechts ändert ihren Wert.
    /// Jede Änderung gilt sofort; B speichert die Settings und geht zurück ins Hauptmenü.
    /// </summary>
    public class Option : BaseScreen
    {
        #region Declerations
        private SpriteFont spriteFont;
        private Rectangle screen;

        /// <summary>
        /// These locks are set when the stick first leaves rest, so a held stick moves or changes
        /// only one step. Each one is cleared only when its axis reads exactly zero again.
        /// </summary>
        private bool bKeyLockerUpDown;
        private bool bKeyLockerLeftRight;
        /// <summary>
        /// Row code from 20 to 140 in steps of 20. Draw marks row index i when this equals
        /// (i+1)*20.
        /// </summary>
        private int iCurrentState;

        /// <summary>
        /// Die Kopie der Settings, die bearbeitet wird.
        /// </summary>
        private Settings settings;
        #endregion

        public override bool Activate
        {
            get { return bIsScreenActivate; }
            set
            {
                bIsScreenActivate = value;
                if (value == true)
                {
                    settings = iGlobalVariable.getSettings();
                    iCurrentState = 20;
                    bKeyLockerUpDown = false;
                    bKeyLockerLeftRight = false;
                }
            }
        }

        public Option(Game game, int iId)
            : base(game, iId)
        {
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial");
            sb = new SpriteBatch(game.GraphicsDevice);

            screen = new Rectangle(
              this.game.GraphicsDevice.Viewport.X,
              this.game.GraphicsDevice.Viewport.Y,
              this.game.GraphicsDevice.Viewport.Width,
              this.game.GraphicsDevice.Viewport.Height);
        }

        /// <summary>
        /// Ändert den Wert der gewählten Zeile um einen Schritt: Runden 3/5, Moderator und Rumble
        /// aus/an, Lautstärken 0-100 in Zehnern, Helligkeit 0.5-1.5 in Zehnteln. false, wenn der
        /// Wert schon am Rand liegt.
        /// </summary>
        private bool ChangeValue(int iDirection)
        {
            // The result compares the settings with this snapshot, so a step that leaves every
            // value as it was returns false.
            Settings old = settings;
            switch (iCurrentState)
            {
                case 20:
                    // Not a toggle: right always gives 5 and left always gives 3, so pushing right
                    // while on 5 changes nothing.
                    settings.iRoundCount = iDirection > 0 ? 5 : 3;
                    break;
                case 40:
                    // bModeratorOff == true heißt: der Moderator spricht (SoundManager, Logic).
                    settings.bModeratorOff = iDirection > 0;
                    break;
                case 60:
                    settings.bRumbel = iDirection > 0;
                    break;
                case 80:
                    // Clamped to 0..100. At 90 a push right gives 100, and a second push gives
                    // Min(100, 110) = 100, so no change is reported.
                    settings.iMusik = Math.Max(0, Math.Min(100, settings.iMusik + iDirection * 10));
                    break;
                case 100:
                    settings.iSfx = Math.Max(0, Math.Min(100, settings.iSfx + iDirection * 10));
                    break;
                case 120:
                    settings.iVoice = Math.Max(0, Math.Min(100, settings.iVoice + iDirection * 10));
                    break;
                case 140:
                    // Rounding to one decimal keeps repeated 0.1 steps from drifting, so 1.4 plus
                    // 0.1 lands on 1.5 and the clamp bounds are reached exactly.
                    settings.fBrightess = Math.Max(0.5f, Math.Min(1.5f, (float)Math.Round(settings.fBrightess + iDirection * 0.1f, 1)));
                    break;
            }
            return !old.Equals(settings);
        }

        public override ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            iInput.AsignePlayerIndex(eController.Master);

            if (iInput.BButtonBActivate == true)
            {
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_MenuBack);
                ((IStorageManager)game.Services.GetService(typeof(IStorageManager))).DoSaveSetting(settings);
                return ScreenManager.ScreenManager.ScreenName.MainMenu;
            }

            Vector2 vStick = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER).ThumbSticks.Left;

            #region Hoch runter
            if (vStick.Y != 0)
            {
                if (!bKeyLockerUpDown)
                {
                    bKeyLockerUpDown = true;
                    // Stick up (positive Y) lowers the code and moves the cursor up a row. At 20,
                    // pushing up gives 0, which is outside 20..140, so the cursor stays and no
                    // sound plays.
                    int iNextState = iCurrentState - Math.Sign(vStick.Y) * 20;
                    if (iNextState >= 20 && iNextState <= 140)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_ButtonChange);
                        iCurrentState = iNextState;
                    }
                }
            }
            else
            {
                bKeyLockerUpDown = false;
            }
            #endregion

            #region Links rechts
            if (vStick.X != 0)
            {
                if (!bKeyLockerLeftRight)
                {
                    bKeyLockerLeftRight = true;
                    // Math.Sign turns any sideways push, however far, into a single step of plus
                    // or minus one.
                    if (ChangeValue(Math.Sign(vStick.X)))
                    {
                        iSoundManager.PlaySfxImmediate(vStick.X > 0 ? AudioFile.SelbeNor_HandicapUp : AudioFile.SelbeNor_HandicapDown);
                        // Changes are passed to setSettings as they happen, not only when B saves
                        // them.
                        iGlobalVariable.setSettings(settings);
                    }
                }
            }
            else
            {
                bKeyLockerLeftRight = false;
            }
            #endregion

            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        private static string OnOff(bool bValue)
        {
            return bValue ? "ON" : "OFF";
        }

        public override void Draw(ref Texture2D videoTexture)
        {
            string[] strLines = new string[]
            {
                "ROUNDS " + settings.iRoundCount,
                "MODERATOR " + OnOff(settings.bModeratorOff),
                "RUMBLE " + OnOff(settings.bRumbel),
                "MUSIC " + settings.iMusik,
                "SFX " + settings.iSfx,
                "VOICE " + settings.iVoice,
                "BRIGHTNESS " + settings.fBrightess.ToString("0.0", CultureInfo.InvariantCulture)
            };

            this.sb.Begin();
            this.sb.Draw(videoTexture, screen, Color.White);
            for (int i = 0; i < strLines.Length; i++)
            {
                // Row 0 matches code 20 and row 6 matches code 140. Rows are drawn 70 pixels
                // apart, starting at y 300.
                string strMarker = (iCurrentState == (i + 1) * 20) ? "> " : "";
                this.sb.DrawString(spriteFont, strMarker + strLines[i], new Vector2(700, 300 + i * 70), Color.White);
            }
            this.sb.End();
        }
    }
}
