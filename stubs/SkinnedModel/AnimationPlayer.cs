// Replacement for the XNA Skinned Model sample library, written from SelbeNor's calls:
// AnimationPlayer plays one clip at a time, looping, and computes the skin transforms a skinned
// effect's "Bones" parameter takes.
using System;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    public class AnimationPlayer
    {
        readonly SkinningData skinningData;
        readonly Matrix[] boneTransforms;
        readonly Matrix[] worldTransforms;
        readonly Matrix[] skinTransforms;

        public AnimationPlayer(SkinningData skinningData)
        {
            if (skinningData == null)
            {
                throw new ArgumentNullException("skinningData");
            }
            this.skinningData = skinningData;
            int bones = skinningData.BindPose.Count;
            boneTransforms = new Matrix[bones];
            worldTransforms = new Matrix[bones];
            skinTransforms = new Matrix[bones];
        }

        /// <summary>The clip playing, or null before the first StartClip.</summary>
        public AnimationClip CurrentClip { get; private set; }

        /// <summary>Where the clip is, from 0 up to (not including) its Duration.</summary>
        public TimeSpan CurrentTime { get; private set; }

        /// <summary>Plays clip from its start.</summary>
        public void StartClip(AnimationClip clip)
        {
            if (clip == null)
            {
                throw new ArgumentNullException("clip");
            }
            CurrentClip = clip;
            CurrentTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Moves the clip to time (or on by time when relativeToCurrentTime), wrapping round at the
        /// clip's end, and computes the pose there with rootTransform above the root bone.
        /// </summary>
        public void Update(TimeSpan time, bool relativeToCurrentTime, Matrix rootTransform)
        {
            if (CurrentClip == null)
            {
                throw new InvalidOperationException("AnimationPlayer.Update was called before StartClip.");
            }
            if (relativeToCurrentTime)
            {
                time += CurrentTime;
            }
            long length = CurrentClip.Duration.Ticks;
            CurrentTime = length > 0 ? TimeSpan.FromTicks(((time.Ticks % length) + length) % length) : TimeSpan.Zero;

            // Bone transforms: the bind pose, overwritten by every keyframe reached so far.
            skinningData.BindPose.CopyTo(boneTransforms, 0);
            foreach (Keyframe keyframe in CurrentClip.Keyframes)
            {
                if (keyframe.Time > CurrentTime)
                {
                    break;
                }
                boneTransforms[keyframe.Bone] = keyframe.Transform;
            }

            // World transforms: each bone under its parent (parents come before their children).
            for (int bone = 0; bone < boneTransforms.Length; bone++)
            {
                int parent = skinningData.SkeletonHierarchy[bone];
                worldTransforms[bone] = boneTransforms[bone] * (parent < 0 ? rootTransform : worldTransforms[parent]);
            }

            // Skin transforms: from the bind pose's mesh space to where each bone is now.
            for (int bone = 0; bone < skinTransforms.Length; bone++)
            {
                skinTransforms[bone] = skinningData.InverseBindPose[bone] * worldTransforms[bone];
            }
        }

        /// <summary>The skin transforms of the last Update, one per bone.</summary>
        public Matrix[] GetSkinTransforms()
        {
            return skinTransforms;
        }
    }
}
