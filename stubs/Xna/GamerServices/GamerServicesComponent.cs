// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.GamerServices): GamerServicesComponent. The gamer
// services of the stand-in need no pumping; the component only has to exist.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
