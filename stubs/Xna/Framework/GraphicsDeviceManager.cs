// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): GraphicsDeviceManager. Game.Run has it create
// the device before Initialize; ApplyChanges sets the preferred back buffer size.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class GraphicsDeviceManager : IGraphicsDeviceService
    {
        public GraphicsDeviceManager(Game game)
        {
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
            game.Services.AddService(typeof(IGraphicsDeviceService), this);
        }

        public GraphicsDevice GraphicsDevice { get; private set; }

        public int PreferredBackBufferWidth { get; set; }

        public int PreferredBackBufferHeight { get; set; }

        public void ApplyChanges()
        {
            GraphicsDevice.SetBackBuffer(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }

        internal void CreateDevice()
        {
            GraphicsDevice = new GraphicsDevice();
            ApplyChanges();
        }
    }
}
