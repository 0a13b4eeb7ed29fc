// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): MathHelper, with the members the game uses.
namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        // XNA's own single-precision factors, so results match it to the last bit.
        public static float ToRadians(float degrees)
        {
            return degrees * 0.01745329f;
        }

        public static float ToDegrees(float radians)
        {
            return radians * 57.29578f;
        }
    }
}
