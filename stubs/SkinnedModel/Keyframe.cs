// Replacement for the XNA Skinned Model sample library, written from SelbeNor's calls:
// Keyframe, one bone's transform from a given time of a clip on.
using System;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    /// <summary>From Time on, bone Bone has Transform relative to its parent.</summary>
    public class Keyframe
    {
        public Keyframe(int bone, TimeSpan time, Matrix transform)
        {
            Bone = bone;
            Time = time;
            Transform = transform;
        }

        public int Bone { get; private set; }

        public TimeSpan Time { get; private set; }

        public Matrix Transform { get; private set; }
    }
}
