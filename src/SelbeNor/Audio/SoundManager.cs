/*
 * Plays the game's music, voice lines and sound effects through one XACT audio engine, as a game
 * component that the game updates every frame. Each kind of sound keeps one current Cue and the
 * last AudioFile requested, so repeated calls can either be ignored or restart a finished cue. The
 * voice methods count calls and only speak once a threshold read from the shared global-variable
 * service is reached. Update runs the idle-voice timer, repeats the special cue a set number of
 * times, pushes the stored volumes into the audio categories and pumps the engine. The constructor
 * must run first because it loads every bank the play methods use.
 */
#undef DEBUG

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using SelbeNor.Interace;

namespace SelbeNor.Audio
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class SoundManager : Microsoft.Xna.Framework.GameComponent
    {
        /// <summary>
        /// Three sound banks are built from the same .xsb file, so any of them can resolve the same
        /// cue names; most play methods below fetch their cues from soundBankVoice regardless of
        /// the sound's kind.
        /// </summary>
        AudioEngine audioEngine;
        WaveBank waveBankMusik;
        SoundBank soundBankMusik;
        WaveBank waveBankSfx;
        SoundBank soundBankSfx;
        WaveBank waveBankVoice;
        SoundBank soundBankVoice;
        WaveBank waveBankModerator;

        /// <summary>
        /// Volume groups defined in the engine settings; Update sets their levels every frame from
        /// the fVolume fields.
        /// </summary>
        AudioCategory musicCategory;
        AudioCategory sfxCategory;
        AudioCategory voiceCategory;

        /// <summary>
        /// The cue currently owned by each channel; a new request stops and replaces it, and the
        /// owning field is how StopVoice, StopSfx and the looping logic find it.
        /// </summary>
        private Cue musikCue;
        private Cue voiceCue;
        private Cue sfxCue;
        private Cue sfxCueSpecial;

        private Cue sfxCueBande;

        /// <summary>
        /// The AudioFile last started on each channel, or AudioFile.Null when nothing is held;
        /// PlayMusik, PlayVoice and PlaySfx compare against it to tell a new request from a repeat.
        /// </summary>
        AudioFile lastMusik;
        AudioFile lastVoice;
        AudioFile lastSfx;
        string strLastSfxSpecial;

        /// <summary>
        /// True while a cue from PlaySfxSpecial still has repeats left; cleared by Update once
        /// sDuration reaches 0.
        /// </summary>
        bool bSpecialActivated;

        string strSpecialCueName;

        System.Random randomCounter;
        /// <summary>
        /// Remaining number of replays of the special cue; Update decrements it each time the cue
        /// finishes.
        /// </summary>
        Int16 sDuration;

        /// <summary>
        /// Per-event call counters; each resets to 0 when it matches its threshold from
        /// GetGlobalVariable and the matching voice plays.
        /// </summary>
        int iConterVoiceCounter;
        int iHitVoiceCounter;
        int iLaserItemVoiceCounter;
        int iTeleportItemVoiceCounter;
        int iShockItemVoiceCounter;
        int iCritVoiceCounter;
        int iHitWithFullEnergyBarVoiceCounter;

        /// <summary>
        /// Seconds accumulated in Update while no voice cue is playing during a running game; above
        /// 10 it triggers the idle voice and sets bPlay10SecondsWithoutAHit.
        /// </summary>
        float fPlay10SecondsWithoutAHit;
        bool bPlay10SecondsWithoutAHit;

        /// <summary>
        /// Set through GameIsRunning; the idle-voice timer in Update only advances while this is
        /// true.
        /// </summary>
        bool bGameIsRunning;

        float musicVolume = 1.0f;



        /// <summary>
        /// Volumes requested by the setters; they take effect on the next Update, not immediately.
        /// </summary>
        private float fVolumeMusik = 1.0f;
        private float fVolumeSfx = 1.0f;
        private float fVolumeVoice = 1.0f;

        string strSpecialName = "";

        #region MusikConst

        private const string Ingame_round2 = "Ingame_round2";
        private const string Ingame_round3 = "Ingame_round3";
        private const string Ingame_round4 = "Ingame_round4";
        private const string Ingame_round5 = "Ingame_round5";
        private const string SelbeNor_TrefferPowerbar = "SelbeNor_TrefferPowerbar";
        private const string Punch = "Punch";
        private const string SelbeNor_ButtonChange = "SelbeNor_ButtonChange";
        private const string SelbeNor_QteFalse = "SelbeNor_QteFalse";
        private const string SelbeNor_BackgroundDoorclose = "SelbeNor_BackgroundDoorclose";
        private const string SelbeNor_TextfieldChange = "SelbeNor_TextfieldChange";
        private const string SelbeNor_Tanktreffer = "SelbeNor_Tanktreffer";
        private const string SelbeNor_MenuOK = "SelbeNor_MenuOK";
        private const string SelbeNor_MenuBack = "SelbeNor_MenuBack";
        private const string SelbeNor_PauseButton = "SelbeNor_PauseButton";
        private const string SelbeNor_HandicapUp = "SelbeNor_HandicapUp";
        private const string SelbeNor_NoItem = "SelbeNor_NoItem";
        private const string SelbeNor_Energybarfull = "SelbeNor_Energybarfull";
        private const string SelbeNor_Energybarhalf = "SelbeNor_Energybarhalf";
        private const string SelbeNor_Lifebarload = "SelbeNor_Lifebarload";
        private const string SelbeNor_PerfAnnahme = "SelbeNor_PerfAnnahme";
        private const string SelbeNor_HandicapDown = "SelbeNor_HandicapDown";
        private const string SelbeNor_Playerchange = "SelbeNor_Playerchange";
        private const string SelbeNor_TeleportExit = "SelbeNor_TeleportExit";
        private const string Ingame_getreadyfight = "Ingame_getreadyfight";
        private const string SelbeNor_Bande = "SelbeNor_Bande";
        private const string SelbeNor_PlayerChoose = "SelbeNor_PlayerChoose";
        private const string SelbeNor_Abschuss = "SelbeNor_Abschuss";

        private const string strIngame_Finisher = "Ingame_Finisher";
        private const string strSelbeNor_Annahme = "SelbeNor_Annahme";

        private const string strIngameMusik = "MusikIngame";
        private const string strIngameLaser = "Ingame_laser";
        private const string strIngameShock = "Ingame_shock";
        private const string strIngameTeleport = "Ingame_teleport";
        private const string strIngameCrit = "Crit";
        private const string strIngameHit = "Hit";
        private const string strIngameConter = "Conter";
        private const string strHitAfter10Seconds = "HitAfter10Seconds";
        private const string strIngameRound = "Ingame_round1";
        private const string strChooseYourGladiator = "chooseyourgladiator";
        private const string strIntro = "intro";
        private const string strSolo = "solo";
        private const string strVersus = "versus";
        private const string strDebuffInverted = "debuff_invertet";
        private const string strDebuffSlowDown = "debuff_slowdown";
        private const string strDebuffEnergyLost = "debuff_energylost";
        private const string strHitItemWow = "HitItem_wowhedidntseethatcoming";
        private const string strHitItemBada = "HitItem_badabadabam";
        private const string strHitItemDidYou = "HitItem_didyouseethat";
        private const string strSurvival = "survival";

        private const string SelbeNor_Background = "SelbeNor_Background";
        private const string SelbeNor_TankDown = "SelbeNor_TankDown";
        private const string SelbeNor_Teleport = "SelbeNor_Teleport";
        private const string SelbeNor_Shock = "SelbeNor_Shock";
        private const string SelbeNor_IntroSchlag = "SelbeNor_IntroSchlag";
        private const string SelbeNor_Laser = "SelbeNor_Laser";

        private const string SelbeNor_Beep = "SelbeNor_Beep";
        private const string SelbeNor_LaserTarget = "SelbeNor_LaserTarget";
        private const string SelbeNor_Annahme = "SelbeNor_Annahme";
        private const string SelbeNor_Item = "SelbeNor_Item";
        private const string alert = "alert";

        private const string Ingame_player1wins = "Ingame_player1wins";
        private const string Ingame_player2wins = "Ingame_player2wins";
        private const string Ingame_player1yousuck = "Ingame_player1yousuck";


        private const string strGammaSlam = "SelbeNor-GammaSlam";
        #endregion


        /// <summary>
        /// Shared settings and thresholds; may be null after construction if the service is
        /// registered later, which Update handles.
        /// </summary>
        IGlobalVariable iGlobalVariable;
        Microsoft.Xna.Framework.Game game;


        /// <summary>
        /// Registers itself with game.Components, so the game calls Initialize and Update without
        /// the caller adding it.
        /// </summary>
        public SoundManager(Microsoft.Xna.Framework.Game game)
            : base(game)
        {
            game.Components.Add(this);
            this.game = game;

            // The engine must exist before the wave and sound banks, since each bank is created
            // against it.
            audioEngine = new AudioEngine("Content\\Sound\\SelbeNor.xgs");
            waveBankMusik = new WaveBank(audioEngine, "Content\\Sound\\Musik.xwb");
            soundBankMusik = new SoundBank(audioEngine, "Content\\Sound\\SelbeNor.xsb");
            waveBankSfx = new WaveBank(audioEngine, "Content\\Sound\\sfx.xwb");
            soundBankSfx = new SoundBank(audioEngine, "Content\\Sound\\SelbeNor.xsb");
            waveBankVoice = new WaveBank(audioEngine, "Content\\Sound\\Voices.xwb");
            soundBankVoice = new SoundBank(audioEngine, "Content\\Sound\\SelbeNor.xsb");

            // This wave bank gets no sound bank or cue lookup of its own and is only loaded here.
            waveBankModerator = new WaveBank(audioEngine, "Content\\Sound\\Moderator.xwb");

            // These names must match the categories in the engine settings file.
            musicCategory = audioEngine.GetCategory("Music");
            sfxCategory = audioEngine.GetCategory("Sfx");
            voiceCategory = audioEngine.GetCategory("Voice");

            // Start with every channel empty so the first play request of each kind counts as new.
            lastMusik = AudioFile.Null;
            lastVoice = AudioFile.Null;
            lastSfx = AudioFile.Null;

            strLastSfxSpecial = "";
            strSpecialCueName = "";

            sDuration = 0;
            randomCounter = new System.Random();

            // Looked up once here; Update repeats the lookup each frame while the result is null.
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(SelbeNor.Interace.IGlobalVariable));
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load content.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        #region SpecialIngameSound

        /// <summary>
        /// Speaks the counter-attack line on every Nth eligible call, N being iConterVoiceCounter
        /// from the global variables; e.g. with N = 3 the third call made while no voice plays
        /// speaks and the counter returns to 0. A threshold of 0 or below is never matched because
        /// the counter starts at 1.
        /// </summary>
        public void PlayConterVoice()
        {
            // Returns early unless the bModeratorOff setting is true; every counted voice method
            // and the idle timer use this same test.
            if (iGlobalVariable.getSettings().bModeratorOff == false)
                return;

            // Calls made while another voice cue is still playing are not counted at all, so they
            // never advance toward the threshold.
            if (voiceCue == null || !voiceCue.IsPlaying)
            {
                iConterVoiceCounter++;
                if (iConterVoiceCounter == iGlobalVariable.GetGlobalVariable().iConterVoiceCounter)
                {
                    iConterVoiceCounter = 0;
                    voiceCue = soundBankVoice.GetCue(strIngameConter);
                    voiceCue.Play();
                }
            }
        }

        /// <summary>
        /// Plays the item line directly without storing the cue, so it ignores the moderator
        /// setting and counters, can overlap a playing voice and cannot be stopped through
        /// StopVoice. Other AudioFile values play nothing.
        /// </summary>
        public void PlayItemVoice(AudioFile audioFile)
        {
            if (audioFile == AudioFile.Shock)
            {
                soundBankVoice.GetCue(strIngameShock).Play();
            }
            else if (audioFile == AudioFile.Laser)
            {
                soundBankVoice.GetCue(strIngameLaser).Play();
            }
            else if (audioFile == AudioFile.Teleport)
            {
                soundBankVoice.GetCue(strIngameTeleport).Play();
            }
        }

        /// <summary>
        /// Plays the line used for the first hit after the idle voice has fired, and clears the
        /// flag so later hits go back to normal counting.
        /// </summary>
        private void Play10SecondsAfterNoHitVoice()
        {
            if (iGlobalVariable.getSettings().bModeratorOff == false)
                return;

            // voiceCue is not null here because the flag that leads to this call is set only in
            // Update right after voiceCue is assigned.
            if (!voiceCue.IsPlaying)
            {
                bPlay10SecondsWithoutAHit = false;
                voiceCue = soundBankVoice.GetCue(strHitAfter10Seconds);
                voiceCue.Play();
            }
        }

        /// <summary>
        /// Counts hits toward the hit line in the same way as PlayConterVoice, except that a
        /// pending idle flag takes priority and consumes this hit without counting it.
        /// </summary>
        public void PlayHitVoice()
        {
            if (iGlobalVariable.getSettings().bModeratorOff == false)
                return;

            if (voiceCue == null || !voiceCue.IsPlaying)
            {
                // After 10 idle seconds the next eligible hit speaks the special follow-up line
                // instead of the counted hit line.
                if (bPlay10SecondsWithoutAHit)
                {
                    Play10SecondsAfterNoHitVoice();
                    return;
                }

                iHitVoiceCounter++;
                // Every counted hit restarts the idle timer, so the 10-second line needs 10
                // seconds without voice playback and without a counted hit.
                fPlay10SecondsWithoutAHit = 0;
                if (iHitVoiceCounter == iGlobalVariable.GetGlobalVariable().iHitVoiceCounter)
                {
                    iHitVoiceCounter = 0;
                    voiceCue = soundBankVoice.GetCue(strIngameHit);
                    voiceCue.Play();
                }
            }
        }

        /// <summary>
        /// Same threshold scheme as PlayConterVoice, driven by iCritVoiceCounter.
        /// </summary>
        public void PlayCriticalVoice()
        {
            if (iGlobalVariable.getSettings().bModeratorOff == false)
                return;

            if (voiceCue == null || !voiceCue.IsPlaying)
            {
                iCritVoiceCounter++;
                if (iCritVoiceCounter == iGlobalVariable.GetGlobalVariable().iCritVoiceCounter)
                {
                    iCritVoiceCounter = 0;
                    voiceCue = soundBankVoice.GetCue(strIngameCrit);
                    voiceCue.Play();
                }
            }
        }

        #endregion


        #region PlayAudio

        /// <summary>
        /// Starts the music for audioFile; GammaSlam selects its own cue and every other value
        /// selects the in-game music. A different file than last time stops the current cue first;
        /// the same file only restarts the cue once it has finished, so calling this every frame
        /// keeps the track looping.
        /// </summary>
        public void PlayMusik(AudioFile audioFile)
        {
            
            if (lastMusik != audioFile)
            {
                // lastMusik is set only after musikCue has been assigned, so a non-Null value
                // guarantees a cue to stop.
                if (lastMusik != AudioFile.Null)
                {
                    musikCue.Stop(AudioStopOptions.Immediate);
                }

                if (audioFile == AudioFile.GammaSlam)
                {
                    // XACT cues play only once, so each start fetches a fresh instance with GetCue
                    // instead of replaying the old one.
                    musikCue = soundBankMusik.GetCue(strGammaSlam);
                }
                else
                {
                    musikCue = soundBankMusik.GetCue(strIngameMusik);
                }
                musikCue.Play();
                lastMusik = audioFile;
            }
            else if (!musikCue.IsPlaying)
            {
                // Same file but the cue has ended: replace it with a new instance so the music
                // repeats; lastMusik already holds the right value.
                musikCue.Stop(AudioStopOptions.Immediate);
                if (audioFile == AudioFile.GammaSlam)
                {
                    musikCue = soundBankVoice.GetCue(strGammaSlam);
                }
                else
                {
                    musikCue = soundBankVoice.GetCue(strIngameMusik);
                }
                musikCue.Play();
            }
        }

        /// <summary>
        /// Stops whatever music is playing regardless of the argument, and clears lastMusik so the
        /// next PlayMusik call with any file counts as new.
        /// </summary>
        internal void StopMusik(AudioFile audiFile)
        {
            if (musikCue != null)
            {
                musikCue.Stop(AudioStopOptions.Immediate);
                lastMusik = AudioFile.Null;
            }
        }

        /// <summary>
        /// Plays one named voice line on the shared voice channel. With bUniquePlaying true a
        /// request for the file already recorded in lastVoice is ignored, even if it finished; with
        /// false the line is stopped and started again every call.
        /// </summary>
        public void PlayVoice(AudioFile audioFile, bool bUniquePlaying)
        {
            // Example: two calls with Ingame_round1 and true play once; the same calls with false
            // play the line twice, the second cutting off the first.
            if (lastVoice != audioFile || bUniquePlaying == false)
            {
                // Any voice started through this method is cut off, including a counted moderator
                // line that shares voiceCue.
                if (lastVoice != AudioFile.Null)
                {
                    voiceCue.Stop(AudioStopOptions.Immediate);
                }
                // Maps each supported AudioFile to its cue name in the voice bank.
                if (audioFile == AudioFile.Ingame_round2)
                    voiceCue = soundBankVoice.GetCue(Ingame_round2);
                else if (audioFile == AudioFile.Ingame_round3)
                    voiceCue = soundBankVoice.GetCue(Ingame_round3);
                else if (audioFile == AudioFile.Ingame_round4)
                    voiceCue = soundBankVoice.GetCue(Ingame_round4);
                else if (audioFile == AudioFile.Ingame_round5)
                    voiceCue = soundBankVoice.GetCue(Ingame_round5);
                else if (audioFile == AudioFile.Ingame_round1)
                    voiceCue = soundBankVoice.GetCue(strIngameRound);
                else if (audioFile == AudioFile.chooseyourgladiator)
                    voiceCue = soundBankVoice.GetCue(strChooseYourGladiator);
                else if (audioFile == AudioFile.intro)
                    voiceCue = soundBankVoice.GetCue(strIntro);
                else if (audioFile == AudioFile.solo)
                    voiceCue = soundBankVoice.GetCue(strSolo);
                else if (audioFile == AudioFile.versus)
                    voiceCue = soundBankVoice.GetCue(strVersus);
                else if (audioFile == AudioFile.debuff_invertet)
                    voiceCue = soundBankVoice.GetCue(strDebuffInverted);
                else if (audioFile == AudioFile.debuff_slowdown)
                    voiceCue = soundBankVoice.GetCue(strDebuffSlowDown);
                else if (audioFile == AudioFile.debuff_energylost)
                    voiceCue = soundBankVoice.GetCue(strDebuffEnergyLost);
                else if (audioFile == AudioFile.HitItem_wowhedidntseethatcoming)
                    voiceCue = soundBankVoice.GetCue(strHitItemWow);
                else if (audioFile == AudioFile.HitItem_didyouseethat)
                    voiceCue = soundBankVoice.GetCue(strHitItemDidYou);
                else if (audioFile == AudioFile.HitItem_badabadabam)
                    voiceCue = soundBankVoice.GetCue(strHitItemBada);
                else if (audioFile == AudioFile.survival)
                    voiceCue = soundBankVoice.GetCue(strSurvival);

                // lastVoice is updated only after playback starts, which keeps the
                // stop-before-replace check above valid on the next call.
                voiceCue.Play();
                lastVoice = audioFile;
            }
        }
        /// <summary>
        /// Returns true for any name without playing or waiting for anything.
        /// </summary>
        public bool PlayVoiceWithWaitingUntilVoiceIsFinish(string Name)
        {
            return true;
        }

        /// <summary>
        /// Stops the voice only if the current cue carries the given cue name, then clears
        /// lastVoice so the same file can be played again under unique mode.
        /// </summary>
        internal void StopVoice(string strName)
        {
            if (voiceCue != null && voiceCue.Name == strName)
            {
                voiceCue.Stop(AudioStopOptions.Immediate);
                lastVoice = AudioFile.Null;
            }
        }

        /// <summary>
        /// Fire-and-forget effects: the cue is neither stored nor stopped, so repeated calls
        /// overlap and none of them can be stopped later through StopSfx. AudioFile values outside
        /// this list play nothing.
        /// </summary>
        public void PlaySfxWithoutCue(AudioFile audioFile)
        {
            if (audioFile == AudioFile.SelbeNor_Abschuss)
                soundBankSfx.GetCue(SelbeNor_Abschuss).Play();
            else if (audioFile == AudioFile.SelbeNor_Annahme)
                soundBankSfx.GetCue(SelbeNor_Annahme).Play();
            else if (audioFile == AudioFile.SelbeNor_Bande)
                soundBankSfx.GetCue(SelbeNor_Bande).Play();
            else if (audioFile == AudioFile.SelbeNor_Energybarfull)
                soundBankSfx.GetCue(SelbeNor_Energybarfull).Play();
            else if (audioFile == AudioFile.SelbeNor_Energybarhalf)
                soundBankSfx.GetCue(SelbeNor_Energybarhalf).Play();
            else if (audioFile == AudioFile.SelbeNor_HandicapDown)
                soundBankSfx.GetCue(SelbeNor_HandicapDown).Play();
            else if (audioFile == AudioFile.SelbeNor_HandicapUp)
                soundBankSfx.GetCue(SelbeNor_HandicapUp).Play();
            else if (audioFile == AudioFile.SelbeNor_Lifebarload)
                soundBankSfx.GetCue(SelbeNor_Lifebarload).Play();
            else if (audioFile == AudioFile.SelbeNor_NoItem)
                soundBankSfx.GetCue(SelbeNor_NoItem).Play();
            else if (audioFile == AudioFile.SelbeNor_PerfAnnahme)
                soundBankSfx.GetCue(SelbeNor_PerfAnnahme).Play();
            else if (audioFile == AudioFile.SelbeNor_Playerchange)
                soundBankSfx.GetCue(SelbeNor_Playerchange).Play();
            else if (audioFile == AudioFile.SelbeNor_PlayerChoose)
                soundBankSfx.GetCue(SelbeNor_PlayerChoose).Play();
            else if (audioFile == AudioFile.SelbeNor_TeleportExit)
                soundBankSfx.GetCue(SelbeNor_TeleportExit).Play();
            else if (audioFile == AudioFile.Ingame_Finisher)
                soundBankSfx.GetCue(strIngame_Finisher).Play();
            else if (audioFile == AudioFile.SelbeNor_MenuBack)
                soundBankSfx.GetCue(SelbeNor_MenuBack).Play();
            else if (audioFile == AudioFile.SelbeNor_TrefferPowerbar)
                soundBankSfx.GetCue(SelbeNor_TrefferPowerbar).Play();
            else if (audioFile == AudioFile.Ingame_getreadyfight)
                soundBankSfx.GetCue(Ingame_getreadyfight).Play();
            else if (audioFile == AudioFile.SelbeNor_Background)
                soundBankSfx.GetCue(SelbeNor_Background).Play();

            else if (audioFile == AudioFile.Ingame_player1wins)
                soundBankSfx.GetCue(Ingame_player1wins).Play();
            else if (audioFile == AudioFile.Ingame_player1yousuck)
                soundBankSfx.GetCue(Ingame_player1yousuck).Play();
            else if (audioFile == AudioFile.Ingame_player2wins)
                soundBankSfx.GetCue(Ingame_player2wins).Play();
        }


        /// <summary>
        /// Plays the named cue once now and then, through Update, sDuration more times back to
        /// back; e.g. sDuration 2 gives three plays in total, and 0 gives a single play after which
        /// Update clears bSpecialActivated.
        /// </summary>
        public void PlaySfxSpecial(string Name, Int16 sDuration)
        {
            this.sDuration = sDuration;
            bSpecialActivated = true;

            // The name is used as a cue name in the voice bank and stored so Update can fetch
            // fresh instances for the repeats.
            sfxCueSpecial = soundBankVoice.GetCue(Name);
            strSpecialCueName = Name;
            sfxCueSpecial.Play();

            strSpecialName = Name;


        }

        /// <summary>
        /// Clears the name recorded by PlaySfxSpecial; the special cue and its remaining repeat
        /// count are left as they are.
        /// </summary>
        public void SetSpecialSfxStringBack()
        {
            strSpecialName = "";
        }


        /// <summary>
        /// Cuts off the current effect and plays the new one at once, even if it is the same sound.
        /// It shares sfxCue with PlaySfx but does not update lastSfx, so a looping PlaySfx sound is
        /// stopped here and its next call will see this cue instead.
        /// </summary>
        public void PlaySfxImmediate(AudioFile audioFile)
        {
            // Stopping first keeps only one stored effect audible at a time.
            if (sfxCue != null)
            {
                sfxCue.Stop(AudioStopOptions.Immediate);
            }
            if (audioFile == AudioFile.Punch)
                sfxCue = soundBankVoice.GetCue(Punch);
            else if (audioFile == AudioFile.SelbeNor_ButtonChange)
                sfxCue = soundBankVoice.GetCue(SelbeNor_ButtonChange);
            else if (audioFile == AudioFile.SelbeNor_QteFalse)
                sfxCue = soundBankVoice.GetCue(SelbeNor_QteFalse);
            else if (audioFile == AudioFile.SelbeNor_BackgroundDoorclose)
                sfxCue = soundBankVoice.GetCue(SelbeNor_BackgroundDoorclose);
            else if (audioFile == AudioFile.SelbeNor_TextfieldChange)
                sfxCue = soundBankVoice.GetCue(SelbeNor_TextfieldChange);
            else if (audioFile == AudioFile.SelbeNor_Tanktreffer)
                sfxCue = soundBankVoice.GetCue(SelbeNor_Tanktreffer);
            else if (audioFile == AudioFile.SelbeNor_MenuOK)
                sfxCue = soundBankVoice.GetCue(SelbeNor_MenuOK);
            else if (audioFile == AudioFile.SelbeNor_MenuBack)
                sfxCue = soundBankVoice.GetCue(SelbeNor_MenuBack);
            else if (audioFile == AudioFile.SelbeNor_PauseButton)
                sfxCue = soundBankVoice.GetCue(SelbeNor_PauseButton);
            else if (audioFile == AudioFile.SelbeNor_HandicapUp)
                sfxCue = soundBankVoice.GetCue(SelbeNor_HandicapUp);
            else if (audioFile == AudioFile.SelbeNor_HandicapDown)
                sfxCue = soundBankVoice.GetCue(SelbeNor_HandicapDown);
            else if (audioFile == AudioFile.SelbeNor_NoItem)
                sfxCue = soundBankVoice.GetCue(SelbeNor_NoItem);
            else if (audioFile == AudioFile.SelbeNor_Energybarfull)
                sfxCue = soundBankVoice.GetCue(SelbeNor_Energybarfull);
            else if (audioFile == AudioFile.SelbeNor_Energybarhalf)
                sfxCue = soundBankVoice.GetCue(SelbeNor_Energybarhalf);
            else if (audioFile == AudioFile.SelbeNor_PerfAnnahme)
                sfxCue = soundBankVoice.GetCue(SelbeNor_PerfAnnahme);
            else if (audioFile == AudioFile.SelbeNor_Playerchange)
                sfxCue = soundBankVoice.GetCue(SelbeNor_Playerchange);
            else if (audioFile == AudioFile.SelbeNor_TeleportExit)
                sfxCue = soundBankVoice.GetCue(SelbeNor_TeleportExit);
            else if (audioFile == AudioFile.SelbeNor_PlayerChoose)
                sfxCue = soundBankVoice.GetCue(SelbeNor_PlayerChoose);
            else if (audioFile == AudioFile.SelbeNor_Abschuss)
                sfxCue = soundBankVoice.GetCue(SelbeNor_Abschuss);
            sfxCue.Play();
        }

        /// <summary>
        /// Plays an effect on the shared sfx channel. A different file stops the current cue and
        /// starts the new one; the same file with bLoop true restarts the cue once it finishes, so
        /// calling this each frame loops it; the same file with bLoop false does nothing.
        /// </summary>
        public void PlaySfx(AudioFile audioFile, bool bLoop)
        {
            if (lastSfx != audioFile)
            {
                // A Null request does not stop the current cue, but it is still recorded in
                // lastSfx below.
                if (audioFile != AudioFile.Null && sfxCue != null)
                {
                    sfxCue.Stop(AudioStopOptions.Immediate);
                }
                // Recorded before the cue lookup so the next call with the same file is treated as
                // a repeat.
                lastSfx = audioFile;
                if (audioFile == AudioFile.SelbeNor_Background)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_Background);
                else if (audioFile == AudioFile.SelbeNor_TankDown)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_TankDown);
                else if (audioFile == AudioFile.SelbeNor_Teleport)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_Teleport);
                else if (audioFile == AudioFile.SelbeNor_Shock)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_Shock);
                else if (audioFile == AudioFile.SelbeNor_Laser)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_Laser);
                else if (audioFile == AudioFile.SelbeNor_Abschuss)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_Abschuss);
                else if (audioFile == AudioFile.SelbeNor_LaserTarget)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_LaserTarget);
                else if (audioFile == AudioFile.SelbeNor_NoItem)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_NoItem);
                else if (audioFile == AudioFile.SelbeNor_Annahme)
                    sfxCue = soundBankVoice.GetCue(strSelbeNor_Annahme);
                else if (audioFile == AudioFile.SelbeNor_Item)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_Item);
                else if (audioFile == AudioFile.alert)
                    sfxCue = soundBankVoice.GetCue(alert);
                else if (audioFile == AudioFile.SelbeNor_Beep)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_Beep);
                else if (audioFile == AudioFile.SelbeNor_IntroSchlag)
                    sfxCue = soundBankVoice.GetCue(SelbeNor_IntroSchlag);

                sfxCue.Play();
            }
            else if (lastSfx == audioFile && bLoop != false)
            {
                // Replaces the finished cue with a new instance, since a played cue cannot start
                // again.
                if (!sfxCue.IsPlaying)
                {
                    sfxCue.Stop(AudioStopOptions.Immediate);

                    if (audioFile == AudioFile.SelbeNor_Background)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_Background);
                    else if (audioFile == AudioFile.SelbeNor_TankDown)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_TankDown);
                    else if (audioFile == AudioFile.SelbeNor_Teleport)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_Teleport);
                    else if (audioFile == AudioFile.SelbeNor_Shock)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_Shock);
                    else if (audioFile == AudioFile.SelbeNor_Laser)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_Laser);
                    else if (audioFile == AudioFile.SelbeNor_Abschuss)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_Abschuss);
                    else if (audioFile == AudioFile.SelbeNor_LaserTarget)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_LaserTarget);
                    else if (audioFile == AudioFile.SelbeNor_NoItem)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_NoItem);
                    else if (audioFile == AudioFile.SelbeNor_Annahme)
                        sfxCue = soundBankVoice.GetCue(strSelbeNor_Annahme);
                    else if (audioFile == AudioFile.SelbeNor_Item)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_Item);
                    else if (audioFile == AudioFile.alert)
                        sfxCue = soundBankVoice.GetCue(alert);
                    else if (audioFile == AudioFile.SelbeNor_Beep)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_Beep);
                    else if (audioFile == AudioFile.SelbeNor_IntroSchlag)
                        sfxCue = soundBankVoice.GetCue(SelbeNor_IntroSchlag);

                    sfxCue.Play();
                }
            }
        }

        /// <summary>
        /// Stops the effect only when the current cue has the given cue name, and clears lastSfx so
        /// the next PlaySfx of that file starts fresh.
        /// </summary>
        internal void StopSfx(string strName)
        {
            if (sfxCue != null && sfxCue.Name == strName)
            {
                sfxCue.Stop(AudioStopOptions.Immediate);
                lastSfx = AudioFile.Null;
            }
        }

        /// <summary>
        /// Stops any cue passed in without touching the channel fields, so the matching last-file
        /// value stays set.
        /// </summary>
        public void Stop(Cue cue)
        {
            cue.Stop(AudioStopOptions.Immediate);
        }

        #endregion


        #region VolumeLevel
        /// <summary>
        /// Stored only; Update applies it to the music category on the next frame.
        /// </summary>
        public void SetMusikVolumeLevel(float fVolume)
        {
            fVolumeMusik = fVolume;
        }

        public void SetSfxVolumeLevel(float fVolume)
        {
            fVolumeSfx = fVolume;
        }
        public void SetVoiceVolumeLevel(float fVolume)
        {
            fVolumeVoice = fVolume;
        }
        #endregion



        /// <summary>
        /// Turning the game off also resets the idle timer, so a new round starts counting from
        /// zero.
        /// </summary>
        public void GameIsRunning(bool YesOrNo)
        {
            bGameIsRunning = YesOrNo;
            if (!YesOrNo)
            {
                fPlay10SecondsWithoutAHit = 0;
            }
        }

        /// <summary>
        /// Sets the music category to musicVolume, which stays 1.0 within this class; Update
        /// overwrites the level with fVolumeMusik every frame.
        /// </summary>
        protected void UpdateInput()
        {
            GamePadState padState = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER);

            musicCategory.SetVolume(musicVolume);

        }
        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // Retries the service lookup for the case where it was not yet registered when the
            // constructor ran.
            if (iGlobalVariable == null)
                iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(SelbeNor.Interace.IGlobalVariable));

            // The idle timer runs only during a game, with the bModeratorOff setting true, and
            // only after some voice cue exists and has gone silent.
            if (bGameIsRunning == true && iGlobalVariable.getSettings().bModeratorOff != false )
            {
                if(voiceCue != null)
                if ( !voiceCue.IsPlaying)
                {
                    // Adds this frame's elapsed time; at 60 frames per second each step is about
                    // 0.0167 seconds, so the line fires after roughly 600 silent frames.
                    fPlay10SecondsWithoutAHit += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    // Firing resets the timer and sets the flag that makes the next eligible hit
                    // speak the follow-up line in PlayHitVoice.
                    if (fPlay10SecondsWithoutAHit > 10.0f)
                    {
                        bPlay10SecondsWithoutAHit = true;
                        fPlay10SecondsWithoutAHit = 0;
                        voiceCue = soundBankVoice.GetCue("10SecWithoutHit");
                        voiceCue.Play();
                    }
                }
            }

            // Each time the special cue finishes, a new instance replaces it and one repeat is
            // used up, until sDuration reaches 0.
            if (bSpecialActivated == true && sDuration != 0)
            {
                if (!sfxCueSpecial.IsPlaying)
                {
                    sfxCueSpecial.Stop(AudioStopOptions.Immediate);
                    sfxCueSpecial = soundBankVoice.GetCue(strSpecialCueName);

                    sfxCueSpecial.Play();
                    sDuration--;
                }
            }
            else
                if (sDuration == 0)
                {
                    // Reached when no repeats remain, which ends the special sequence.
                    bSpecialActivated = false;
                }


            // Applies the stored volumes every frame, so setter changes take effect here.
            musicCategory.SetVolume(fVolumeMusik);
            sfxCategory.SetVolume(fVolumeSfx);
            voiceCategory.SetVolume(fVolumeVoice);

            // The XACT engine needs this call every frame to advance playback and apply category
            // changes.
            audioEngine.Update();

           
            base.Update(gameTime);
        }
    }
}
