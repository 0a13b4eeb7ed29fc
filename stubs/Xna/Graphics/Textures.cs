// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): Texture, Texture2D, RenderTarget and
// RenderTarget2D. A texture has a name and a size, no pixels.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class Texture
    {
        /// <summary>The content loader sets it to the asset name, with `\` separators.</summary>
        public string Name { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    /// <summary>3.1's abstract base of RenderTarget2D.</summary>
    public abstract class RenderTarget
    {
        internal RenderTarget(GraphicsDevice graphicsDevice, int width, int height)
        {
            GraphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class RenderTarget2D : RenderTarget
    {
        Texture2D texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base(graphicsDevice, width, height)
        {
        }

        /// <summary>What was rendered into it: a texture named "RenderTarget" of its size. Like XNA 3.1,
        /// it may not be read while it is still set on the device.</summary>
        public Texture2D GetTexture()
        {
            for (int i = 0; i < 4; i++)
            {
                if (GraphicsDevice.GetRenderTarget(i) == this)
                {
                    throw new InvalidOperationException("The render target must not be set on the device when GetTexture is called.");
                }
            }
            if (texture == null)
            {
                texture = new Texture2D("RenderTarget", Width, Height);
            }
            return texture;
        }
    }
}
