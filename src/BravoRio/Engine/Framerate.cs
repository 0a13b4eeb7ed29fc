/*
 * Shows the frame rate in the window title, taken as the reciprocal of each single frame's elapsed
 * game time rather than an average over several frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BravoRio.Engine
{
    public class Framerate : GameComponent
    {
        private double framesPerSecond;
        private int totalMilliSeconds;
        public Framerate(Game game) : base(game)
        {
            // Adding itself to the game's components is what makes the framework call Update every
            // frame, so constructing it is enough.
            game.Components.Add(this);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // An elapsed time of 0 is skipped to avoid dividing by zero; 16.67 ms shows 60.00.
            double timePerFrame = gameTime.ElapsedGameTime.TotalMilliseconds;
                if (timePerFrame > 0)
                {
                    framesPerSecond = 1000.0 / timePerFrame;
                    Game.Window.Title =  "FPS: " + framesPerSecond.ToString("0.00");
                }

            base.Update(gameTime);
        }
    }
}
