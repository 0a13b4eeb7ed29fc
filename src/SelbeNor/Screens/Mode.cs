namespace SelbeNor.Screens
{
    /// <summary>
    /// Multiplayer game modes as stored in GlobalVariable.sGameMode: 1 loads HardCore2Morrow.xml,
    /// 2 speeds the ball up on a perfect hit, 3 turns items off and speeds up on every shot,
    /// 4 splatters.
    /// </summary>
    public static class Mode
    {
        public const short HardToMorrow = 0;
        public const short HardcoreToMorrow = 1;
        public const short PerfectToMorrow = 2;
        public const short FastToMorrow = 3;
        public const short SplotchToMorrow = 4;
    }
}
