// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Input): GamePad. Pads One and Two are connected;
// what they hold this frame is set by the pad script. Vibration is recorded on the screen when it changes.
namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        static readonly Buttons[] held = new Buttons[2];
        static readonly float[] vibrationLeft = new float[4];
        static readonly float[] vibrationRight = new float[4];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            int pad = (int)playerIndex;
            return pad < held.Length ? new GamePadState(held[pad], true) : new GamePadState(0, false);
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            int pad = (int)playerIndex;
            if (pad >= held.Length)
            {
                return false;
            }
            if (vibrationLeft[pad] != leftMotor || vibrationRight[pad] != rightMotor)
            {
                vibrationLeft[pad] = leftMotor;
                vibrationRight[pad] = rightMotor;
                Screen.Rumble(playerIndex.ToString(), leftMotor, rightMotor);
            }
            return true;
        }

        /// <summary>The pad script: what the first and the second pad hold for this frame.</summary>
        internal static void Hold(Buttons first, Buttons second, bool escape)
        {
            held[0] = first;
            held[1] = second;
            Keyboard.EscapeDown = escape;
        }

        /// <summary>A new game: nothing held, no vibration.</summary>
        internal static void Reset()
        {
            Hold(0, 0, false);
            System.Array.Clear(vibrationLeft);
            System.Array.Clear(vibrationRight);
        }
    }
}
