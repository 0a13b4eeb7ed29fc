// Replacement for the XNA Skinned Model sample library, written from SelbeNor's calls:
// AnimationClip, one named animation of a skinned model.
using System;
using System.Collections.Generic;

namespace SkinnedModel
{
    /// <summary>One animation: its length and its keyframes, sorted by time.</summary>
    public class AnimationClip
    {
        public AnimationClip(TimeSpan duration, List<Keyframe> keyframes)
        {
            Duration = duration;
            Keyframes = keyframes;
        }

        public TimeSpan Duration { get; private set; }

        public List<Keyframe> Keyframes { get; private set; }
    }
}
