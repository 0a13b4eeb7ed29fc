// Replacement for the XNA Skinned Model sample library, written from SelbeNor's calls:
// SkinningData, the Tag of a skinned model (its clips by name and its skeleton).
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    /// <summary>What a skinned model carries in its Tag: the clips and the skeleton they move.</summary>
    public class SkinningData
    {
        public SkinningData(Dictionary<string, AnimationClip> animationClips, List<Matrix> bindPose,
                            List<Matrix> inverseBindPose, List<int> skeletonHierarchy)
        {
            AnimationClips = animationClips;
            BindPose = bindPose;
            InverseBindPose = inverseBindPose;
            SkeletonHierarchy = skeletonHierarchy;
        }

        /// <summary>The clips by name, e.g. "idle" or "Default Take".</summary>
        public Dictionary<string, AnimationClip> AnimationClips { get; private set; }

        /// <summary>Each bone's transform relative to its parent when no clip moves it.</summary>
        public List<Matrix> BindPose { get; private set; }

        /// <summary>Each bone's inverse world transform in the bind pose (mesh space to bone space).</summary>
        public List<Matrix> InverseBindPose { get; private set; }

        /// <summary>Each bone's parent index; the root bone (index 0) has -1.</summary>
        public List<int> SkeletonHierarchy { get; private set; }
    }
}
