/*
 * Builds an orange box mesh once on the GPU and draws it with vertex colours. The constructor
 * fills an eight-vertex buffer and a 36-entry 32-bit index buffer and creates a BasicEffect. Draw
 * binds those buffers on every pass and renders twelve triangles with the given view, projection
 * and world matrices.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SkinnedModel;
#endregion

namespace SelbeNor
{
    public class Box
    {
        private VertexBuffer vertexBuffer;
        private VertexDeclaration vertexDeclaration;
        private IndexBuffer indexBuffer;
        private GraphicsDevice device;
        private BasicEffect effect;


        public Box(GraphicsDevice device, float width, float height, float depth)
        {
            this.device = device;
            // Each coordinate is plus or minus its argument, so width, height and depth are
            // half-extents: width 2 gives a box 4 units wide, centred on the origin.
            VertexPositionColor[] OBBVertices = new VertexPositionColor[8]
            {
                new VertexPositionColor(new Vector3(-width, -height, depth), Color.Orange),
                new VertexPositionColor(new Vector3(-width, height, depth), Color.Orange),
                new VertexPositionColor(new Vector3(width, height, depth), Color.Orange),
                new VertexPositionColor(new Vector3(width, -height, depth), Color.Orange),
                new VertexPositionColor(new Vector3(-width, -height, -depth), Color.Orange),
                new VertexPositionColor(new Vector3(-width, height, -depth), Color.Orange),
                new VertexPositionColor(new Vector3(width, height, -depth), Color.Orange),
                new VertexPositionColor(new Vector3(width, -height, -depth), Color.Orange),
            };

            // Six faces of two triangles each give 36 indices and 12 triangles, the primitive
            // count that Draw passes; each index selects a slot in the vertex array above.
            int[] OBBIndices = new int[]
            {
                0, 1, 3, 1, 2, 3, // front
			    4, 0, 7, 0, 3, 7, // bottom
			    3, 2, 7, 2, 6, 7, // right
			    4, 5, 0, 5, 1, 0, // left
			    1, 5, 2, 5, 6, 2, // top
			    7, 6, 4, 6, 5, 4, // back
            };

            vertexBuffer = new VertexBuffer(device, VertexPositionColor.SizeInBytes * OBBVertices.Length, BufferUsage.WriteOnly);
            vertexBuffer.SetData(OBBVertices);
            // The buffer is declared with 32-bit elements to match the int array, so it needs 4
            // bytes times 36 indices, 144 bytes.
            indexBuffer = new IndexBuffer(device, sizeof(int) * OBBIndices.Length, BufferUsage.WriteOnly, IndexElementSize.ThirtyTwoBits);
            indexBuffer.SetData(OBBIndices);
            // Create the declaration based on the type of the vertex and its description.
            vertexDeclaration = new VertexDeclaration(device, VertexPositionColor.VertexElements);

            effect = new BasicEffect(device, null);
        }

        public void Draw(Matrix view, Matrix proj, Matrix world)
        {
            effect.Begin();
            // Without vertex colour enabled, BasicEffect ignores the orange vertex colours.
            effect.VertexColorEnabled = true;
            effect.View = view;
            effect.Projection = proj;
            effect.World = world;
            foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
            {
                // Apply the appropriate vertex buffer, index buffer
                effectPass.Begin();
                // Source, indices and declaration are set inside the pass loop, replacing whatever
                // other drawing left bound on the device.
                device.Vertices[0].SetSource(vertexBuffer, 0, VertexPositionColor.SizeInBytes);
                device.Indices = indexBuffer;
                device.VertexDeclaration = vertexDeclaration;
                // Arguments are base vertex 0, lowest index 0, 8 vertices used, start index 0 and
                // 12 triangles.
                device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, 8, 0, (12));
                effectPass.End();
            };
            effect.End();
        }
    }
}
