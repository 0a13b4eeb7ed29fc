// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Audio): WaveBank. Its placeholder is an empty file
// that must exist.
namespace Microsoft.Xna.Framework.Audio
{
    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
        {
            AudioEngine.Placeholder(nonStreamingWaveBankFilename);
        }
    }
}
