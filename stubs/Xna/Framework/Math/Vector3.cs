// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): Vector3, with the members the game uses.
// X, Y and Z stay plain public fields: XmlSerializer reads them (GlobalVariable.vBallPosition).
namespace Microsoft.Xna.Framework
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 Up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        internal System.Numerics.Vector3 ToNumerics()
        {
            return new System.Numerics.Vector3(X, Y, Z);
        }
    }
}
