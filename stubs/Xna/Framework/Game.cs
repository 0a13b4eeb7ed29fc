// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): Game, the fixed-step loop. Each frame takes the
// pads from the pad script (standard input), advances the clock by Screen.Step, updates and draws
// the components. Paced to the wall clock only when a person is at a terminal.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        readonly List<IGameComponent> notYetInitialized = new List<IGameComponent>();
        readonly GameTime gameTime = new GameTime();
        bool initialized;
        bool exitRequested;

        public Game()
        {
            // A new game starts with a blank screen, untouched pads and nobody signed in.
            Screen.Reset();
            GamePad.Reset();
            SignedInGamer.Reset();

            Services = new GameServiceContainer();
            Components = new GameComponentCollection(this);
            Content = new ContentManager(Services);
            Window = new GameWindow();
        }

        public GameComponentCollection Components { get; private set; }

        public GameServiceContainer Services { get; private set; }

        public ContentManager Content { get; set; }

        public GameWindow Window { get; private set; }

        /// <summary>The stand-in's window always has the focus.</summary>
        public bool IsActive
        {
            get { return true; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                IGraphicsDeviceService service = (IGraphicsDeviceService)Services.GetService(typeof(IGraphicsDeviceService));
                return service == null ? null : service.GraphicsDevice;
            }
        }

        /// <summary>
        /// Runs the game until Exit or the end of the pad script. The loop is paced to the wall
        /// clock only when standard input and standard output are both a terminal (a person plays);
        /// otherwise (piped, or a test host, whose output is always redirected) frames run back to back.
        /// </summary>
        public void Run()
        {
            TextReader input = Console.In;
            bool paced = !Console.IsInputRedirected && !Console.IsOutputRedirected;

            GraphicsDeviceManager manager = Services.GetService(typeof(IGraphicsDeviceService)) as GraphicsDeviceManager;
            if (manager != null)
            {
                manager.CreateDevice();
            }
            Initialize();

            PadScript pads = new PadScript(this, input, paced);
            Stopwatch clock = Stopwatch.StartNew();
            while (true)
            {
                pads.NextFrame();
                if (exitRequested)
                {
                    break;
                }
                Screen.Frame++;
                Screen.Now += Screen.Step;
                gameTime.TotalGameTime = gameTime.TotalRealTime = Screen.Now;
                gameTime.ElapsedGameTime = gameTime.ElapsedRealTime = Screen.Step;

                Update(gameTime);
                if (exitRequested)
                {
                    break;
                }
                Screen.BeginDraw();
                Draw(gameTime);
                Screen.EndDraw();

                if (paced)
                {
                    TimeSpan ahead = Screen.Now - clock.Elapsed;
                    if (ahead > TimeSpan.Zero)
                    {
                        Thread.Sleep(ahead);
                    }
                }
            }
            UnloadContent();
        }

        public void Exit()
        {
            exitRequested = true;
        }

        /// <summary>The stand-in holds nothing that needs releasing.</summary>
        public void Dispose()
        {
        }

        internal void ComponentAdded(IGameComponent component)
        {
            if (initialized)
            {
                component.Initialize();
            }
            else
            {
                notYetInitialized.Add(component);
            }
        }

        /// <summary>Initialises the components added so far, in order, then loads the content.</summary>
        protected virtual void Initialize()
        {
            while (notYetInitialized.Count > 0)
            {
                IGameComponent component = notYetInitialized[0];
                notYetInitialized.RemoveAt(0);
                component.Initialize();
            }
            initialized = true;
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        /// <summary>Updates the enabled components by UpdateOrder (components may be added meanwhile).</summary>
        protected virtual void Update(GameTime gameTime)
        {
            foreach (IUpdateable component in Components.OfType<IUpdateable>().OrderBy(c => c.UpdateOrder).ToList())
            {
                if (component.Enabled)
                {
                    component.Update(gameTime);
                }
            }
        }

        /// <summary>Draws the visible components by DrawOrder.</summary>
        protected virtual void Draw(GameTime gameTime)
        {
            foreach (IDrawable component in Components.OfType<IDrawable>().OrderBy(c => c.DrawOrder).ToList())
            {
                if (component.Visible)
                {
                    component.Draw(gameTime);
                }
            }
        }
    }
}
