// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Content): ContentManager. It reads the text
// placeholder `<RootDirectory>/<asset>.xnb` under the program's folder and builds
// a blank Texture2D, Model (with the meshes the placeholder names), Effect, SpriteFont or Video from
// it; one cached object per asset name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider)
            : this(serviceProvider, string.Empty)
        {
        }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            ServiceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public IServiceProvider ServiceProvider { get; private set; }
        public string RootDirectory { get; set; }

        /// <summary>`\` and `/` name the same asset; its objects carry the name with `\`.</summary>
        public virtual T Load<T>(string assetName)
        {
            string name = assetName.Replace('/', '\\');
            object asset;
            if (!loaded.TryGetValue(name, out asset))
            {
                string path = Screen.TitlePath(Path.Combine(RootDirectory, name) + ".xnb");
                if (!File.Exists(path))
                {
                    throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
                }
                List<string> lines = File.ReadAllLines(path)
                    .Select(line => line.Trim())
                    .Where(line => line.Length > 0 && !line.StartsWith("#"))
                    .ToList();
                asset = Build(typeof(T), name, lines);
                loaded.Add(name, asset);
            }
            return (T)asset;
        }

        object Build(Type type, string name, List<string> lines)
        {
            if (type == typeof(Texture2D))
            {
                string[] size = Values(lines, "size");
                return size == null
                    ? new Texture2D(name, 1, 1)
                    : new Texture2D(name, int.Parse(size[0], CultureInfo.InvariantCulture), int.Parse(size[1], CultureInfo.InvariantCulture));
            }
            if (type == typeof(Model))
            {
                return BuildModel(name, lines);
            }
            if (type == typeof(Effect))
            {
                return new Effect();
            }
            if (type == typeof(SpriteFont))
            {
                return new SpriteFont();
            }
            if (type == typeof(Video))
            {
                string[] duration = Values(lines, "duration");
                return new Video(name, duration == null ? TimeSpan.Zero : TimeSpan.FromSeconds(double.Parse(duration[0], CultureInfo.InvariantCulture)));
            }
            throw new ContentLoadException("Error loading \"" + name + "\". There is no reader for " + type.Name + ".");
        }

        /// <summary>
        /// One root bone; one mesh per `mesh NAME` line before the `tag` line, else one mesh named as
        /// the file; a `tag` line names the reader that builds Tag from the lines after it.
        /// </summary>
        Model BuildModel(string name, List<string> lines)
        {
            int tagLine = lines.FindIndex(line => Key(line) == "tag");
            List<string> meshNames = lines.Take(tagLine < 0 ? lines.Count : tagLine)
                .Where(line => Key(line) == "mesh")
                .Select(line => line.Substring(4).Trim())
                .ToList();
            if (meshNames.Count == 0)
            {
                meshNames.Add(name.Substring(name.LastIndexOf('\\') + 1));
            }
            Model model = new Model(new[] { new ModelBone("Root", 0, null, Matrix.Identity) },
                meshNames.Select(meshName => new ModelMesh(name, meshName)).ToList());
            if (tagLine >= 0)
            {
                string readerName = lines[tagLine].Substring(3).Trim();
                Type readerType = Type.GetType(readerName);
                if (readerType == null)
                {
                    throw new ContentLoadException("Error loading \"" + name + "\". Cannot find ContentTypeReader " + readerName + ".");
                }
                ContentTypeReader reader = (ContentTypeReader)Activator.CreateInstance(readerType, true);
                model.Tag = reader.Read(new ContentReader(this, name, lines.GetRange(tagLine + 1, lines.Count - tagLine - 1)), null);
            }
            return model;
        }

        /// <summary>The words after `key` on its first line, or null when there is none.</summary>
        static string[] Values(List<string> lines, string key)
        {
            string line = lines.FirstOrDefault(l => Key(l) == key);
            return line == null ? null : line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
        }

        static string Key(string line)
        {
            int space = line.IndexOfAny(new[] { ' ', '\t' });
            return space < 0 ? line : line.Substring(0, space);
        }
    }
}
