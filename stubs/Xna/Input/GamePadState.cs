// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Input): GamePadState and its parts, all read from
// the buttons held. A stick at rest reads exactly 0; a stick direction held reads 1 on its axis (up is +Y).
namespace Microsoft.Xna.Framework.Input
{
    public struct GamePadState
    {
        readonly Buttons buttons;
        readonly bool connected;

        internal GamePadState(Buttons buttons, bool connected)
        {
            this.buttons = buttons;
            this.connected = connected;
        }

        public bool IsConnected
        {
            get { return connected; }
        }

        public GamePadButtons Buttons
        {
            get { return new GamePadButtons(buttons); }
        }

        public GamePadDPad DPad
        {
            get { return new GamePadDPad(buttons); }
        }

        public GamePadTriggers Triggers
        {
            // Triggers read only 0 or 1 here, where XNA gives an analog value from 0 to 1.
            get { return new GamePadTriggers(Held(Input.Buttons.LeftTrigger), Held(Input.Buttons.RightTrigger)); }
        }

        public GamePadThumbSticks ThumbSticks
        {
            get
            {
                return new GamePadThumbSticks(
                    new Vector2(Held(Input.Buttons.LeftThumbstickRight) - Held(Input.Buttons.LeftThumbstickLeft),
                                Held(Input.Buttons.LeftThumbstickUp) - Held(Input.Buttons.LeftThumbstickDown)),
                    new Vector2(Held(Input.Buttons.RightThumbstickRight) - Held(Input.Buttons.RightThumbstickLeft),
                                Held(Input.Buttons.RightThumbstickUp) - Held(Input.Buttons.RightThumbstickDown)));
            }
        }

        public bool IsButtonDown(Buttons button)
        {
            return (buttons & button) == button;
        }

        float Held(Buttons button)
        {
            return (buttons & button) != 0 ? 1f : 0f;
        }

        internal static ButtonState State(Buttons held, Buttons button)
        {
            return (held & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    public struct GamePadButtons
    {
        readonly Buttons held;

        internal GamePadButtons(Buttons held)
        {
            this.held = held;
        }

        /// <summary>
        /// XNA's GamePadButtons also has Back, the shoulders and the stick presses; this stub gives
        /// only these five.
        /// </summary>
        public ButtonState A { get { return GamePadState.State(held, Buttons.A); } }
        public ButtonState B { get { return GamePadState.State(held, Buttons.B); } }
        public ButtonState X { get { return GamePadState.State(held, Buttons.X); } }
        public ButtonState Y { get { return GamePadState.State(held, Buttons.Y); } }
        public ButtonState Start { get { return GamePadState.State(held, Buttons.Start); } }
    }

    public struct GamePadDPad
    {
        readonly Buttons held;

        internal GamePadDPad(Buttons held)
        {
            this.held = held;
        }

        /// <summary>
        /// Only Right is given here; XNA's GamePadDPad also has Up, Down and Left.
        /// </summary>
        public ButtonState Right { get { return GamePadState.State(held, Buttons.DPadRight); } }
    }

    public struct GamePadTriggers
    {
        public GamePadTriggers(float leftTrigger, float rightTrigger)
            : this()
        {
            Left = leftTrigger;
            Right = rightTrigger;
        }

        public float Left { get; private set; }
        public float Right { get; private set; }
    }

    public struct GamePadThumbSticks
    {
        public GamePadThumbSticks(Vector2 leftThumbstick, Vector2 rightThumbstick)
            : this()
        {
            Left = leftThumbstick;
            Right = rightThumbstick;
        }

        public Vector2 Left { get; private set; }
        public Vector2 Right { get; private set; }
    }
}
