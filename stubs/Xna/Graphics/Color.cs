// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): Color, in its 3.1 namespace, with the
// members the game uses.
namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public Color(byte r, byte g, byte b)
            : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>Components outside 0..255 are clamped.</summary>
        public Color(int r, int g, int b)
            : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
            : this(Clamp(r), Clamp(g), Clamp(b), Clamp(a))
        {
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Orange { get { return new Color(255, 165, 0); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237); } }

        public Vector3 ToVector3()
        {
            return new Vector3(R / 255f, G / 255f, B / 255f);
        }

        static byte Clamp(int value)
        {
            return (byte)System.Math.Clamp(value, 0, 255);
        }
    }
}
