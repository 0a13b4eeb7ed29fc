// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): GameWindow. There is no window; the title is kept.
namespace Microsoft.Xna.Framework
{
    public class GameWindow
    {
        internal GameWindow()
        {
        }

        public string Title { get; set; }
    }
}
