// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): vertex and index data in their 3.1
// shapes (VertexPositionColor, VertexElement, VertexDeclaration, VertexBuffer, IndexBuffer,
// VertexStream and the device's stream collection). Buffers keep the data they are given.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }

        /// <summary>Three floats of position and four bytes of colour.</summary>
        public static readonly int SizeInBytes = 16;

        public static readonly VertexElement[] VertexElements =
        {
            new VertexElement(0, "Position"),
            new VertexElement(12, "Color"),
        };
    }

    /// <summary>One field of a vertex: where it sits and what it is.</summary>
    public struct VertexElement
    {
        /// <summary>
        /// XNA's VertexElement also carries a stream, a format, a method and a usage index; this
        /// stub keeps only the offset and a usage name.
        /// </summary>
        internal VertexElement(short offset, string usage)
        {
            Offset = offset;
            Usage = usage;
        }

        internal short Offset;
        internal string Usage;
    }

    public sealed class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
        {
            Elements = (VertexElement[])elements.Clone();
        }

        internal VertexElement[] Elements { get; private set; }
    }

    public sealed class VertexBuffer
    {
        /// <summary>
        /// The device and usage are ignored and no memory is reserved; SetData keeps a copy of the
        /// last array, as Data, in place of device memory.
        /// </summary>
        public VertexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage)
        {
            SizeInBytes = sizeInBytes;
        }

        public int SizeInBytes { get; private set; }
        internal Array Data { get; private set; }

        public void SetData<T>(T[] data) where T : struct
        {
            Data = (T[])data.Clone();
        }
    }

    public sealed class IndexBuffer
    {
        public IndexBuffer(GraphicsDevice graphicsDevice, int sizeInBytes, BufferUsage usage, IndexElementSize elementSize)
        {
            SizeInBytes = sizeInBytes;
            IndexElementSize = elementSize;
        }

        public int SizeInBytes { get; private set; }
        public IndexElementSize IndexElementSize { get; private set; }
        internal Array Data { get; private set; }

        public void SetData<T>(T[] data) where T : struct
        {
            Data = (T[])data.Clone();
        }
    }

    /// <summary>The device's vertex stream 0..15.</summary>
    public sealed class VertexStreamCollection
    {
        readonly VertexStream[] streams = new VertexStream[16];

        internal VertexStreamCollection()
        {
            for (int i = 0; i < streams.Length; i++)
            {
                streams[i] = new VertexStream();
            }
        }

        public VertexStream this[int index]
        {
            get { return streams[index]; }
        }
    }

    public sealed class VertexStream
    {
        internal VertexStream()
        {
        }

        public VertexBuffer VertexBuffer { get; private set; }
        public int OffsetInBytes { get; private set; }
        public int VertexStride { get; private set; }

        public void SetSource(VertexBuffer vb, int offsetInBytes, int vertexStride)
        {
            VertexBuffer = vb;
            OffsetInBytes = offsetInBytes;
            VertexStride = vertexStride;
        }
    }
}
