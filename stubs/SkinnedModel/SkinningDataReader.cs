// Replacement for the XNA Skinned Model sample library, written from SelbeNor's calls:
// SkinningDataReader builds a skinned model's Tag from its placeholder. The placeholder names this
// reader on its `tag` line and then lists its clips, one `clip <seconds> <name>` per line. The
// skeleton is the placeholder model's one root bone; each clip holds it still (identity keyframes
// at the clip's start and end).
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace SkinnedModel
{
    public class SkinningDataReader : ContentTypeReader<SkinningData>
    {
        protected override SkinningData Read(ContentReader input, SkinningData existingInstance)
        {
            Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
            for (string line = input.ReadLine(); line != null; line = input.ReadLine())
            {
                string[] words = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
                double seconds;
                if (words.Length != 3 || words[0] != "clip"
                    || !double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    throw new ContentLoadException("Error loading \"" + input.AssetName + "\". Expected `clip <seconds> <name>`, found \"" + line + "\".");
                }
                TimeSpan duration = TimeSpan.FromSeconds(seconds);
                clips[words[2]] = new AnimationClip(duration, new List<Keyframe>
                {
                    new Keyframe(0, TimeSpan.Zero, Matrix.Identity),
                    new Keyframe(0, duration, Matrix.Identity),
                });
            }
            return new SkinningData(clips, new List<Matrix> { Matrix.Identity }, new List<Matrix> { Matrix.Identity }, new List<int> { -1 });
        }
    }
}
