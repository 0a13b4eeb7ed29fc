// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): SpriteFont. Every character is one unit
// wide and every line one unit high.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class SpriteFont
    {
        internal SpriteFont()
        {
        }

        /// <summary>(characters of the longest line, number of lines).</summary>
        public Vector2 MeasureString(string text)
        {
            string[] lines = text.Split('\n');
            int width = 0;
            foreach (string line in lines)
            {
                width = Math.Max(width, line.TrimEnd('\r').Length);
            }
            return new Vector2(width, lines.Length);
        }
    }
}
