// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): IGraphicsDeviceService, the service
// through which the game and its components find the device.
namespace Microsoft.Xna.Framework.Graphics
{
    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }
}
