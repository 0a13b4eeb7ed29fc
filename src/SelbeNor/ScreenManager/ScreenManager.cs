/*
 * Runs the game's screen flow as a drawable game component. Every screen object lives in one
 * dictionary keyed by its ScreenName value, and a screen counts as shown while its Activate flag
 * is set. Each Update visits the active screens, lets each one update, and reads the ScreenName it
 * returns: Null means stay, and any other value names a screen to switch on or an overlay signal,
 * with a few values remapped. Around these switches it starts, stops, drops and rebuilds a looping
 * intro video for the menu screens, picks the music and plays one-off voice lines guarded by
 * flags. Draw then paints every active screen and hands the latest video frame to the menu screens
 * that show it. The sound and global-variable services must be in the game's services before
 * construction, because the constructor fetches both.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Screens;
using SelbeNor.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;

namespace SelbeNor.ScreenManager
{
    /// <summary>
    /// More than one screen can be active at once. A running match stays active beneath the pause,
    /// confirm and try-again overlays, and those overlays later use this to tell which match to
    /// resume or reset.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        /// <summary>
        /// Maps each ScreenName value, cast to int, to its screen, and each screen is constructed
        /// with that same id. Update and Draw change only the Activate flags, never the dictionary
        /// itself, so switching screens while enumerating Values keeps the enumeration valid.
        /// </summary>
        private Dictionary<int, BaseScreen> screens;

        /// <summary>
        /// Sound service taken from the game's services. The screen branches in Update call it
        /// every frame for music, voices and the running-game state.
        /// </summary>
        private Interace.ISoundManager iSoundManager;

        /// <summary>
        /// Current boolean variables for speaking sounds
        /// </summary>
        private bool bChooseYourGladiatorVoicePlayed;

        /// <summary>
        /// Set once the solo voice has played on the difficulty screen. It is cleared only on
        /// frames where the new-game screen stays put, so the voice plays again only after passing
        /// back through that screen.
        /// </summary>
        private bool bSinglePlayerVoicePlayed;
        /// <summary>
        /// Shared by the multiplayer-mode and local-or-online screens. The first of them to have an
        /// idle frame plays the versus voice, and the other then stays silent until an idle
        /// new-game frame clears the flag.
        /// </summary>
        private bool bMultiplayerVoicePlayed;

        /// <summary>
        /// Loaded once in the constructor and kept even while the player is dropped, so a rebuilt
        /// player can start it again.
        /// </summary>
        private Video vIntro;
        /// <summary>
        /// Looping player for the intro video. It is set to null while the credits or a match run,
        /// and the main-menu, difficulty and multiplayer-mode branches rebuild it when they find it
        /// null.
        /// </summary>
        private VideoPlayer player;
        /// <summary>
        /// Last frame taken from the player. Draw passes this same texture again while the player
        /// is stopped, and it is null until a first frame has been fetched.
        /// </summary>
        private Texture2D videoTexture;

        /// <summary>
        /// SpriteBatch field
        /// </summary>
        private SpriteBatch spriteBatch;

        private SpriteFont spriteFont;
        /// <summary>
        /// Gives access to the shared global flags. Update sets bMainMenuStart from the video
        /// position, and it reads and clears bIsGameTrialMode.
        /// </summary>
        protected Interace.IGlobalVariable iGlobalVariable;

        /// <summary>
        /// Passed to every screen constructor, including the match screens built by Load1Player and
        /// Load2Player.
        /// </summary>
        private Game game;

        /// <summary>
        /// Names every screen, and the numbers serve both as dictionary keys and as the values
        /// screens return from Update. Null (99) means stay on the current screen, and
        /// PauseScreenOff is only a signal to hide the pause overlay, so neither has a dictionary
        /// entry. TrialMode has an entry only when the game was constructed in trial mode.
        /// </summary>
        public enum ScreenName
        {
            SplashScreen = 0,
            MainMenu = 1,
            StartNewGame = 2,
            Multiplayer = 3,
            MultiplayerChoosePlayer = 4,
            SinglePlayer = 5,
            SinglePlayerChoosePlayer = 6,
            Options = 7,
            Credits = 8,
            Tutorial = 9,
            PauseScreen = 10,
            PauseScreenOff = 11,
            AreYouSure = 12,
            TryAgainScreen = 13,
            OnlineMultiplayer = 14,
            SinglePlayerDifficulty = 15,
            MultiplayerChooseLokalOrLive = 16,
            TrialMode = 17,
            MultiplayerMode = 18,
            Null = 99,
        }

        /// <summary>
        /// Variablen für die Berechnung der FPS
        /// </summary>
        private int miliseconds = 0;

        /// <summary>
        /// Milliseconds summed since the last frame-rate sample; reset to 0 each time the rate is
        /// recomputed.
        /// </summary>
        private int totalMilliSeconds = 0;
        /// <summary>
        /// Derived from the last frame's elapsed milliseconds only, and refreshed once the sum
        /// passes 100 ms.
        /// </summary>
        private double framesPerSecond;

        /// <summary>
        /// Lädt zuerst einmal die Screens fuer Singleplayer
        /// </summary>
        public void Load1Player()
        {
            // Builds the single-player match under its own id. The constructor calls this once,
            // and a second call throws because Dictionary.Add rejects an existing key.
            SinglePlayer m = new SinglePlayer(game, (int)ScreenName.SinglePlayer);
            screens.Add((int)ScreenName.SinglePlayer, m);
        }

        /// <summary>
        /// Lädt zuerst einmal die Screens fuer Multiplayer
        /// </summary>
        public void Load2Player()
        {
            // Same pattern for the local multiplayer match. The pause, confirm and try-again
            // branches look up this entry and reset it with ReInitGame.
            Multiplayer m = new Multiplayer(game, (int)ScreenName.Multiplayer);

            screens.Add((int)ScreenName.Multiplayer, m);
        }

        /// <summary>
        /// ScreenManager Constructor
        /// </summary>
        /// <param name="game">current Game</param>
        public ScreenManager(Game game)
            : base(game)
        {
            // Fetched first, since GetService returns null for a service that is not registered
            // and Update reads this service every frame.
            iGlobalVariable = (Interace.IGlobalVariable)game.Services.GetService(typeof(Interace.IGlobalVariable));

            this.game = game;

            // Only loaded here. Playback starts once the splash screen hands over, or when a menu
            // branch finds the player stopped.
            vIntro = game.Content.Load<Video>("Video\\MainMenu");

            player = new VideoPlayer();
            // Looping keeps the menu background running, so the start-of-loop and half-way checks
            // in Update fire on every pass through the video.
            player.IsLooped = true;

            // The game draws components in ascending DrawOrder, so this component is drawn after
            // any with an order below 10.
            this.DrawOrder = 10;

            screens = new Dictionary<int, BaseScreen>();

            SplashScreen sp = new SplashScreen(game, (int)ScreenName.SplashScreen);
            // This is the only screen the constructor switches on, so the splash screen is the one
            // Update handles until it returns a result.
            sp.Activate = true;
            MainMenu mm = new MainMenu(game, (int)ScreenName.MainMenu);
            iSoundManager = (Interace.ISoundManager)game.Services.GetService(typeof(Interace.ISoundManager));
            Option option = new Option(game, (int)ScreenName.Options);
            Credits credits = new Credits(game, (int)ScreenName.Credits);
            NewGame n = new NewGame(game, (int)ScreenName.StartNewGame);
            Tutorial tn = new Tutorial(game, (int)ScreenName.Tutorial);

            ChooseSinglePlayerScreen tc = new ChooseSinglePlayerScreen(game, (int)ScreenName.SinglePlayerChoosePlayer);
            ChooseMultiplayerScreen tc2 = new ChooseMultiplayerScreen(game, (int)ScreenName.MultiplayerChoosePlayer);
            PauseScreen p = new PauseScreen(game, (int)ScreenName.PauseScreen);
            AreYouSure s = new AreYouSure(game, (int)ScreenName.AreYouSure);
            TryAgain ty = new TryAgain(game, (int)ScreenName.TryAgainScreen);
            SinglePlayerDifficulty single = new SinglePlayerDifficulty(game, (int)ScreenName.SinglePlayerDifficulty);
            MultiplayerMode multi = new MultiplayerMode(game, (int)ScreenName.MultiplayerMode);
            MultiplayerChooseLokalOrLive lokalOrLive = new MultiplayerChooseLokalOrLive(game, (int)ScreenName.MultiplayerChooseLokalOrLive);
            OnlineMultiplayer online = new OnlineMultiplayer(game, (int)ScreenName.OnlineMultiplayer);

            // The trial screen is created and registered only when the game runs as a trial, so
            // its key exists only in that case.
            if (Guide.IsTrialMode)
            {
                TrialMode trialMode = new TrialMode(game, (int)ScreenName.TrialMode);
                screens.Add((int)ScreenName.TrialMode, trialMode);
            }
            this.Load1Player();
            this.Load2Player();

            // Each screen goes in under the same id it was constructed with, so screens[(int)name]
            // and the id held by the screen agree.
            screens.Add((int)ScreenName.TryAgainScreen, ty);
            screens.Add((int)ScreenName.AreYouSure, s);
            screens.Add((int)ScreenName.PauseScreen, p);
            screens.Add((int)ScreenName.MultiplayerChoosePlayer, tc2);
            screens.Add((int)ScreenName.SinglePlayerChoosePlayer, tc);
            screens.Add((int)ScreenName.StartNewGame, n);
            screens.Add((int)ScreenName.Credits, credits);
            screens.Add((int)ScreenName.Options, option);
            screens.Add((int)ScreenName.SplashScreen, sp);
            screens.Add((int)ScreenName.MainMenu, mm);
            screens.Add((int)ScreenName.Tutorial, tn);
            screens.Add((int)ScreenName.SinglePlayerDifficulty, single);
            screens.Add((int)ScreenName.MultiplayerMode, multi);
            screens.Add((int)ScreenName.MultiplayerChooseLokalOrLive, lokalOrLive);
            screens.Add((int)ScreenName.OnlineMultiplayer, online);

            spriteBatch = new SpriteBatch(game.GraphicsDevice);

            spriteFont = base.Game.Content.Load<SpriteFont>("Fonts\\Debug");
        }

        /// <summary>
        /// Initialize ScreenManager
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Update ScreenManager
        /// </summary>
        /// <param name="gameTime">GameTime</param>
        public override void Update(GameTime gameTime)
        {
            // The player is null while the credits or a match run, so the video position checks
            // are skipped then.
            if (player != null)
            {
                // Raises the menu-start flag on the frame whose playback position first reaches
                // 0 s (each start of the loop) or half the video's duration.
                TimeSpan ts = player.PlayPosition;
                if (ts.TotalSeconds < gameTime.ElapsedGameTime.TotalSeconds)
                {
                    this.iGlobalVariable.GetGlobalVariable().bMainMenuStart = true;
                }
                TimeSpan videoLengt = vIntro.Duration;
                // Example: with a 20 s video and 16 ms frames, a position of 10.005 s passes both
                // tests (10.005 ≥ 10, and 10.005 − 0.016 = 9.989 < 10). The next frame at 10.021 s
                // fails the second test, so the flag is set once per crossing.
                if (ts.TotalSeconds >= videoLengt.TotalSeconds / 2 && ts.TotalSeconds - gameTime.ElapsedGameTime.TotalSeconds < videoLengt.TotalSeconds / 2)
                {
                    this.iGlobalVariable.GetGlobalVariable().bMainMenuStart = true;
                }
            }

            // Milliseconds is only the millisecond part of the frame's elapsed time.
            miliseconds = gameTime.ElapsedGameTime.Milliseconds;
            totalMilliSeconds += miliseconds;

            // Example: at 16 ms per frame the sum reaches 112 after seven frames. framesPerSecond
            // then becomes 1000 / 16 = 62 by integer division, and the sum restarts at 0.
            if (totalMilliSeconds > 100)
            {
                framesPerSecond = 1000 / miliseconds;
                totalMilliSeconds = 0;
            }

            // Detects that a trial has turned into the full game, because the global flag still
            // says trial while the platform no longer does. Clearing the flag makes this run once.
            // Both local matches are reset, and every screen except the main menu is switched off,
            // so a running match or the trial screen closes at once.
            if (
                (iGlobalVariable.GetGlobalVariable().bIsGameTrialMode == true) &&
                (Guide.IsTrialMode == false))
            {
                iGlobalVariable.GetGlobalVariable().bIsGameTrialMode = false;
                Multiplayer m = (Multiplayer)screens[(int)ScreenName.Multiplayer];
                m.ReInitGame();

                SinglePlayer sp = (SinglePlayer)screens[(int)ScreenName.SinglePlayer];
                sp.ReInitGame();

                foreach (BaseScreen baseScreen in screens.Values)
                {
                    if (baseScreen is MainMenu)
                    {
                        baseScreen.Activate = true;
                    }
                    else
                    {
                        baseScreen.Activate = false;
                    }
                }
            }

            // A screen switched on during this loop is updated in this same pass if the
            // enumeration reaches it later, and otherwise on the next frame.
            foreach (BaseScreen baseScreen in screens.Values)
            {
                if (baseScreen.Activate)
                {
                    if (baseScreen is SplashScreen)
                    {
                        // Whatever non-Null value the splash returns, this switches on the main
                        // menu rather than the named screen and starts the intro. This branch does
                        // not clear the splash screen's own Activate flag.
                        if (baseScreen.Update(ref gameTime) != ScreenName.Null)
                        {
                            screens[(int)ScreenName.MainMenu].Activate = true;
                            player.Play(vIntro);
                        }
                    }
                    else if (baseScreen is MainMenu)
                    {
                        // The menu updates first, but its result is applied only after the music
                        // has been requested and the video made to run.
                        ScreenName screenToLoad = baseScreen.Update(ref gameTime);
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        // The player is null after the credits or a match, so it is rebuilt and
                        // restarted here. The Stopped check below also restarts a player that
                        // exists but has halted.
                        if (player == null)
                        {
                            player = new VideoPlayer();
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        if (player.State == MediaState.Stopped)
                        {
                            player.Play(vIntro);
                        }
                        // Hands over to the chosen screen and switches the menu off, so the
                        // returned value must name a screen that has a dictionary entry.
                        if (screenToLoad != ScreenName.Null)
                        {
                            screens[(int)screenToLoad].Activate = true;
                            baseScreen.Activate = false;
                        }
                    }
                    else if (baseScreen is Option)
                    {
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        if (player.State == MediaState.Stopped)
                        {
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        // Options hands over the same way as the main menu: the named screen goes
                        // on and the options screen goes off.
                        ScreenName screenToLoad = baseScreen.Update(ref gameTime);
                        if (screenToLoad != ScreenName.Null)
                        {
                            baseScreen.Activate = false;
                            screens[(int)screenToLoad].Activate = true;
                        }
                    }
                    else if (baseScreen is Credits)
                    {
                        // The credits run without the video. The player is stopped, disposed and
                        // dropped, and a garbage collection is forced, so the next branch that
                        // needs the video must build a new player.
                        if (player != null)
                        {
                            player.Stop();
                            player.Dispose();
                            player = null;
                            GC.Collect();
                        }
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        ScreenName screenToLoad = baseScreen.Update(ref gameTime);
                        if (screenToLoad != ScreenName.Null)
                        {
                            baseScreen.Activate = false;
                            screens[(int)screenToLoad].Activate = true;
                        }
                    }
                    else if (baseScreen is NewGame)
                    {
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        if (player.State == MediaState.Stopped)
                        {
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        ScreenName s = baseScreen.Update(ref gameTime);
                        // The new-game screen switches to the named screen in the same way.
                        if (s != ScreenName.Null)
                        {
                            screens[(int)s].Activate = true;
                            baseScreen.Activate = false;
                        }
                        else
                        {
                            // While the new-game screen stays put, both mode voice flags are
                            // cleared, so the solo and versus voices can play again on the next
                            // visit to those screens.
                            bMultiplayerVoicePlayed = false;
                            bSinglePlayerVoicePlayed = false;
                        }
                    }
                    else if (baseScreen is Tutorial)
                    {
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        if (player.State == MediaState.Stopped)
                        {
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        ScreenName screenToLoad = baseScreen.Update(ref gameTime);
                        if (screenToLoad != ScreenName.Null)
                        {
                            baseScreen.Activate = false;
                            screens[(int)screenToLoad].Activate = true;
                        }
                    }
                    else if (baseScreen is ChooseSinglePlayerScreen)
                    {
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        ScreenName S = baseScreen.Update(ref gameTime);
                        // The choose-your-gladiator voice plays on the first idle frame and not
                        // again while the screen stays. Leaving clears the flag, so it plays on
                        // the next visit. The multiplayer choose screen below uses the same flag.
                        if (S != ScreenName.Null)
                        {
                            screens[(int)S].Activate = true;
                            baseScreen.Activate = false;

                            bChooseYourGladiatorVoicePlayed = false;
                        }
                        else if (bChooseYourGladiatorVoicePlayed == false)
                        {
                            bChooseYourGladiatorVoicePlayed = true;
                            iSoundManager.PlayVoice(AudioFile.chooseyourgladiator, false);
                        }
                    }
                    else if (baseScreen is ChooseMultiplayerScreen)
                    {
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        ScreenName S = baseScreen.Update(ref gameTime);
                        // Same one-time voice as on the single-player choose screen, kept by the
                        // same flag, which is cleared on leaving.
                        if (S != ScreenName.Null)
                        {
                            bChooseYourGladiatorVoicePlayed = false;
                            screens[(int)S].Activate = true;
                            baseScreen.Activate = false;
                        }
                        else if (bChooseYourGladiatorVoicePlayed == false)
                        {
                            bChooseYourGladiatorVoicePlayed = true;
                            iSoundManager.PlayVoice(AudioFile.chooseyourgladiator, false);
                        }
                    }
                    else if (baseScreen is Multiplayer || baseScreen is OnlineMultiplayer)
                    {
                        // Matches run without the intro video, so the player is dropped on the
                        // first match frame and stays null while the match runs.
                        if (player != null)
                        {
                            player.Stop();
                            player.Dispose();
                            player = null;
                            GC.Collect();
                        }
                        iSoundManager.PlayMusik(AudioFile.IngameMusik);
                        ScreenName s = ScreenName.Null;
                        // The match updates only while none of the pause, confirm and try-again
                        // overlays is active, so an open overlay freezes the match while the match
                        // stays active. The non-short-circuit & evaluates all three lookups every
                        // time.
                        if (screens[(int)ScreenName.PauseScreen].Activate == false &
                              screens[(int)ScreenName.AreYouSure].Activate == false &
                              screens[(int)ScreenName.TryAgainScreen].Activate == false)
                        {
                            // The online match has the parameterless Update; it returns only PauseScreen.
                            s = baseScreen is OnlineMultiplayer ? baseScreen.Update() : baseScreen.Update(ref gameTime);
                            // Reported as running straight after each match update. The result
                            // handling below sets it back to false in the same frame when the
                            // match returns a result.
                            iSoundManager.GameIsRunning(true);
                        }
                        // PauseScreen and TryAgainScreen switch on an overlay while the match
                        // stays active, PauseScreenOff hides the pause overlay, and TrialMode
                        // shows the trial screen. Any other result is ignored here, and the match
                        // stays as it is.
                        if (s != ScreenName.Null)
                        {
                            iSoundManager.GameIsRunning(false);
                            if (s == ScreenName.PauseScreen)
                            {
                                screens[(int)ScreenName.PauseScreen].Activate = true;
                                iSoundManager.GameIsRunning(false);
                            }
                            else if (s == ScreenName.PauseScreenOff)
                            {
                                screens[(int)ScreenName.PauseScreen].Activate = false;
                                iSoundManager.GameIsRunning(false);
                            }
                            else if (s == ScreenName.TryAgainScreen)
                            {
                                screens[(int)ScreenName.TryAgainScreen].Activate = true;
                                iSoundManager.GameIsRunning(false);
                            }
                            else if (s == ScreenName.TrialMode)
                            {
                                screens[(int)ScreenName.TrialMode].Activate = true;
                                iSoundManager.GameIsRunning(false);
                            }
                        }
                    }
                    else if (baseScreen is SinglePlayer)
                    {
                        // Releases the intro video in the same way as the other match branch.
                        if (player != null)
                        {
                            player.Stop();
                            player.Dispose();
                            player = null;
                            GC.Collect();
                        }
                        iSoundManager.PlayMusik(AudioFile.IngameMusik);
                        ScreenName s = ScreenName.Null;
                        // Unlike the multiplayer branch, GameIsRunning(true) is sent only on
                        // frames where the match returns Null. A result turns it off and is mapped
                        // to the same overlays.
                        if (screens[(int)ScreenName.PauseScreen].Activate == false &
                             screens[(int)ScreenName.AreYouSure].Activate == false &
                             screens[(int)ScreenName.TryAgainScreen].Activate == false)
                        {
                            s = baseScreen.Update(ref gameTime);
                            if (s != ScreenName.Null)
                            {
                                iSoundManager.GameIsRunning(false);
                                if (s == ScreenName.PauseScreen)
                                {
                                    screens[(int)ScreenName.PauseScreen].Activate = true;
                                }
                                else if (s == ScreenName.PauseScreenOff)
                                {
                                    screens[(int)ScreenName.PauseScreen].Activate = false;
                                }
                                else if (s == ScreenName.TryAgainScreen)
                                {
                                    screens[(int)ScreenName.TryAgainScreen].Activate = true;
                                }
                                else if (s == ScreenName.TrialMode)
                                {
                                    screens[(int)ScreenName.TrialMode].Activate = true;
                                }
                            }
                            else
                            {
                                iSoundManager.GameIsRunning(true);
                            }
                        }
                    }
                    else if (baseScreen is SinglePlayerDifficulty)
                    {
                        // Rebuilds and restarts the player when an earlier branch has dropped it,
                        // as the main-menu branch does.
                        if (player == null)
                        {
                            player = new VideoPlayer();
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        if (player.State == MediaState.Stopped)
                        {
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        ScreenName screenToLoad = baseScreen.Update(ref gameTime);
                        if (screenToLoad != ScreenName.Null)
                        {
                            screens[(int)screenToLoad].Activate = true;
                            baseScreen.Activate = false;
                        }
                        else if (bSinglePlayerVoicePlayed == false)
                        {
                            bSinglePlayerVoicePlayed = true;
                            iSoundManager.PlayVoice(AudioFile.solo, false);
                        }
                    }
                    else if (baseScreen is MultiplayerChooseLokalOrLive)
                    {
                        iSoundManager.PlayMusik(AudioFile.GammaSlam);
                        // This screen uses the parameterless Update.
                        ScreenName screenToLoad = baseScreen.Update();
                        if (screenToLoad != ScreenName.Null)
                        {
                            screens[(int)screenToLoad].Activate = true;
                            baseScreen.Activate = false;
                        }
                        else if (bMultiplayerVoicePlayed == false)
                        {
                            bMultiplayerVoicePlayed = true;
                            iSoundManager.PlayVoice(AudioFile.versus, false);
                        }
                    }
                    else if (baseScreen is TrialMode)
                    {
                        ScreenName screenToLoad = baseScreen.Update(ref gameTime);
                        // While the trial screen is active, the pause overlay is switched off
                        // every frame.
                        screens[(int)ScreenName.PauseScreen].Activate = false;
                        // Any non-Null result, whatever screen it names, leads to the main menu.
                        // The confirm and pause overlays and both local matches are switched off,
                        // and both matches are reset with ReInitGame before the menu is switched
                        // on.
                        if (screenToLoad != ScreenName.Null)
                        {
                            baseScreen.Activate = false;
                            screens[(int)ScreenName.MainMenu].Activate = true;
                            screens[(int)ScreenName.AreYouSure].Activate = false;
                            screens[(int)ScreenName.PauseScreen].Activate = false;
                            screens[(int)ScreenName.Multiplayer].Activate = false;
                            screens[(int)ScreenName.SinglePlayer].Activate = false;
                            Multiplayer m = (Multiplayer)screens[(int)ScreenName.Multiplayer];
                            m.ReInitGame();

                            screens[(int)ScreenName.SinglePlayer].Activate = false;
                            SinglePlayer sp = (SinglePlayer)screens[(int)ScreenName.SinglePlayer];
                            sp.ReInitGame();

                            screens[(int)ScreenName.MainMenu].Activate = true;
                        }
                    }
                    else if (baseScreen is MultiplayerMode)
                    {
                        // Keeps the intro video running like the other menu branches, but this
                        // branch requests no music.
                        if (player == null)
                        {
                            player = new VideoPlayer();
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        if (player.State == MediaState.Stopped)
                        {
                            player.IsLooped = true;
                            player.Play(vIntro);
                        }
                        ScreenName screenToLoad = baseScreen.Update(ref gameTime);
                        // A chosen mode leads to the local or online choice; Local goes on to MultiplayerChoosePlayer.
                        if (screenToLoad == ScreenName.MultiplayerChoosePlayer)
                            screenToLoad = ScreenName.MultiplayerChooseLokalOrLive;
                        if (screenToLoad != ScreenName.Null)
                        {
                            screens[(int)screenToLoad].Activate = true;
                            baseScreen.Activate = false;
                        }
                        else if (bMultiplayerVoicePlayed == false)
                        {
                            bMultiplayerVoicePlayed = true;
                            iSoundManager.PlayVoice(AudioFile.versus, false);
                        }
                    }

                    if (baseScreen is PauseScreen)
                    {
                        if (baseScreen.Activate)
                        {
                            ScreenName screenToLoad = baseScreen.Update();
                            if (screenToLoad != ScreenName.Null)
                            {
                                // A resume signal returns to the match under the pause. If the
                                // single-player match is inactive, the pause is hidden and the
                                // local multiplayer match switched on. If it is active, the pause
                                // is hidden and that match kept on. Any other non-Null result
                                // replaces the pause with the are-you-sure overlay.
                                if (screenToLoad == ScreenName.PauseScreenOff
                                    && screens[(int)ScreenName.SinglePlayer].Activate == false)
                                {
                                    screens[(int)ScreenName.PauseScreen].Activate = false;
                                    // The online match pauses too; resuming it must not start the local match.
                                    if (screens[(int)ScreenName.OnlineMultiplayer].Activate == false)
                                        screens[(int)ScreenName.Multiplayer].Activate = true;
                                }
                                else if (screenToLoad == ScreenName.PauseScreenOff
                                    && screens[(int)ScreenName.SinglePlayer].Activate == true)
                                {
                                    screens[(int)ScreenName.PauseScreen].Activate = false;
                                    screens[(int)ScreenName.SinglePlayer].Activate = true;
                                }
                                else
                                {
                                    screens[(int)ScreenName.AreYouSure].Activate = true;
                                    screens[(int)ScreenName.PauseScreen].Activate = false;
                                }
                            }
                        }
                    }
                    if (baseScreen is AreYouSure)
                    {
                        if (baseScreen.Activate)
                        {
                            // The reply is read through the dictionary entry, which is this same
                            // screen object.
                            ScreenName sc = screens[(int)ScreenName.AreYouSure].Update();
                            if (sc != ScreenName.Null)
                            {
                                // PauseScreen steps back to the pause overlay. MainMenu closes and
                                // resets the first active match, checked in the order local
                                // multiplayer, single player, online, and then opens the menu.
                                // With no active match, or for any other reply, nothing changes
                                // and this overlay stays on.
                                if (sc == ScreenName.PauseScreen)
                                {
                                    screens[(int)ScreenName.AreYouSure].Activate = false;
                                    screens[(int)ScreenName.PauseScreen].Activate = true;
                                }
                                else if (sc == ScreenName.MainMenu
                                    && screens[(int)ScreenName.Multiplayer].Activate)
                                {
                                    screens[(int)ScreenName.AreYouSure].Activate = false;
                                    screens[(int)ScreenName.PauseScreen].Activate = false;
                                    screens[(int)ScreenName.Multiplayer].Activate = false;
                                    Multiplayer m = (Multiplayer)screens[(int)ScreenName.Multiplayer];
                                    m.ReInitGame();
                                    screens[(int)ScreenName.MainMenu].Activate = true;
                                }
                                else if (sc == ScreenName.MainMenu
                                    && screens[(int)ScreenName.SinglePlayer].Activate)
                                {
                                    screens[(int)ScreenName.AreYouSure].Activate = false;
                                    screens[(int)ScreenName.PauseScreen].Activate = false;
                                    screens[(int)ScreenName.SinglePlayer].Activate = false;
                                    SinglePlayer sp = (SinglePlayer)screens[(int)ScreenName.SinglePlayer];
                                    sp.ReInitGame();
                                    screens[(int)ScreenName.MainMenu].Activate = true;
                                }
                                else if (sc == ScreenName.MainMenu
                                    && screens[(int)ScreenName.OnlineMultiplayer].Activate)
                                {
                                    screens[(int)ScreenName.AreYouSure].Activate = false;
                                    screens[(int)ScreenName.PauseScreen].Activate = false;
                                    screens[(int)ScreenName.OnlineMultiplayer].Activate = false;
                                    // Leaves the network session as well.
                                    OnlineMultiplayer o = (OnlineMultiplayer)screens[(int)ScreenName.OnlineMultiplayer];
                                    o.ReInitGame();
                                    screens[(int)ScreenName.MainMenu].Activate = true;
                                }
                            }
                        }
                    }
                    if (baseScreen is TryAgain)
                    {
                        if (baseScreen.Activate)
                        {
                            ScreenName sc = screens[(int)ScreenName.TryAgainScreen].Update(ref gameTime);
                            // The result is matched against whichever match is still active
                            // underneath. Multiplayer means play again: the single-player match is
                            // reset and kept on if it is active, and otherwise the local
                            // multiplayer match is.
                            if (sc == ScreenName.Multiplayer && screens[(int)ScreenName.SinglePlayer].Activate)
                            {
                                screens[(int)ScreenName.AreYouSure].Activate = false;
                                screens[(int)ScreenName.PauseScreen].Activate = false;
                                screens[(int)ScreenName.TryAgainScreen].Activate = false;
                                SinglePlayer sp = (SinglePlayer)screens[(int)ScreenName.SinglePlayer];
                                sp.ReInitGame();
                                sp.Activate = true;
                            }
                            else if (sc == ScreenName.Multiplayer
                                && screens[(int)ScreenName.SinglePlayer].Activate == false)
                            {
                                screens[(int)ScreenName.AreYouSure].Activate = false;
                                screens[(int)ScreenName.PauseScreen].Activate = false;
                                screens[(int)ScreenName.TryAgainScreen].Activate = false;
                                Multiplayer m = (Multiplayer)screens[(int)ScreenName.Multiplayer];
                                m.ReInitGame();
                                m.Activate = true;
                            }
                            else if (sc == ScreenName.MainMenu)
                            {
                                screens[(int)ScreenName.AreYouSure].Activate = false;
                                screens[(int)ScreenName.PauseScreen].Activate = false;
                                screens[(int)ScreenName.Multiplayer].Activate = false;
                                screens[(int)ScreenName.SinglePlayer].Activate = false;
                                Multiplayer m = (Multiplayer)screens[(int)ScreenName.Multiplayer];
                                m.ReInitGame();
                                SinglePlayer sp = (SinglePlayer)screens[(int)ScreenName.SinglePlayer];
                                sp.ReInitGame();
                                screens[(int)ScreenName.MainMenu].Activate = true;
                                screens[(int)ScreenName.TryAgainScreen].Activate = false;
                            }
                            else if (sc == ScreenName.MultiplayerChoosePlayer
                                && screens[(int)ScreenName.Multiplayer].Activate)
                            {
                                screens[(int)ScreenName.AreYouSure].Activate = false;
                                screens[(int)ScreenName.PauseScreen].Activate = false;
                                screens[(int)ScreenName.Multiplayer].Activate = false;
                                screens[(int)ScreenName.SinglePlayer].Activate = false;
                                Multiplayer m = (Multiplayer)screens[(int)ScreenName.Multiplayer];
                                m.ReInitGame();
                                SinglePlayer sp = (SinglePlayer)screens[(int)ScreenName.SinglePlayer];
                                sp.ReInitGame();
                                screens[(int)ScreenName.MultiplayerChoosePlayer].Activate = true;
                                screens[(int)ScreenName.TryAgainScreen].Activate = false;
                            }
                            else if (sc == ScreenName.MultiplayerChoosePlayer
                                && screens[(int)ScreenName.SinglePlayer].Activate)
                            {
                                screens[(int)ScreenName.AreYouSure].Activate = false;
                                screens[(int)ScreenName.PauseScreen].Activate = false;
                                screens[(int)ScreenName.Multiplayer].Activate = false;
                                screens[(int)ScreenName.SinglePlayer].Activate = false;
                                Multiplayer m = (Multiplayer)screens[(int)ScreenName.Multiplayer];
                                m.ReInitGame();
                                SinglePlayer sp = (SinglePlayer)screens[(int)ScreenName.SinglePlayer];
                                sp.ReInitGame();
                                screens[(int)ScreenName.SinglePlayerChoosePlayer].Activate = true;
                                screens[(int)ScreenName.TryAgainScreen].Activate = false;
                            }
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draw ScreenManager
        /// </summary>
        /// <param name="gameTime">GameTime</param>
        public override void Draw(GameTime gameTime)
        {
            // Every active screen is drawn, so a match and its open overlay are both painted in
            // the same frame. The dictionary's enumeration order decides which of them is drawn
            // first.
            foreach (BaseScreen screen in screens.Values)
            {
                if (screen.Activate)
                {
                    if (screen is SplashScreen)
                    {
                        screen.Draw();
                    }
                    else if (screen is MainMenu)
                    {
                        // Menu screens with the video background get a fresh frame only while the
                        // player is not stopped. Otherwise the last fetched texture is passed
                        // again.
                        if (player.State != MediaState.Stopped)
                        {
                            videoTexture = player.GetTexture();
                        }
                        // Passed by ref, so the screen receives the field itself, not a copy of
                        // the reference.
                        screen.Draw(ref videoTexture);
                    }
                    else if (screen is Option)
                    {
                        if (player.State != MediaState.Stopped)
                        {
                            videoTexture = player.GetTexture();
                        }
                        screen.Draw(ref videoTexture);
                    }
                    else if (screen is Credits)
                    {
                        // Credits draw without the video texture, since Update has dropped the
                        // player for them.
                        screen.Draw();
                    }
                    else if (screen is NewGame)
                    {
                        if (player.State != MediaState.Stopped)
                        {
                            videoTexture = player.GetTexture();
                        }
                        screen.Draw(ref videoTexture);
                    }
                    else if (screen is Tutorial)
                    {
                        if (player.State != MediaState.Stopped)
                        {
                            videoTexture = player.GetTexture();
                        }
                        screen.Draw(ref videoTexture);
                    }
                    else if (screen is ChooseSinglePlayerScreen)
                    {
                        screen.Draw();
                    }
                    else if (screen is ChooseMultiplayerScreen)
                    {
                        screen.Draw();
                    }
                    else if (screen is Multiplayer || screen is OnlineMultiplayer)
                    {
                        screen.Draw();
                    }
                    else if (screen is PauseScreen)
                    {
                        screen.Draw();
                    }
                    else if (screen is AreYouSure)
                    {
                        screen.Draw();
                    }
                    else if (screen is TryAgain)
                    {
                        screen.Draw();
                    }
                    else if (screen is SinglePlayer)
                    {
                        screen.Draw();
                    }
                    else if (screen is SinglePlayerDifficulty)
                    {
                        // The difficulty and multiplayer-mode screens take the video frame in the
                        // same way as the main menu.
                        if (player.State != MediaState.Stopped)
                        {
                            videoTexture = player.GetTexture();
                        }
                        screen.Draw(ref videoTexture);
                    }
                    else if (screen is MultiplayerMode)
                    {
                        if (player.State != MediaState.Stopped)
                        {
                            videoTexture = player.GetTexture();
                        }
                        screen.Draw(ref videoTexture);
                    }
                    else if (screen is MultiplayerChooseLokalOrLive)
                    {
                        screen.Draw();
                    }
                    else if (screen is TrialMode)
                    {
                        screen.Draw();
                    }
                }
            }
            base.Draw(gameTime);
        }
    }
}
