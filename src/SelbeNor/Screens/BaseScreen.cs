/*
 * Base class for game screens. It holds the game, a sprite batch, an id and an active flag. When
 * it is built, it takes the input, global-variable and sound services from the game's service
 * container. Subclasses override Update and Draw and use these members directly.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using SelbeNor.ScreenManager;
using SelbeNor.Interace;

namespace SelbeNor.Screens
{
    public class BaseScreen
    {
        protected bool bIsScreenActivate;

        public virtual bool Activate
        {
            get { return bIsScreenActivate; }
            set { bIsScreenActivate = value; }
        }

        protected Game game;

        protected SpriteBatch sb;
        public int iId;
        public IInput iInput;

        protected IGlobalVariable iGlobalVariable;
        protected ISoundManager iSoundManager;
        /// <summary>
        /// Other names the screens use for the services and the sprite batch above.
        /// </summary>
        protected IGlobalVariable globals { get { return iGlobalVariable; } }
        protected SpriteBatch spriteBatch { get { return sb; } set { sb = value; } }


        
        /// <summary>
        /// Both Update overloads return ScreenName.Null by default. Subclasses return another
        /// screen name to move to that screen.
        /// </summary>
        public virtual ScreenManager.ScreenManager.ScreenName Update()
        {
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        public virtual void Draw()
        {
        }

        public virtual void Draw(ref Texture2D videoTexture)
        {
        }


        public virtual ScreenManager.ScreenManager.ScreenName Update(ref GameTime gameTime)
        {
            return ScreenManager.ScreenManager.ScreenName.Null;
        }

        public virtual void DisposeGame()
        {
        }

        /// <summary>
        /// The three services are looked up only once, here, so they must be registered in
        /// game.Services before any screen is built. GameServiceContainer.GetService returns null
        /// for a type that was never added.
        /// </summary>
        public BaseScreen(Game game, int iId)
        {
            this.iId = iId;
            this.game = game;
            this.bIsScreenActivate = false;
            this.iInput = (IInput) this.game.Services.GetService(typeof(IInput));
            this.iGlobalVariable = (IGlobalVariable)this.game.Services.GetService(typeof(IGlobalVariable));
            iSoundManager = (ISoundManager)this.game.Services.GetService(typeof(ISoundManager));
        }
    }
}
