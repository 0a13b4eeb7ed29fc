// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): BoundingSphere, with the members the game uses.
namespace Microsoft.Xna.Framework
{
    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius)
        {
            Center = center;
            Radius = radius;
        }

        /// <summary>The box point nearest the centre lies within the radius (touching counts).</summary>
        public bool Intersects(BoundingBox box)
        {
            // Clamped as XNA does: first against Max, then against Min.
            Vector3 nearest = new Vector3(
                System.Math.Max(System.Math.Min(Center.X, box.Max.X), box.Min.X),
                System.Math.Max(System.Math.Min(Center.Y, box.Max.Y), box.Min.Y),
                System.Math.Max(System.Math.Min(Center.Z, box.Max.Z), box.Min.Z));
            return System.Numerics.Vector3.DistanceSquared(Center.ToNumerics(), nearest.ToNumerics()) <= Radius * Radius;
        }

        public bool Intersects(BoundingSphere sphere)
        {
            float reach = Radius + sphere.Radius;
            return System.Numerics.Vector3.DistanceSquared(Center.ToNumerics(), sphere.Center.ToNumerics()) <= reach * reach;
        }
    }
}
