using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelbeNor.Interace;
using BravoRio.Engine.Generals;

namespace BravoRio.Components.Gui
{
    /// <summary>
    /// Der Input Manager: liest jedes Frame die beiden Controller (Master und Secondary) und
    /// setzt die Flags des IInput. Ein Flag ist nur in dem Update true, in dem sein Knopf neu
    /// gedrückt wurde, und nur bis es gelesen wird; die Setter schreiben das Flag des gerade
    /// zugewiesenen Controllers.
    /// </summary>
    public class CInput : GameComponent, IInput
    {
        #region Flags
        /// <summary>
        /// Die Flags eines Controllers, in der Reihenfolge von eFlag.
        /// </summary>
        enum eFlag
        {
            A, B, Start, X, Y,
            LeftThumbStickDown, LeftThumbStickLeft, LeftThumbStickRight, LeftThumbStickUp,
            RightDPat,
            RightThumbStickDown, RightThumbStickLeft, RightThumbStickRight, RightThumbStickUp,
            TriggerLeft, TriggerRight
        }

        /// <summary>
        /// [0] Master, [1] Secondary.
        /// </summary>
        bool[][] bFlags = new bool[][] { new bool[16], new bool[16] };
        bool[][] bDownLastUpdate = new bool[][] { new bool[16], new bool[16] };
        PlayerIndex[] lastPad = new PlayerIndex[2];

        int iCurrent;
        #endregion

        #region Vibration
        float[] fVibrationTime = new float[2];
        PlayerIndex[] vibrationPad = new PlayerIndex[2];
        #endregion

        IGlobalVariable iGlobalVariable;

        /// <summary>
        /// Registriert sich als IInput Service und als GameComponent, damit Update jedes Frame vor
        /// den Screens läuft (niemand ruft IInput.Update auf).
        /// </summary>
        public CInput(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(IInput), this);
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            game.Components.Add(this);
        }

        /// <summary>
        /// Master ist GlobalVariable.MASTERPLAYER, Secondary SECONDARYPLAYER; beide werden jedes
        /// Mal neu gelesen, weil der Service seine GlobalVariable bei jedem Laden austauscht.
        /// </summary>
        PlayerIndex GetPlayerIndex(eController pI)
        {
            if (pI == eController.Secondary)
                return iGlobalVariable.GetGlobalVariable().SECONDARYPLAYER;
            return iGlobalVariable.GetGlobalVariable().MASTERPLAYER;
        }

        public void AsignePlayerIndex(eController pI)
        {
            iCurrent = (pI == eController.Secondary) ? 1 : 0;
        }

