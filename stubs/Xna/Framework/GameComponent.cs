// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): IGameComponent, IUpdateable, IDrawable,
// GameComponent and DrawableGameComponent.
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public interface IGameComponent
    {
        void Initialize();
    }

    public interface IUpdateable
    {
        bool Enabled { get; }
        int UpdateOrder { get; }
        void Update(GameTime gameTime);
    }

    public interface IDrawable
    {
        bool Visible { get; }
        int DrawOrder { get; }
        void Draw(GameTime gameTime);
    }

    public class GameComponent : IGameComponent, IUpdateable
    {
        public GameComponent(Game game)
        {
            Game = game;
            Enabled = true;
        }

        public Game Game { get; private set; }

        /// <summary>False: the loop does not call Update.</summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Setting UpdateOrder or Enabled raises no event in this stub, unlike XNA, which raises
        /// UpdateOrderChanged or EnabledChanged when the value changes.
        /// </summary>
        public int UpdateOrder { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent, IDrawable
    {
        bool contentLoaded;

        public DrawableGameComponent(Game game)
            : base(game)
        {
            Visible = true;
        }

        /// <summary>False: the loop does not call Draw.</summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Setting DrawOrder or Visible raises no DrawOrderChanged or VisibleChanged event here,
        /// unlike XNA.
        /// </summary>
        public int DrawOrder { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return Game.GraphicsDevice; }
        }

        /// <summary>Loads the content the first time only; Initialize may be called again.</summary>
        public override void Initialize()
        {
            base.Initialize();
            if (!contentLoaded)
            {
                contentLoaded = true;
                LoadContent();
            }
        }

        protected virtual void LoadContent()
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }
}
