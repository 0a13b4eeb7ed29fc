// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Audio): SoundBank. Its placeholder lists
// `cue <seconds> <name>` lines; GetCue of a name not listed throws, as XACT does.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundBank
    {
        readonly Dictionary<string, TimeSpan> lengths = new Dictionary<string, TimeSpan>();

        public SoundBank(AudioEngine audioEngine, string filename)
        {
            foreach (string[] words in AudioEngine.PlaceholderLines(filename))
            {
                if (words[0] == "cue" && words.Length > 2)
                {
                    double seconds = double.Parse(words[1], CultureInfo.InvariantCulture);
                    lengths[string.Join(" ", words, 2, words.Length - 2)] = TimeSpan.FromSeconds(seconds);
                }
            }
        }

        /// <summary>A new cue, not yet playing.</summary>
        public Cue GetCue(string name)
        {
            TimeSpan length;
            if (!lengths.TryGetValue(name, out length))
            {
                throw new InvalidOperationException("The cue " + name + " is not in the sound bank.");
            }
            return new Cue(name, length);
        }
    }
}