        #region Update
        public override void Update(GameTime gameTime)
        {
            for (int i = 0; i < 2; i++)
            {
                PlayerIndex pad = GetPlayerIndex(i == 0 ? eController.Master : eController.Secondary);
                bool[] bDown = ReadPad(GamePad.GetState(pad));
                // A pad that has just been assigned starts without old presses.
                if (pad != lastPad[i])
                {
                    bDownLastUpdate[i] = bDown;
                    lastPad[i] = pad;
                }
                for (int f = 0; f < bDown.Length; f++)
                {
                    bFlags[i][f] = bDown[f] && !bDownLastUpdate[i][f];
                }
                bDownLastUpdate[i] = bDown;

                UpdateVibration(i, (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            base.Update(gameTime);
        }

        static bool[] ReadPad(GamePadState state)
        {
            bool[] bDown = new bool[16];
            bDown[(int)eFlag.A] = state.Buttons.A == ButtonState.Pressed;
            bDown[(int)eFlag.B] = state.Buttons.B == ButtonState.Pressed;
            bDown[(int)eFlag.Start] = state.Buttons.Start == ButtonState.Pressed;
            bDown[(int)eFlag.X] = state.Buttons.X == ButtonState.Pressed;
            bDown[(int)eFlag.Y] = state.Buttons.Y == ButtonState.Pressed;
            bDown[(int)eFlag.LeftThumbStickDown] = state.ThumbSticks.Left.Y < -0.5f;
            bDown[(int)eFlag.LeftThumbStickLeft] = state.ThumbSticks.Left.X < -0.5f;
            bDown[(int)eFlag.LeftThumbStickRight] = state.ThumbSticks.Left.X > 0.5f;
            bDown[(int)eFlag.LeftThumbStickUp] = state.ThumbSticks.Left.Y > 0.5f;
            bDown[(int)eFlag.RightDPat] = state.DPad.Right == ButtonState.Pressed;
            bDown[(int)eFlag.RightThumbStickDown] = state.ThumbSticks.Right.Y < -0.5f;
            bDown[(int)eFlag.RightThumbStickLeft] = state.ThumbSticks.Right.X < -0.5f;
            bDown[(int)eFlag.RightThumbStickRight] = state.ThumbSticks.Right.X > 0.5f;
            bDown[(int)eFlag.RightThumbStickUp] = state.ThumbSticks.Right.Y > 0.5f;
            // Die Trigger zählen als Knopfdruck, sobald sie halb durchgedrückt sind.
            bDown[(int)eFlag.TriggerLeft] = state.Triggers.Left > 0.5f;
            bDown[(int)eFlag.TriggerRight] = state.Triggers.Right > 0.5f;
            return bDown;
        }
        #endregion

        #region Vibration
        /// <summary>
        /// fStrength 0..1, fDuration in Sekunden; (0, 0) stoppt sofort. Der Controller vibriert nur,
        /// solange Rumble in den Optionen an ist.
        /// </summary>
        public void SetControllerVibration(eController playerIndex, float fStrength, float fDuration)
        {
            int i = (playerIndex == eController.Secondary) ? 1 : 0;
            if (fVibrationTime[i] > 0 && vibrationPad[i] != GetPlayerIndex(playerIndex))
                GamePad.SetVibration(vibrationPad[i], 0, 0);
            vibrationPad[i] = GetPlayerIndex(playerIndex);
            if (iGlobalVariable.getSettings().bRumbel == false || fStrength <= 0 || fDuration <= 0)
            {
                fVibrationTime[i] = 0;
                GamePad.SetVibration(vibrationPad[i], 0, 0);
                return;
            }
            fVibrationTime[i] = fDuration;
            GamePad.SetVibration(vibrationPad[i], fStrength, fStrength);
        }

        void UpdateVibration(int i, float fElapsed)
        {
            if (fVibrationTime[i] <= 0)
                return;
            fVibrationTime[i] -= fElapsed;
            if (fVibrationTime[i] <= 0 || iGlobalVariable.getSettings().bRumbel == false)
            {
                fVibrationTime[i] = 0;
                GamePad.SetVibration(vibrationPad[i], 0, 0);
            }
        }
        #endregion

        public void setInputBack()
        {
            Array.Clear(bFlags[0], 0, bFlags[0].Length);
            Array.Clear(bFlags[1], 0, bFlags[1].Length);
        }

        #region Flags
        /// <summary>
        /// Ein Druck wird genau einmal gesehen: das Lesen löscht das Flag, damit der nächste
        /// Screen, der im selben Frame an die Reihe kommt, denselben Druck nicht noch einmal sieht.
        /// Wer einen gelesenen Druck weiterreichen will, setzt ihn wieder (z.B. B für die Items).
        /// </summary>
        bool Read(eFlag flag)
        {
            bool bValue = bFlags[iCurrent][(int)flag];
            bFlags[iCurrent][(int)flag] = false;
            return bValue;
        }

        public bool BButtonAActivate { get { return Read(eFlag.A); } set { bFlags[iCurrent][(int)eFlag.A] = value; } }
        public bool BButtonBActivate { get { return Read(eFlag.B); } set { bFlags[iCurrent][(int)eFlag.B] = value; } }
        public bool BButtonStart { get { return Read(eFlag.Start); } set { bFlags[iCurrent][(int)eFlag.Start] = value; } }
        public bool BButtonXActivate { get { return Read(eFlag.X); } set { bFlags[iCurrent][(int)eFlag.X] = value; } }
        public bool BButtonYActivate { get { return Read(eFlag.Y); } set { bFlags[iCurrent][(int)eFlag.Y] = value; } }
        public bool BLeftThumbStickDown { get { return Read(eFlag.LeftThumbStickDown); } set { bFlags[iCurrent][(int)eFlag.LeftThumbStickDown] = value; } }
        public bool BLeftThumbStickLeft { get { return Read(eFlag.LeftThumbStickLeft); } set { bFlags[iCurrent][(int)eFlag.LeftThumbStickLeft] = value; } }
        public bool BLeftThumbStickRight { get { return Read(eFlag.LeftThumbStickRight); } set { bFlags[iCurrent][(int)eFlag.LeftThumbStickRight] = value; } }
        public bool BLeftThumbStickUp { get { return Read(eFlag.LeftThumbStickUp); } set { bFlags[iCurrent][(int)eFlag.LeftThumbStickUp] = value; } }
        public bool BRightDPat { get { return Read(eFlag.RightDPat); } set { bFlags[iCurrent][(int)eFlag.RightDPat] = value; } }
        public bool BRightThumbStickDown { get { return Read(eFlag.RightThumbStickDown); } set { bFlags[iCurrent][(int)eFlag.RightThumbStickDown] = value; } }
        public bool BRightThumbStickLeft { get { return Read(eFlag.RightThumbStickLeft); } set { bFlags[iCurrent][(int)eFlag.RightThumbStickLeft] = value; } }
        public bool BRightThumbStickRight { get { return Read(eFlag.RightThumbStickRight); } set { bFlags[iCurrent][(int)eFlag.RightThumbStickRight] = value; } }
        public bool BRightThumbStickUp { get { return Read(eFlag.RightThumbStickUp); } set { bFlags[iCurrent][(int)eFlag.RightThumbStickUp] = value; } }
        public bool BTriggerLeftActivate { get { return Read(eFlag.TriggerLeft); } set { bFlags[iCurrent][(int)eFlag.TriggerLeft] = value; } }
        public bool BTriggerRigthActivate { get { return Read(eFlag.TriggerRight); } set { bFlags[iCurrent][(int)eFlag.TriggerRight] = value; } }
        #endregion
    }
}
