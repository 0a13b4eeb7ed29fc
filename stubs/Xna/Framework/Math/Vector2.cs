// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): Vector2, with the members the game uses.
namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero
        {
            get { return new Vector2(0f, 0f); }
        }
    }
}
