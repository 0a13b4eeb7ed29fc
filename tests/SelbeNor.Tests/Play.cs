using System;
using System.IO;
using System.Text;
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
            return Run(new StringReader(script), out game, fullGame, keepStorage);
        }

        /// <summary>
        /// The same with a script that answers what the game shows: each line is asked for when the
        /// frames of the one before have run (null ends the game). Shown() gives what `show` has
        /// printed so far, LastShow() the last screen of it, Current the game.
        /// </summary>
        public static string Run(Func<string> nextLine, out Game1 game, bool fullGame = false, bool keepStorage = false)
        {
            return Run(new Script(nextLine), out game, fullGame, keepStorage);
        }

        static StringWriter shown;
        static int iRead;
        static string lastShow;

        /// <summary>The game being run, for a script that answers its state.</summary>
        public static Game1 Current;

        public static string Shown()
        {
            return shown.ToString();
        }

        /// <summary>What the last `show` printed ("" before the first), read without copying all that was shown.</summary>
        public static string LastShow()
        {
            StringBuilder all = shown.GetStringBuilder();
            if (all.Length > iRead)
            {
                string since = all.ToString(iRead, all.Length - iRead);
                int iFrame = since.LastIndexOf("== frame");
                if (iFrame >= 0)
                {
                    lastShow = since.Substring(iFrame);
                    iRead = all.Length;
                }
            }
            return lastShow;
        }

        /// <summary>How many characters `show` has printed so far.</summary>
        public static int ShownLength()
        {
            return shown.GetStringBuilder().Length;
        }

        sealed class Script : TextReader
        {
            readonly Func<string> nextLine;

            public Script(Func<string> nextLine)
            {
                this.nextLine = nextLine;
            }

            public override string ReadLine()
            {
                return nextLine();
            }
        }

        static string Run(TextReader script, out Game1 game, bool fullGame, bool keepStorage)
        {
            string storage = Path.Combine(AppContext.BaseDirectory, "Storage");
            if (!keepStorage && Directory.Exists(storage))
            {
                Directory.Delete(storage, true);
            }
            TextWriter output = Console.Out;
            shown = new StringWriter();
            iRead = 0;
            lastShow = "";
            Guide.SimulateTrialMode = !fullGame;
            try
            {
                Console.SetIn(script);
                Console.SetOut(shown);
                Current = game = new Game1();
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
