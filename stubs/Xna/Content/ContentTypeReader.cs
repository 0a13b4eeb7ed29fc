// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Content): ContentTypeReader, ContentTypeReader<T>
// and ContentReader. The reader is the stand-in's shape, not a BinaryReader: it hands a reader
// the placeholder's lines after its `tag` line (a skinned model's clips).
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Content
{
    public abstract class ContentTypeReader
    {
        protected internal abstract object Read(ContentReader input, object existingInstance);
    }

    public abstract class ContentTypeReader<T> : ContentTypeReader
    {
        protected internal override object Read(ContentReader input, object existingInstance)
        {
            return Read(input, (T)existingInstance);
        }

        protected internal abstract T Read(ContentReader input, T existingInstance);
    }

    public sealed class ContentReader
    {
        readonly IList<string> lines;
        int next;

        internal ContentReader(ContentManager contentManager, string assetName, IList<string> lines)
        {
            ContentManager = contentManager;
            AssetName = assetName;
            this.lines = lines;
        }

        public string AssetName { get; private set; }
        public ContentManager ContentManager { get; private set; }

        /// <summary>The next line (empty and `#` lines left out), or null at the end.</summary>
        public string ReadLine()
        {
            return next < lines.Count ? lines[next++] : null;
        }
    }
}
