// Stand-in, not part of XNA: the "screen" of the XNA stand-in. It keeps the game clock, collects
// what the last frame drew with SpriteBatch and ModelMesh.Draw and what the speaker, the rumble and the Guide did
// since the last `show`, and prints both when the pad script says `show`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Microsoft.Xna.Framework
{
    internal static class Screen
    {
        /// <summary>One fixed step of the game loop: 1/60 s.</summary>
        internal static readonly TimeSpan Step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        /// <summary>Game time that has run since the game started; the loop adds Step per frame.</summary>
        internal static TimeSpan Now;

        /// <summary>Number of frames run since the game started.</summary>
        internal static long Frame;

        static List<string> drawn = new List<string>();
        static List<string> drawing = new List<string>();
        static readonly List<string> events = new List<string>();

        /// <summary>The mesh lines of the frame being drawn: where each stands in it, and how often it was drawn.</summary>
        static readonly Dictionary<string, int[]> meshLines = new Dictionary<string, int[]>();

        /// <summary>A new game starts: clock, drawing and events start empty.</summary>
        internal static void Reset()
        {
            Now = TimeSpan.Zero;
            Frame = 0;
            drawn.Clear();
            drawing.Clear();
            meshLines.Clear();
            events.Clear();
        }

        /// <summary>Called by the loop before a frame's Draw.</summary>
        internal static void BeginDraw()
        {
            drawing.Clear();
            meshLines.Clear();
        }

        /// <summary>Called by the loop after a frame's Draw: that frame is what `show` prints.</summary>
        internal static void EndDraw()
        {
            List<string> t = drawn;
            drawn = drawing;
            drawing = t;
        }

        internal static void DrewText(string text, float x, float y)
        {
            drawing.Add("text \"" + text + "\" at " + Num(x) + "," + Num(y));
        }

        internal static void DrewTexture(string name, float x, float y, int width, int height)
        {
            drawing.Add("texture " + (name ?? "(unnamed)") + " at " + Num(x) + "," + Num(y) + " size " + width + "x" + height);
        }

        /// <summary>A line that repeats within the frame is printed once, with ` xCOUNT` at its end.</summary>
        internal static void DrewMesh(string line)
        {
            int[] placeAndCount;
            if (!meshLines.TryGetValue(line, out placeAndCount))
            {
                meshLines.Add(line, new[] { drawing.Count, 1 });
                drawing.Add(line);
            }
            else
            {
                drawing[placeAndCount[0]] = line + " x" + ++placeAndCount[1];
            }
        }

        /// <summary>verb is "play" or "stop".</summary>
        internal static void Cue(string verb, string name)
        {
            events.Add("cue " + verb + " " + name);
        }

        internal static void Volume(string category, float volume)
        {
            events.Add("volume " + category + " " + volume.ToString("0.00", CultureInfo.InvariantCulture));
        }

        internal static void Rumble(string pad, float left, float right)
        {
            events.Add("rumble " + pad + " " + left.ToString("0.00", CultureInfo.InvariantCulture) + " " + right.ToString("0.00", CultureInfo.InvariantCulture));
        }

        internal static void Guide(string what)
        {
            events.Add("guide " + what);
        }

        /// <summary>Prints the last frame's drawing and the events since the last show, then forgets the events.</summary>
        internal static void Show(TextWriter writer)
        {
            writer.WriteLine("== frame " + Frame + " at " + Now.TotalSeconds.ToString("0.00", CultureInfo.InvariantCulture) + " s");
            foreach (string line in drawn)
            {
                writer.WriteLine(line);
            }
            foreach (string line in events)
            {
                writer.WriteLine(line);
            }
            writer.WriteLine("==");
            writer.Flush();
            events.Clear();
        }

        /// <summary>
        /// A path as the game writes it (backslashes allowed, relative to the title's folder, as
        /// XNA's title location is the program's folder).
        /// </summary>
        internal static string TitlePath(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
            return Path.IsPathRooted(path) ? path : Path.Combine(AppContext.BaseDirectory, path);
        }

        static string Num(float v)
        {
            return ((int)Math.Round(v)).ToString(CultureInfo.InvariantCulture);
        }
    }
}
