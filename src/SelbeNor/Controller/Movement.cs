namespace SelbeNor.Controller
{
    /// <summary>
    /// Axis and direction values for Logic.TranslateBall: Backward is the X axis, Up the Z axis;
    /// Activate moves in the positive direction, Deactivate in the negative one.
    /// </summary>
    public static class Movement
    {
        public const short Backward = 0;
        public const short Up = 2;
        public const short Activate = 1;
        public const short Deactivate = 0;
    }
}
