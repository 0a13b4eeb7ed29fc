// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): the enums the game uses (plus the
// values the defaults of RenderState and SpriteBatch.Begin need).
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend }

    public enum SpriteSortMode { Deferred, Immediate }

    public enum SaveStateMode { None, SaveState }

    [System.Flags]
    public enum SpriteEffects { None = 0, FlipHorizontally = 1, FlipVertically = 256 }

    public enum Blend { Zero, One, SourceAlpha, InverseSourceAlpha, DestinationAlpha }

    public enum BlendFunction { Add }

    public enum CompareFunction { Always, Greater }

    public enum PrimitiveType { LineList, TriangleList, TriangleStrip }

    public enum BufferUsage { None, WriteOnly }

    public enum IndexElementSize { SixteenBits, ThirtyTwoBits }

    public enum MultiSampleType { None, EightSamples }

    public enum SurfaceFormat { Color }
}
