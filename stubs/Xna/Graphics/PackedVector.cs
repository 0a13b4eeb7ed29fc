// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics.PackedVector): the game only has a
// `using` of this namespace, so one placeholder type keeps the namespace in existence.
namespace Microsoft.Xna.Framework.Graphics.PackedVector
{
    public interface IPackedVector
    {
    }
}
