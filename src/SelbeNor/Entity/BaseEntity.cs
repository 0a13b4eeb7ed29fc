/*
 * Holds the placement, scale, model and texture maps of one scene object. UpdateBoundingBox
 * recenters its bounding sphere on the current position.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace SelbeNor.Entity
{
    public class BaseEntity
    {
        public string Name = "";
        public Vector3 position = Vector3.Zero;
        public Vector3 rotation = Vector3.Zero;
        public float scale = 1.0f;
        public Model model;
        public BoundingSphere boundingSphere;
        public Texture2D colMap;
        public Texture2D norMap;
        public Texture2D specMap;

        public void UpdateBoundingBox()
        {
            boundingSphere.Center = position;
            // The radius stays 10 whatever scale or model has been set.
            boundingSphere.Radius = 10;
        }
    }
}
