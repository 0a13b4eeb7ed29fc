// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): Rectangle, with the members the game uses.
namespace Microsoft.Xna.Framework
{
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public static Rectangle Empty
        {
            get { return new Rectangle(); }
        }

        public static bool operator ==(Rectangle a, Rectangle b)
        {
            return a.X == b.X && a.Y == b.Y && a.Width == b.Width && a.Height == b.Height;
        }

        public static bool operator !=(Rectangle a, Rectangle b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Rectangle && this == (Rectangle)obj;
        }

        public override int GetHashCode()
        {
            // Seeded per process, so hash values change between runs, unlike XNA's plain sum of
            // the four fields' hashes.
            return System.HashCode.Combine(X, Y, Width, Height);
        }
    }
}
