using SelbeNor.Audio;

namespace SelbeNor.Interace
{
    public interface ISoundManager
    {
        /// <summary>
        /// Start a music track
        /// </summary>
        /// <param name="audioFile">: Enumeration of the Music, they want to start</param>
        void PlayMusik(AudioFile audioFile);
        /// <summary>
        /// Play a voice output
        /// </summary>
        /// <param name="bSinglePlaying">: bool if you want to play locate or not</param>
        void PlayVoice(AudioFile audioFile, bool bSinglePlaying);
        /// <summary>
        /// Play a sfx
        /// </summary>
        /// <param name="audioFile">: Enumeration of the SFX, want to start</param>
        void PlaySfxImmediate(AudioFile audioFile);
        /// <summary>
        /// Play a sfx with loop option
        /// </summary>
        /// <param name="autioFile">: Enumeration of the SFX</param>
        /// <param name="bLoop">: You can set, wnat a loop or not</param>
        void PlaySfx(AudioFile autioFile, bool bLoop = false);
        /// <summary>
        /// Unlike PlaySfx, this looks up the effect by name and takes a short duration.
        /// </summary>
        void PlaySfxSpecial(string strName, short sDuration);
        void SetSpecialSfxStringBack();
        /// <summary>
        /// Stop a defined track with given Audio enumeration
        /// </summary>
        /// <param name="audioFile">: Enumeration of the Music</param>
        void StopMusik(AudioFile audioFile);
        /// <summary>
        /// Stop a defined voice
        /// </summary>
        /// <param name="strName">: Name of the voice, want to stop</param>
        void StopVoice(string strName);
        /// <summary>
        /// Stop a defined sfx
        /// </summary>
        /// <param name="strName">: Name of the sfx, want to stop</param>
        void StopSfx(string strName);
        /// <summary>
        /// Set the volume level for the tracks
        /// </summary>
        /// <param name="fVolume">: Float wich is the music volume you want to give</param>
        void SetMusikVolumeLevel(float fVolume);
        /// <summary>
        /// Set the volume level for the SFXs
        /// </summary>
        /// <param name="fVolume">: Float wich is the sfx volume</param>
        void SetSfxVolumeLevel(float fVolume);
        /// <summary>
        /// Set the volume level of the Voices
        /// </summary>
        /// <param name="fVolume">: Float wich is the voice volume</param>
        void SetVoiceVolumeLevel(float fVolume);

        void PlayConterVoice();

        void PlayHitVoice();

        void PlaySfxWithoutCue(AudioFile audioFile);

        void PlayItemVoice(AudioFile audioFile);

        void PlayCriticalVoice();

        /// <summary>
        /// Tells the sound manager whether a match is running.
        /// </summary>
        void GameIsRunning(bool YesOrNo);

        /// <summary>
        /// The bool result lets callers poll until the named voice has finished playing.
        /// </summary>
        bool PlayVoiceWithWaitingUntilVoiceIsFinish(string strName);
    }

}
