// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): GameComponentCollection; tells its game of each
// component added, so that the game initialises it.
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework
{
    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
        readonly Game game;

        internal GameComponentCollection(Game game)
        {
            this.game = game;
        }

        protected override void InsertItem(int index, IGameComponent item)
        {
            base.InsertItem(index, item);
            game.ComponentAdded(item);
        }
    }
}
