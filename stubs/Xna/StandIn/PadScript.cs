// Stand-in, not part of XNA: the pad script. Standard input drives the pads, one line at a time
// between frames. Words: a b x y start back lt rt, up down left right (left stick),
// rup rdown rleft rright (right stick), dup ddown dleft dright (d-pad), esc (keyboard Escape).
// Several words on a line press together; a leading `2` means the second pad. A line presses for
// 3 frames and releases for 3; `hold N words` holds for N frames, then releases for 3; `wait N`
// runs N frames untouched; `show` prints the screen; `quit` exits; the end of input ends the game.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    internal sealed class PadScript
    {
        struct Frame
        {
            public bool SecondPad;
            public Buttons Buttons;
            public bool Escape;
        }

        const int PressFrames = 3;
        const int ReleaseFrames = 3;

        static readonly Dictionary<string, Buttons> Words = new Dictionary<string, Buttons>
        {
            { "a", Buttons.A }, { "b", Buttons.B }, { "x", Buttons.X }, { "y", Buttons.Y },
            { "start", Buttons.Start }, { "back", Buttons.Back },
            { "lt", Buttons.LeftTrigger }, { "rt", Buttons.RightTrigger },
            { "up", Buttons.LeftThumbstickUp }, { "down", Buttons.LeftThumbstickDown },
            { "left", Buttons.LeftThumbstickLeft }, { "right", Buttons.LeftThumbstickRight },
            { "rup", Buttons.RightThumbstickUp }, { "rdown", Buttons.RightThumbstickDown },
            { "rleft", Buttons.RightThumbstickLeft }, { "rright", Buttons.RightThumbstickRight },
            { "dup", Buttons.DPadUp }, { "ddown", Buttons.DPadDown },
            { "dleft", Buttons.DPadLeft }, { "dright", Buttons.DPadRight }
        };

        readonly Game game;
        readonly TextReader input;
        readonly ConcurrentQueue<string> typed;
        readonly Queue<Frame> frames = new Queue<Frame>();

        /// <summary>
        /// paced: a person types at a terminal, so a thread collects the lines as they come and
        /// the frames go on meanwhile; otherwise each line is read when the frames before it are done.
        /// </summary>
        internal PadScript(Game game, TextReader input, bool paced)
        {
            this.game = game;
            this.input = input;
            if (paced)
            {
                typed = new ConcurrentQueue<string>();
                Thread reader = new Thread(() =>
                {
                    string line;
                    do
                    {
                        line = input.ReadLine();
                        typed.Enqueue(line);
                    }
                    while (line != null);
                });
                reader.IsBackground = true;
                reader.Start();
            }
        }

        /// <summary>Sets what the pads hold for the next frame; calls Game.Exit on `quit` or the end of input.</summary>
        internal void NextFrame()
        {
            while (frames.Count == 0)
            {
                string line;
                if (typed == null)
                {
                    line = input.ReadLine();
                }
                else if (!typed.TryDequeue(out line))
                {
                    break;
                }
                if (line == null || !Read(line))
                {
                    game.Exit();
                    return;
                }
            }
            Frame frame = frames.Count > 0 ? frames.Dequeue() : new Frame();
            GamePad.Hold(frame.SecondPad ? 0 : frame.Buttons, frame.SecondPad ? frame.Buttons : 0, frame.Escape);
        }

        /// <summary>Queues the frames of one line; false for `quit`.</summary>
        bool Read(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            if (words.Length == 1 && words[0] == "show")
            {
                Screen.Show(Console.Out);
                return true;
            }
            if (words.Length == 1 && words[0] == "quit")
            {
                return false;
            }

            Frame press = new Frame();
            int at = 0;
            int count = PressFrames;
            if (words[at] == "2")
            {
                press.SecondPad = true;
                at++;
            }
            if (at < words.Length && (words[at] == "hold" || words[at] == "wait"))
            {
                if (at + 1 >= words.Length || !int.TryParse(words[at + 1], NumberStyles.None, CultureInfo.InvariantCulture, out count))
                {
                    return Unknown(line);
                }
                if (words[at] == "wait")
                {
                    if (at + 2 != words.Length)
                    {
                        return Unknown(line);
                    }
                    Add(new Frame(), count);
                    return true;
                }
                at += 2;
                if (at < words.Length && words[at] == "2")
                {
                    press.SecondPad = true;
                    at++;
                }
            }
            for (; at < words.Length; at++)
            {
                Buttons button;
                if (words[at] == "esc")
                {
                    press.Escape = true;
                }
                else if (Words.TryGetValue(words[at], out button))
                {
                    press.Buttons |= button;
                }
                else
                {
                    return Unknown(line);
                }
            }
            Add(press, count);
            Add(new Frame(), ReleaseFrames);
            return true;
        }

        void Add(Frame frame, int count)
        {
            for (int i = 0; i < count; i++)
            {
                frames.Enqueue(frame);
            }
        }

        static bool Unknown(string line)
        {
            Console.Error.WriteLine("pad script: line ignored, unknown word in: " + line);
            return true;
        }
    }
}
