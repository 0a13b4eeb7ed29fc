// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Net): PacketWriter and PacketReader, a
// BinaryWriter and a BinaryReader over a packet's bytes, with Vector3 added.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }

        public void Write(Vector3 value)
        {
            Write(value.X);
            Write(value.Y);
            Write(value.Z);
        }

        /// <summary>The bytes written so far; the writer starts empty again.</summary>
        internal byte[] Take()
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }

        /// <summary>The packet's size in bytes.</summary>
        public int Length
        {
            get { return (int)BaseStream.Length; }
        }

        /// <summary>How many of its bytes have been read.</summary>
        public int Position
        {
            get { return (int)BaseStream.Position; }
        }

        public Vector3 ReadVector3()
        {
            float x = ReadSingle();
            float y = ReadSingle();
            return new Vector3(x, y, ReadSingle());
        }

        /// <summary>Makes data the packet to read, from its start.</summary>
        internal void Fill(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }
}
