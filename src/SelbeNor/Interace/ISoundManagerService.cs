/*
 * Wraps a SoundManager built from the game and registers itself in the service container under the
 * ISoundManager type, so other components can get sound playback by looking that type up. Every
 * interface member is implemented explicitly and passes its arguments unchanged to the wrapped
 * SoundManager, returning its result where it has one. Because the members are explicit, callers
 * reach them only through an ISoundManager reference.
 */
using Microsoft.Xna.Framework;
using SelbeNor.Audio;

namespace SelbeNor.Interace
{
    public class ISoundManagerService:ISoundManager
    {
        // generic variables

        SoundManager soundManager;

        /// <summary>
        /// The SoundManager is created before registration, so anything that finds the service
        /// afterwards reaches a ready instance.
        /// </summary>
        public ISoundManagerService(GameServiceContainer service, Game game)
        {
            soundManager = new SoundManager(game);
            // The key is the interface type, not this class, so lookups must ask for
            // ISoundManager.
            service.AddService(typeof(ISoundManager), this);
        }
        void ISoundManager.GameIsRunning(bool YesOrNo)
        {
            soundManager.GameIsRunning(YesOrNo);
        }

        /// <summary>
        /// The boolean comes straight from the wrapped manager; this layer adds no waiting or
        /// checking of its own.
        /// </summary>
        bool ISoundManager.PlayVoiceWithWaitingUntilVoiceIsFinish(string strName)
        {
            return (soundManager.PlayVoiceWithWaitingUntilVoiceIsFinish(strName));
        }
        void ISoundManager.PlayItemVoice(SelbeNor.Audio.AudioFile audioFile)
        {
            soundManager.PlayItemVoice(audioFile);
        }
        void ISoundManager.PlayMusik(SelbeNor.Audio.AudioFile audioFile)
        {
            soundManager.PlayMusik(audioFile);
        }
        void ISoundManager.SetSpecialSfxStringBack()
        {
            soundManager.SetSpecialSfxStringBack();
        }
        void ISoundManager.StopMusik(SelbeNor.Audio.AudioFile audioFile)
        {
            soundManager.StopMusik(audioFile);
        }
        void ISoundManager.PlayVoice(SelbeNor.Audio.AudioFile audioFile, bool bUniquePlaying)
        {
            soundManager.PlayVoice(audioFile,bUniquePlaying);
        }
        void ISoundManager.StopVoice(string strName)
        {
            soundManager.StopVoice(strName);
        }
        void ISoundManager.PlaySfx(SelbeNor.Audio.AudioFile audioFile, bool bLoop)
        {
            soundManager.PlaySfx(audioFile,bLoop);
        }
        void ISoundManager.PlaySfxImmediate(SelbeNor.Audio.AudioFile audioFile)
        {
            soundManager.PlaySfxImmediate(audioFile);
        }
        void ISoundManager.StopSfx(string strName)
        {
            soundManager.StopSfx(strName);
        }
        void ISoundManager.SetMusikVolumeLevel(float fVolume)
        {
            soundManager.SetMusikVolumeLevel(fVolume);
        }
        void ISoundManager.SetSfxVolumeLevel(float fVolume)
        {
            soundManager.SetSfxVolumeLevel(fVolume);
        }
        void ISoundManager.PlaySfxWithoutCue(SelbeNor.Audio.AudioFile audioFile)
        {
            soundManager.PlaySfxWithoutCue(audioFile);
        }
        void ISoundManager.SetVoiceVolumeLevel(float fVolume)
        {
            soundManager.SetVoiceVolumeLevel(fVolume);
        }

        /// <summary>
        /// The short duration is passed through with no range check here.
        /// </summary>
        void ISoundManager.PlaySfxSpecial(string strName, short sDuration)
        {
            soundManager.PlaySfxSpecial(strName,sDuration);
        }

        void ISoundManager.PlayConterVoice()
        {
            soundManager.PlayConterVoice();
        }

        void ISoundManager.PlayHitVoice()
        {
            soundManager.PlayHitVoice();
        }

        /// <summary>
        /// Like the two calls above it, this takes no arguments and leaves which sound plays to the
        /// wrapped manager.
        /// </summary>
        void ISoundManager.PlayCriticalVoice()
        {
            soundManager.PlayCriticalVoice();
        }
       
    }
}
