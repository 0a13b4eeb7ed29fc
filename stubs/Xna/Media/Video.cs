// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Media): Video, MediaState and VideoPlayer. A video
// is a name and a length; the player runs on the game clock (Screen.Now) and shows no pictures.
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        internal Video(string name, TimeSpan duration)
        {
            Name = name;
            Duration = duration;
        }

        internal string Name { get; private set; }
        public TimeSpan Duration { get; private set; }
    }

    public enum MediaState { Stopped, Playing }

    public sealed class VideoPlayer : IDisposable
    {
        Video video;
        Texture2D texture;
        TimeSpan started;
        MediaState state = MediaState.Stopped;

        public bool IsLooped { get; set; }

        /// <summary>A video that is not looped stops at its end.</summary>
        public MediaState State
        {
            get
            {
                if (state == MediaState.Playing && !IsLooped && Screen.Now - started >= video.Duration)
                {
                    state = MediaState.Stopped;
                }
                return state;
            }
        }

        /// <summary>Game time since Play, wrapped at the end when looped; zero when stopped.</summary>
        public TimeSpan PlayPosition
        {
            get
            {
                if (State == MediaState.Stopped)
                {
                    return TimeSpan.Zero;
                }
                TimeSpan position = Screen.Now - started;
                return IsLooped && video.Duration > TimeSpan.Zero
                    ? TimeSpan.FromTicks(position.Ticks % video.Duration.Ticks)
                    : position;
            }
        }

        public void Play(Video video)
        {
            if (this.video != video)
            {
                texture = new Texture2D(video.Name, 1, 1);
            }
            this.video = video;
            started = Screen.Now;
            state = MediaState.Playing;
        }

        public void Stop()
        {
            state = MediaState.Stopped;
        }

        /// <summary>The current frame: a texture named after the video. Like XNA, only while not stopped.</summary>
        public Texture2D GetTexture()
        {
            if (State == MediaState.Stopped)
            {
                throw new InvalidOperationException("GetTexture cannot be called while the video player is stopped.");
            }
            return texture;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
