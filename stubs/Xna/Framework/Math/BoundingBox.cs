// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): BoundingBox, with the members the game uses.
namespace Microsoft.Xna.Framework
{
    public struct BoundingBox
    {
        public Vector3 Min;
        public Vector3 Max;
    }
}
