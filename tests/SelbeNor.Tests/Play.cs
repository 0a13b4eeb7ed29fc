using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using SelbeNor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelbeNor.Tests
{
    /// <summary>
    /// Runs the game as a player does: Game1 and its ScreenManager, the pad script on standard
    /// input, and what `show` printed on standard output.
    /// </summary>
    static class Play
    {
        /// <summary>
        /// Starts Game1 on the script and returns everything `show` printed. fullGame is the only
        /// way past the trial (Guide.SimulateTrialMode); keepStorage keeps what an earlier run saved.
        /// </summary>
        public static string Run(string script, out Game1 game, bool fullGame = false, bool keepStorage = false)
        {
            string storage = Path.Combine(AppContext.BaseDirectory, "Storage");
            if (!keepStorage && Directory.Exists(storage))
            {
                Directory.Delete(storage, true);
            }
            TextWriter output = Console.Out;
            StringWriter shown = new StringWriter();
            Guide.SimulateTrialMode = !fullGame;
            try
            {
                Console.SetIn(new StringReader(script));
                Console.SetOut(shown);
                game = new Game1();
                game.Run();
            }
            finally
            {
                Console.SetOut(output);
                Console.SetIn(TextReader.Null);
                Guide.SimulateTrialMode = true;
            }
            return shown.ToString();
        }

        public static string Run(string script, bool fullGame = false, bool keepStorage = false)
        {
            Game1 game;
            return Run(script, out game, fullGame, keepStorage);
        }

        /// <summary>The screens `show` printed, one per show.</summary>
        public static string[] Shows(string output)
        {
            return output.Split(new[] { "== frame" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
