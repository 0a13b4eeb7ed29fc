// Stand-in for XNA 3.1 (Microsoft.Xna.Framework): GameTime. The loop keeps one instance and
// updates it every frame, as XNA does; real time is game time here.
using System;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime()
        {
        }

        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get; internal set; }
        public TimeSpan TotalGameTime { get; internal set; }
        public TimeSpan ElapsedRealTime { get; internal set; }
        public TimeSpan TotalRealTime { get; internal set; }
    }
}
