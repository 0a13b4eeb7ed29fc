// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): PlayerIndex, plain enum members so that
// XmlSerializer reads and writes them by name.
namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }
}
