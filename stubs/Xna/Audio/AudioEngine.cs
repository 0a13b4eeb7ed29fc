// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Audio): AudioEngine, AudioCategory and
// AudioStopOptions. The settings file placeholder lists `category <name>` lines; a category's
// volume change is recorded on the screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine : IDisposable
    {
        readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

        public AudioEngine(string settingsFile)
        {
            foreach (string[] words in PlaceholderLines(settingsFile))
            {
                if (words[0] == "category" && words.Length > 1)
                {
                    volumes[words[1]] = 1f;
                }
            }
        }

        public AudioCategory GetCategory(string name)
        {
            if (!volumes.ContainsKey(name))
            {
                throw new InvalidOperationException("The audio category " + name + " is not in the settings file.");
            }
            return new AudioCategory(this, name);
        }

        /// <summary>Cues run on the game clock (Screen.Now), so there is nothing to pump.</summary>
        public void Update()
        {
        }

        /// <summary>The stand-in engine holds nothing that needs releasing.</summary>
        public void Dispose()
        {
        }

        internal void SetVolume(string category, float volume)
        {
            if (volumes[category] != volume)
            {
                volumes[category] = volume;
                Screen.Volume(category, volume);
            }
        }

        /// <summary>The file path of an XACT placeholder (path as the game writes it); a missing file fails as XACT does.</summary>
        internal static string Placeholder(string path)
        {
            string file = Screen.TitlePath(path);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Could not find the XACT file " + path + ".", file);
            }
            return file;
        }

        /// <summary>The words of each line of an XACT placeholder, without empty and # lines.</summary>
        internal static IEnumerable<string[]> PlaceholderLines(string path)
        {
            foreach (string line in File.ReadAllLines(Placeholder(path)))
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 0 && !words[0].StartsWith("#"))
                {
                    yield return words;
                }
            }
        }
    }

    /// <summary>A handle on a category of the engine; the volume is kept by the engine.</summary>
    public struct AudioCategory
    {
        readonly AudioEngine engine;
        readonly string name;

        internal AudioCategory(AudioEngine engine, string name)
        {
            this.engine = engine;
            this.name = name;
        }

        public void SetVolume(float volume)
        {
            engine.SetVolume(name, volume);
        }
    }

    public enum AudioStopOptions
    {
        AsAuthored,
        Immediate
    }
}
