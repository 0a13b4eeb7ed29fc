// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Input): Keyboard. The pad script's `esc` holds Escape.
namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        /// <summary>
        /// XNA's Keys names every key; this stub names only Escape.
        /// </summary>
        Escape = 27
    }

    public static class Keyboard
    {
        internal static bool EscapeDown;

        public static KeyboardState GetState()
        {
            return new KeyboardState(EscapeDown);
        }
    }

    public struct KeyboardState
    {
        readonly bool escape;

        internal KeyboardState(bool escape)
        {
            this.escape = escape;
        }

        public bool IsKeyDown(Keys key)
        {
            return key == Keys.Escape && escape;
        }
    }
}
