// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Audio): Cue. It plays for its length on the game
// clock (Screen.Now); playing and stopping are recorded on the screen.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public class Cue : IDisposable
    {
        readonly TimeSpan length;
        bool played;
        bool stopped;
        TimeSpan startedAt;

        internal Cue(string name, TimeSpan length)
        {
            Name = name;
            this.length = length;
        }

        public string Name { get; private set; }

        /// <summary>From Play until its length has run on the game clock, or it is stopped.</summary>
        public bool IsPlaying
        {
            get { return played && !stopped && Screen.Now - startedAt < length; }
        }

        public void Play()
        {
            played = true;
            startedAt = Screen.Now;
            Screen.Cue("play", Name);
        }

        public void Stop(AudioStopOptions options)
        {
            if (IsPlaying)
            {
                Screen.Cue("stop", Name);
            }
            stopped = true;
        }

        /// <summary>A disposed cue stops sounding.</summary>
        public void Dispose()
        {
            Stop(AudioStopOptions.Immediate);
        }
    }
}
