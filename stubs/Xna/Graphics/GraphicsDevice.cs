// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): GraphicsDevice and the device state it
// hands out (RenderState, Viewport, PresentationParameters, DisplayMode, TextureCollection).
// Nothing is rasterised; the state the game sets is kept.
namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        readonly RenderTarget[] renderTargets = new RenderTarget[4];

        /// <summary>Created by GraphicsDeviceManager: a 1920x1080 display and back buffer.</summary>
        internal GraphicsDevice()
        {
            DisplayMode = new DisplayMode(1920, 1080, SurfaceFormat.Color);
            PresentationParameters = new PresentationParameters();
            RenderState = new RenderState();
            Textures = new TextureCollection();
            Vertices = new VertexStreamCollection();
            SetBackBuffer(1920, 1080);
        }

        /// <summary>GraphicsDeviceManager.ApplyChanges: the back buffer and the viewport take the size.</summary>
        internal void SetBackBuffer(int width, int height)
        {
            PresentationParameters.BackBufferWidth = width;
            PresentationParameters.BackBufferHeight = height;
            Viewport = new Viewport(0, 0, width, height);
        }

        public DisplayMode DisplayMode { get; private set; }
        public PresentationParameters PresentationParameters { get; private set; }
        public RenderState RenderState { get; internal set; }
        public Viewport Viewport { get; private set; }
        public TextureCollection Textures { get; private set; }
        public VertexStreamCollection Vertices { get; private set; }
        public VertexDeclaration VertexDeclaration { get; set; }
        public IndexBuffer Indices { get; set; }

        public void Clear(Color color)
        {
        }

        /// <summary>As in XNA 3.1, setting target 0 sets the viewport to its size; null goes back to the back buffer.</summary>
        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            renderTargets[renderTargetIndex] = renderTarget;
            if (renderTargetIndex == 0)
            {
                Viewport = renderTarget == null
                    ? new Viewport(0, 0, PresentationParameters.BackBufferWidth, PresentationParameters.BackBufferHeight)
                    : new Viewport(0, 0, renderTarget.Width, renderTarget.Height);
            }
        }

        /// <summary>The stand-in's screen takes each frame's drawing when the loop's Draw ends; nothing else is shown.</summary>
        public void Present()
        {
        }

        public RenderTarget GetRenderTarget(int renderTargetIndex)
        {
            return renderTargets[renderTargetIndex];
        }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primitiveCount)
        {
        }

        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int numVertices, short[] indexData, int indexOffset, int primitiveCount) where T : struct
        {
        }
    }

    public struct Viewport
    {
        internal Viewport(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public float AspectRatio
        {
            get { return Height == 0 ? 0f : (float)Width / Height; }
        }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public MultiSampleType MultiSampleType { get; set; }
        public int MultiSampleQuality { get; set; }
    }

    public class DisplayMode
    {
        internal DisplayMode(int width, int height, SurfaceFormat format)
        {
            Width = width;
            Height = height;
            Format = format;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public SurfaceFormat Format { get; private set; }
    }

    /// <summary>The device's fixed-function state, with Direct3D 9's defaults.</summary>
    public class RenderState
    {
        internal RenderState()
        {
        }

        public bool MultiSampleAntiAlias { get; set; } = true;
        public bool PointSpriteEnable { get; set; }
        public float PointSizeMax { get; set; } = 64f;
        public bool AlphaBlendEnable { get; set; }
        public BlendFunction AlphaBlendOperation { get; set; } = BlendFunction.Add;
        public Blend SourceBlend { get; set; } = Blend.One;
        public Blend DestinationBlend { get; set; } = Blend.Zero;
        public bool AlphaTestEnable { get; set; }
        public CompareFunction AlphaFunction { get; set; } = CompareFunction.Always;
        public int ReferenceAlpha { get; set; }
        public bool DepthBufferEnable { get; set; } = true;
        public bool DepthBufferWriteEnable { get; set; } = true;

        /// <summary>A copy, for SpriteBatch's SaveStateMode.SaveState (End puts it back on the device).</summary>
        internal RenderState Save()
        {
            return (RenderState)MemberwiseClone();
        }
    }

    /// <summary>The textures bound to the device's samplers.</summary>
    public sealed class TextureCollection
    {
        readonly Texture[] textures = new Texture[16];

        internal TextureCollection()
        {
        }

        public Texture this[int index]
        {
            get { return textures[index]; }
            set { textures[index] = value; }
        }
    }
}
