/*
 * Runs a duel in which the first side to score three points wins. Update pits two controllers
 * against each other, and UpdateSinglePlayer pits one controller against a timed computer
 * opponent. Each update call first plays out a pending hit animation and then a sliding-wall
 * intro, and only after both does it read input. It returns 0 while the duel runs, 1 when player 1
 * has won and 2 when player 2 or the computer has won. Points come from matching a random
 * four-button combo that both sides share or, in two-player rounds picked by a coin flip, from
 * mashing the triggers up to a global count. Draw renders whatever state the last update left in
 * the shared fields, and setValueBack, reached through ReInit or a win, puts those fields back at
 * the intro starting positions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using BravoRio.Engine.Generals;
using SelbeNor.Interace;
using SelbeNor.Audio;

namespace SelbeNor.Main
{
    /// <summary>
    /// All duel state lives in fields shared by the two update methods and Draw. One instance can
    /// therefore run several matches as long as setValueBack runs between them, which ReInit and
    /// every winning return path do.
    /// </summary>
    public class Finisher
    {
        /// <summary>
        /// Set by either update method and cleared by setValueBack. Draw renders nothing while it
        /// is false, so the screen vanishes on the frame a match is won.
        /// </summary>
        bool bActive;
        //sKickOffButton dient für die Variabilität der Finisher Buttons beim Finisher
        private short sKickOffButton;
        //Dekliert das der erste Spjieler den Punkt bekommt
        private bool bKickOffPlayer1Win;
        //Dekliert das der zweite Spjieler den Punkt bekommt
        private bool bKickOffPlayer2Win;
        private int iNumberBlendingCounter;
        private bool bButtonGenerated = true;
        private bool bNumberBlending = true;
        //Entscheidet ob der Kickoff number angezeigt wird
        private int iKickOffNumber = 3;
        /// <summary>
        /// Stays true until the first Draw after activation, which then plays the finisher sound
        /// and loads the standing poses. setValueBack raises it again for the next match.
        /// </summary>
        private bool bLoadPlayerCharDecision = true;
        private ISoundManager iSoundManager;
        private IInput iInput;
        /// <summary>
        /// Seeded with a fixed 200 in the constructor and replaced by a time-seeded instance
        /// whenever a combo is generated. It also serves the two-player coin flip and the
        /// computer's fail rolls.
        /// </summary>
        private System.Random randomCounter;
        /// <summary>
        /// False means the next combo-round update generates a new sequence instead of reading
        /// buttons. It is cleared after every point.
        /// </summary>
        private bool bComboGenerated = false;
        /// <summary>
        /// Points per side; a side wins the match on reaching 3.
        /// </summary>
        private int iResultPlayer1 = 0;
        private int iResultPlayer2 = 0;
        /// <summary>
        /// Index of the next combo step each side must hit, 0 to 3. Reaching 4 scores a point and
        /// both counters go back to 0. Draw uses them to place the step markers.
        /// </summary>
        private int iComboCounterPlayer1 = 0;
        private int iComboCounterPlayer2 = 0;
        /// <summary>
        /// While this is false, the computer rolls its fail chance on the next AIFinisher call. A
        /// point or a computer mistake clears it, so a new plan is rolled.
        /// </summary>
        private bool bAIComboChanceGenerated = false;
        /// <summary>
        /// Outcome of that roll: true means the computer finishes the combo without a mistake.
        /// </summary>
        private bool bAIRightCombo = false;
        private bool bAIFailedButton = false;
        private bool bAIRightComboFirstButton = true;
        /// <summary>
        /// Milliseconds since the computer's last step. It is compared, in seconds, against the
        /// step delay and reset on each step or mistake.
        /// </summary>
        private float fAIRightComboTimer = 0.0f;
        /// <summary>
        /// Combo step index, 0 to 3, at which a computer planned to fail makes its mistake. It only
        /// matters while bAIRightCombo is false.
        /// </summary>
        private int iFailButton;

        /// <summary>
        /// Button codes 0 to 3 stand for A, X, Y and B, the same mapping CheckInput and Draw use.
        /// GenerateCombo writes the same sequence into both arrays, so Draw and the computer read
        /// only this one.
        /// </summary>
        private int[] aIComboPlayer1 = new int [] { 0, 0, 0, 0 };

        private int[] aIComboPlayer2 = new int[] { 0, 0, 0, 0 };

        protected IGlobalVariable iGlobalVariable;

        /// <summary>
        /// False while the wall intro runs. It turns true when moveWallAndPlayer reports completion
        /// and stays true until setValueBack. Draw only shows the round interface after that.
        /// </summary>
        bool bCharAndPlayerShowed = false;
        /// <summary>
        /// Wall X positions. The constructor and setValueBack start them off-screen at -1155 and
        /// 1920, and the intro slides them to 0 and 840.
        /// </summary>
        private float fWallLeftXAxis = 0;
        private float fWallRightXAxis = 0;
        /// <summary>
        /// Chooses the round type. True reads only the triggers and shows the trigger meter; false
        /// plays the button combo. Update sets it by coin flip and UpdateSinglePlayer clears it.
        /// </summary>
        private bool bTriggerAction = true;

        Texture2D t2DWallLeft;
        Texture2D t2DWallRight;
        Texture2D t2DAButton;
        Texture2D t2DBButton;
        Texture2D t2DXButton;
        Texture2D t2DYButton;
        /// <summary>
        /// The two characters that are actually drawn. Each is a copy of one of the pose fields
        /// below, carrying its own flip and Y position.
        /// </summary>
        GladiatorTexture t2dPlayer1;
        GladiatorTexture t2dPlayer2;
        GladiatorTexture BallBlau;
        GladiatorTexture BallGelb;
        GladiatorTexture BallGreen;
        GladiatorTexture BallRed;
        GladiatorTexture PunchBlue;
        GladiatorTexture PunchYellow;
        GladiatorTexture PunchGreen;
        GladiatorTexture PunchRed;
        GladiatorTexture StandBlue;
        GladiatorTexture StandYellow;
        GladiatorTexture StandGreen;
        GladiatorTexture StandRot;
        GladiatorTexture HitBlue;
        GladiatorTexture HitYellow;
        GladiatorTexture HitGreen;
        GladiatorTexture HitRed;
        //Dekliert im KickOff Moved Wand und Player ins Bild
        private float fPlayer1StandXAxis = -760;
        /// <summary>
        /// Player 2's X. It slides in from 1920 to 1057 during the intro, and the hit poses move
        /// both players to fixed spots.
        /// </summary>
        private float fPlayer2StandXAxis = 1920;
        /// <summary>
        /// Y of the title graphic, which drops from -200 to 68 at the end of the intro.
        /// </summary>
        private float fKickOffFontYAxis = -200;
        private float fKickOffFontTimer = 0.0f;
        /// <summary>
        /// Set when a side scores. While set, the update methods play the one-second hit animation
        /// and skip everything else.
        /// </summary>
        private bool bPlayer1Scored = false;
        private bool bPlayer2Scored = false;
        /// <summary>
        /// Seconds elapsed in the current hit animation; once it passes 1 both characters return to
        /// standing.
        /// </summary>
        private float fHitTimer = 0.0f;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Lets the punch sound play once per hit instead of on every frame of the animation.
        /// </summary>
        private bool bHitVibration = false;
        private bool bPlayBackgroundSound = false;
        /// <summary>
        /// Trigger presses per side in the current trigger round. They are compared with the global
        /// iTriggerCount and set the meter height in Draw.
        /// </summary>
        private int iTriggerCounterPlayer1 = 0;
        private int iTriggerCounterPlayer2 = 0;
        /// <summary>
        /// Drives the LT/RT blink in Draw. The update methods advance it and Draw wraps it after
        /// half a second.
        /// </summary>
        private float fTriggerTimer = 0.0f;
        private Texture2D t2DFinisherText;
        private Texture2D t2DTrigger;
        private Texture2D t2DLT1;
        private Texture2D t2DLT2;
        private Texture2D t2DRT1;
        private Texture2D t2DRT2;
        private Texture2D t2DFinisherBar;
        /// <summary>
        /// Time since the last intro slide step; each step waits for more than 0.01 seconds.
        /// </summary>
        private float fScreenTimer = 0.0f;
        private float fLatencyTimer = 0.0f;
        /// <summary>
        /// Set after each hit animation. Single-player then ignores input until fLatencyTimer
        /// passes 0.4 seconds.
        /// </summary>
        private bool bLatency = false;
        /// <summary>
        /// True once the current two-player round has been given a type. It is cleared after each
        /// point, so the next round flips again.
        /// </summary>
        private bool bGameDecision = false;
        /// <summary>
        /// A texture together with the flip and Y position it is drawn with. Because it is a
        /// struct, assignment copies it, so setting sprEffect or iYAxis on t2dPlayer1 never changes
        /// shared pose fields such as StandRot.
        /// </summary>
        struct GladiatorTexture
        {
            public Texture2D t2dTexture;
            public SpriteEffects sprEffect;
            //Y Axis Positon des Zeichens
            public int iYAxis;
        };
        /// <summary>
        /// Fetches the input, global-variable and sound services from the game's service container
        /// and loads every texture up front. The starting positions set here are the same as in
        /// setValueBack, so a new instance and a reset one begin the intro identically.
        /// </summary>
        public Finisher(Game game)
        {
            // Because the seed is fixed, the coin flips and rolls repeat the same sequence on
            // every run until a combo reseeds the generator.
            randomCounter = new System.Random(200);
            iInput = (IInput)game.Services.GetService(typeof(IInput));
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            fPlayer1StandXAxis = -760;
            fPlayer2StandXAxis = 1920;
            fKickOffFontYAxis = -200;
            bLoadPlayerCharDecision = true;
            // Draw uses only this batch, created on the game's graphics device.
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
            //Laden der Blue Character und Kickoff Texturen
            BallBlau.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_blau");
            BallGelb.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_yellow");
            BallGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_green");
            BallRed.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\ball\\ball_red");
            PunchBlue.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_blue");
            PunchYellow.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_yellow");
            PunchGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_green");
            PunchRed.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\schlag\\punch_red");
            StandBlue.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_blue");
            StandYellow.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_yellow");
            StandGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_green");
            StandRot.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\stand\\stand_red");
            HitBlue.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_blue");
            HitYellow.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_yellow");
            HitGreen.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_green");
            HitRed.t2dTexture = game.Content.Load<Texture2D>("Screens\\KickOff\\treffer\\hit_red");
            t2DWallLeft = game.Content.Load<Texture2D>("Screens\\KickOff\\Tex_door_left_BG");
            t2DWallRight = game.Content.Load<Texture2D>("Screens\\KickOff\\Tex_door_right_BG");
            t2DAButton = game.Content.Load<Texture2D>("Screens\\KickOff\\a");
            t2DBButton = game.Content.Load<Texture2D>("Screens\\KickOff\\b");
            t2DXButton = game.Content.Load<Texture2D>("Screens\\KickOff\\x");
            t2DYButton = game.Content.Load<Texture2D>("Screens\\KickOff\\y");
            t2DTrigger = game.Content.Load<Texture2D>("Screens\\KickOff\\Trigger_01");
            t2DLT1 = game.Content.Load<Texture2D>("Screens\\KickOff\\LT_0");
            t2DLT2 = game.Content.Load<Texture2D>("Screens\\KickOff\\LT_1");
            t2DRT1 = game.Content.Load<Texture2D>("Screens\\KickOff\\RT_0");
            t2DRT2 = game.Content.Load<Texture2D>("Screens\\KickOff\\RT_1");
            t2DFinisherBar = game.Content.Load<Texture2D>("Screens\\KickOff\\Finisher_Bar");
            fPlayer1StandXAxis = -760;
            fPlayer2StandXAxis = 1920;
            fKickOffFontYAxis = -200;
            fWallLeftXAxis = -1155;
            fWallRightXAxis = 1920;
            t2DFinisherText = game.Content.Load<Texture2D>("Screens\\KickOff\\Rage");
            iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));
        }
        /// <summary>
        /// Resets the duel for another match by delegating to setValueBack.
        /// </summary>
        public void ReInit()
        {
            setValueBack();
        }
        /// <summary>
        /// Fills four steps with codes from Next(0, 4), which returns 0 to 3, and writes each code
        /// into the same slot of both arrays so both sides race through one sequence. Repeats are
        /// allowed: 2, 2, 0, 3 asks for Y, Y, A, B.
        /// </summary>
        private void GenerateCombo()
        {
            for (int i = 0; i < 4; i++)
            {
                int iNumber = randomCounter.Next(0, 4);
                aIComboPlayer1[i] = iNumber;
                aIComboPlayer2[i] = iNumber; 
            }
        }
        /// <summary>
        /// Ends a match. It zeroes both scores and combo counters, hides the screen through
        /// bActive, and puts walls, players and title back at their off-screen starting points. It
        /// also raises bLoadPlayerCharDecision so the next Draw reloads the standing poses. The
        /// last wall values written, -1155 and 1920, are the ones that take effect. Fields not
        /// listed here, such as bGameDecision and bLatency, keep their values.
        /// </summary>
        private void setValueBack()
        {
            bPlayer1Scored = false;
            bPlayer2Scored = false;
            bPlayBackgroundSound = false;
            iResultPlayer1 = 0;
            iResultPlayer2 = 0;
            bComboGenerated = false;
            iComboCounterPlayer1 = 0;
            iComboCounterPlayer2 = 0;
            this.bActive = false;
            fWallLeftXAxis = 0;
            fWallRightXAxis = 0;
            bCharAndPlayerShowed = false;
            fPlayer1StandXAxis = -760;
            fPlayer2StandXAxis = 1920;
            fKickOffFontYAxis = -200;
            fKickOffFontTimer = 0.0f;
            fWallLeftXAxis = -1155;
            fWallRightXAxis = 1920;
            bHitVibration = false;
            bLoadPlayerCharDecision = true;
            iSoundManager.GameIsRunning(false);
        }
        /// <summary>
        /// Checks one controller's input for one frame. Each trigger press adds 1 to
        /// iTriggerCounter, so both triggers in one frame add 2. Because of the else-if chain, at
        /// most one face button is checked per call, in the order A, X, Y, B. A correct button
        /// advances iComboCounter and a wrong one resets it to 0 with the fail sound. iComboCounter
        /// must be below 4 when this is called, since it indexes aICombo. The callers reset it to 0
        /// as soon as it reaches 4; a trigger round (bTriggerAction) reads no face buttons, so its
        /// combo counters stay put. The return value is always 0.
        /// </summary>
        private short CheckInput(eController playerIndex,ref int iComboCounter,ref int[] aICombo,bool bTriggerAction,ref int iTriggerCounter)
        {
            // The shared iInput is given this call's controller before any of its flags are read.
            // Callers pass player 1 and player 2 through the same object in turn.
            iInput.AsignePlayerIndex(playerIndex);
            // Triggers are counted before the round type is checked, so combo rounds also add
            // presses. Update clears both counters whenever anyone scores.
            if (iInput.BTriggerLeftActivate)
            {
                iTriggerCounter++;
            }
            if (iInput.BTriggerRigthActivate)
            {
                iTriggerCounter++;
            }
            // Trigger rounds stop here, so the combo counter stays where it was.
            if (bTriggerAction)
            {
                return 0;
            }
            // A wrong button restarts the whole combo. With A, X, Y, B and the counter at 2,
            // pressing A drops it from 2 to 0 and plays the fail sound.
            if (iInput.BButtonAActivate)
            {
                if (aICombo[iComboCounter] == 0)
                {
                    iComboCounter++;
                }
                else 
                {
                    iComboCounter = 0;
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_QteFalse);
                }
            }
            else if (iInput.BButtonXActivate)
            {
                if (aICombo[iComboCounter] == 1)
                {
                    iComboCounter++;
                }
                else
                {
                    iComboCounter =0;
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_QteFalse);
                }
            }
            else if (iInput.BButtonYActivate)
            {
                if (aICombo[iComboCounter] == 2)
                {
                    iComboCounter++;
                }
                else 
                {
                    iComboCounter = 0;
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_QteFalse);
                }
            }
            else if (iInput.BButtonBActivate)
            {
                if (aICombo[iComboCounter] == 3)
                {
                    iComboCounter++;
                }
                else 
                {
                    iComboCounter = 0;
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_QteFalse);
                }
            }
            return 0;

        }
        //Computer pågt einen fehler zwischendurch
        private void AIButtonPress(GameTime gameTime, bool bFail, int iFailedButton, float fTimer,float fTimerSameButton)
        {
            // Milliseconds is the millisecond part of the frame's TimeSpan, which equals the whole
            // frame time for any frame shorter than one second.
            fAIRightComboTimer += gameTime.ElapsedGameTime.Milliseconds;
            // Step 3 has no next button, and leaving it out keeps the index + 1 lookup inside the
            // four-entry array. Step 0 also goes to the plain-delay branch below.
            if (iComboCounterPlayer2 != 0 && iComboCounterPlayer2 != 3) 
            {
                // aIComboPlayer1 holds the same sequence as aIComboPlayer2, so reading player 1's
                // array gives the computer's combo.
                if (aIComboPlayer1[iComboCounterPlayer2] == aIComboPlayer1[iComboCounterPlayer2 + 1])
                {
                    //Same Buttons 
                    if ((fAIRightComboTimer / 1000) > fTimerSameButton)
                    {
                        // iFailedButton is a step index, not a button code: a plan of 2 fails at
                        // the third step.
                        if (iFailedButton == iComboCounterPlayer2)
                        {
                            if (bFail)
                            {
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_QteFalse);
                                iComboCounterPlayer2 = 0;
                                fAIRightComboTimer = 0;
                                bAIComboChanceGenerated = false;
                                bAIRightCombo = false;
                                // With bAIComboChanceGenerated cleared, this nested call rolls a
                                // fresh plan using fAIFinisherFailPercentSecond. It then adds this
                                // frame's milliseconds again to the timer that was just reset to
                                // 0.
                                AIFinisher(iGlobalVariable.GetGlobalVariable().fAIFinisherFailPercentSecond, iGlobalVariable.GetGlobalVariable().fAIFinisherTimer, iGlobalVariable.GetGlobalVariable().fAIFinisherSameButtonTimer, gameTime);
                            }
                            else
                            {
                                iComboCounterPlayer2++;
                                fAIRightComboTimer = 0;
                            }
                        }
                        else
                        {
                            iComboCounterPlayer2++;
                            fAIRightComboTimer = 0;
                        }
                    }
                }
                else
                {
                    //Not Same Buttons
                    if ((fAIRightComboTimer / 1000) > fTimer)
                    {
                        if (iFailedButton == iComboCounterPlayer2)
                        {
                            if (bFail)
                            {
                                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_QteFalse);
                                iComboCounterPlayer2 = 0;
                                fAIRightComboTimer = 0;
                                bAIComboChanceGenerated = false;
                                bAIRightCombo = false;
                                AIFinisher(iGlobalVariable.GetGlobalVariable().fAIFinisherFailPercentSecond, iGlobalVariable.GetGlobalVariable().fAIFinisherTimer, iGlobalVariable.GetGlobalVariable().fAIFinisherSameButtonTimer, gameTime);
                                
                            }
                            else
                            {
                                iComboCounterPlayer2++;
                                fAIRightComboTimer = 0;
                            }
                        }
                        else
                        {
                            iComboCounterPlayer2++;
                            fAIRightComboTimer = 0;
                        }
                    }
                }
            }
            else
            {
                // Steps 0 and 3 always wait for the plain delay fTimer.
                if ((fAIRightComboTimer / 1000) > fTimer)
                {
                    if (iFailedButton == iComboCounterPlayer2)
                    {
                        if (bFail)
                        {
                            iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_QteFalse);
                            iComboCounterPlayer2 = 0;
                            fAIRightComboTimer = 0;
                            bAIComboChanceGenerated = false;
                            bAIRightCombo = false;
                            AIFinisher(iGlobalVariable.GetGlobalVariable().fAIFinisherFailPercentSecond, iGlobalVariable.GetGlobalVariable().fAIFinisherTimer, iGlobalVariable.GetGlobalVariable().fAIFinisherSameButtonTimer, gameTime);

                        }
                        else
                        {
                            iComboCounterPlayer2++;
                            fAIRightComboTimer = 0;
                        }
                    }
                    else
                    {
                        // Advancing from step 3 makes the counter 4, which UpdateSinglePlayer
                        // turns into the computer's point on the same call.
                        iComboCounterPlayer2++;
                        fAIRightComboTimer = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Runs the computer's combo for one frame. On the first call of a combo it rolls whether
        /// this attempt will contain a mistake, then hands the frame to AIButtonPress with that
        /// plan. Next(0, 100) gives 0 to 99, so a fail percent of 30 makes the 30 values 0 to 29
        /// plan a mistake. A percent of 0 never plans one and 100 always does.
        /// </summary>
        private void AIFinisher(float fFailPercent,float fTimer, float fTimerSameButton, GameTime gameTime)
        {
            if (!bAIComboChanceGenerated)
            {
                bAIComboChanceGenerated = true;
                int iRandomChance = randomCounter.Next(0, 100);
                if (iRandomChance < fFailPercent)
                {
                    // Picks the step, 0 to 3, at which the mistake will happen.
                    iFailButton = randomCounter.Next(0, 4);
                }
                else
                {
                    bAIRightCombo = true;
                }
            }
            if (!bAIRightCombo && bAIComboChanceGenerated)
            {
                // The step delays are read from the global fAIFinisherTimer and
                // fAIFinisherSameButtonTimer on every frame.
                AIButtonPress(gameTime, true, iFailButton, iGlobalVariable.GetGlobalVariable().fAIFinisherTimer, iGlobalVariable.GetGlobalVariable().fAIFinisherSameButtonTimer);
            }
            if (bAIRightCombo && bAIComboChanceGenerated)
            {
                AIButtonPress(gameTime, false, 0, iGlobalVariable.GetGlobalVariable().fAIFinisherTimer, iGlobalVariable.GetGlobalVariable().fAIFinisherSameButtonTimer);
            }
        }
        /// <summary>
        /// Puts both characters in their standing pose by character index (0 red, 1 blue, 2 green,
        /// 3 yellow) at Y 239. Player 1 is flipped horizontally. Player 2 takes the pose's own
        /// sprEffect, which is never assigned on the pose fields and so stays at its default, None.
        /// An index outside 0 to 3 leaves that player's previous GladiatorTexture in place.
        /// </summary>
        private void LoadStandTexture()
        {
            switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
            {
                case 0:
                   t2dPlayer1 = StandRot;
                   t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                    break;
                case 1:
                    t2dPlayer1 = StandBlue;
                    t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                    break;
                case 2:
                    t2dPlayer1 = StandGreen;
                    t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                    break;
                case 3:
                    t2dPlayer1 = StandYellow;
                    t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                    break;
            }
            switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
            {
                case 0:
                    t2dPlayer2 = StandRot;
                    break;
                case 1:
                    t2dPlayer2 = StandBlue;
                    break;
                case 2:
                    t2dPlayer2 = StandGreen;
                    break;
                case 3:
                    t2dPlayer2 = StandYellow;
                    break;
            }
            t2dPlayer1.iYAxis = 239;
            t2dPlayer2.iYAxis = 239;
        }
        /// <summary>
        /// Advances the one-player duel by a frame, with the computer playing side 2 through
        /// AIFinisher. Within a call, a pending hit animation returns early until its second is up,
        /// and the wall intro returns early until it is done. After that a combo is generated on a
        /// frame of its own, and later frames read input once the 0.4-second latency has passed. It
        /// returns 1 or 2 only after the winning hit animation has played out, and 0 otherwise.
        /// </summary>
        internal short UpdateSinglePlayer(GameTime gameTime, eController playerIndex1)
        {
            bActive = true;
            iSoundManager.GameIsRunning(false);
            fTriggerTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Player 1 has just scored. Player 1 punches from X 458 and the computer takes the
                // hit at X 1072, Y 286, for one second.
                if (bPlayer1Scored)
                {
                    fHitTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (!bHitVibration)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                        bHitVibration = true;
                    }
                    switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case 0:
                            t2dPlayer1 = PunchRed;
                            fPlayer1StandXAxis = 458;
                            t2dPlayer1.iYAxis = 239;
                            t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                        case 1:
                            t2dPlayer1 = PunchBlue;
                            fPlayer1StandXAxis = 458;
                            t2dPlayer1.iYAxis = 239;
                            t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                        case 2:
                            t2dPlayer1 = PunchGreen;
                            fPlayer1StandXAxis = 458;
                            t2dPlayer1.iYAxis = 239;
                            t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                        case 3:
                            t2dPlayer1 = PunchYellow;
                            fPlayer1StandXAxis = 458;
                            t2dPlayer1.iYAxis = 239;
                            t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                    }
                    switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case 0:
                            t2dPlayer2 = HitRed;
                            fPlayer2StandXAxis = 1072;
                            t2dPlayer2.iYAxis = 286;
                            t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                        case 1:
                            t2dPlayer2 = HitBlue;
                            fPlayer2StandXAxis = 1072;
                            t2dPlayer2.iYAxis = 286;
                            t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                        case 2:
                            t2dPlayer2 = HitGreen;
                            fPlayer2StandXAxis = 1072;
                            t2dPlayer2.iYAxis = 286;
                            t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                        case 3:
                            t2dPlayer2 = HitYellow;
                            fPlayer2StandXAxis = 1072;
                            t2dPlayer2.iYAxis = 286;
                            t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                            break;
                    }
                    // After the second is up, both characters stand again at their intro spots 115
                    // and 1057 and bLatency holds off input. A third point ends the match here,
                    // not on the frame it was scored.
                    if (fHitTimer > 1)
                    {
                        bHitVibration = false;
                        fHitTimer = 0.0f;
                        bPlayer2Scored = false;
                        bPlayer1Scored = false;
                        bComboGenerated = false;
                        LoadStandTexture();
                        fPlayer1StandXAxis = 115;
                        bLatency = true;
                        fPlayer2StandXAxis = 1057;
                        if (iResultPlayer1 == 3)
                        {
                            setValueBack();
                            return 1;
                        }
                    }
                    else 
                    {
                        return 0;
                    }
                }
                else if (bPlayer2Scored)
                {
                    fHitTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (!bHitVibration)
                    {
                        iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                        bHitVibration = true;
                    }
                    switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                    {
                        case 0:
                            t2dPlayer1 = HitRed;
                            fPlayer1StandXAxis = 99;
                            t2dPlayer1.iYAxis = 286;
                            break;
                        case 1:
                            t2dPlayer1 = HitBlue;
                            fPlayer1StandXAxis = 99;
                            t2dPlayer1.iYAxis = 286;
                            break;
                        case 2:
                            t2dPlayer1 = HitGreen;
                            fPlayer1StandXAxis = 99;
                            t2dPlayer1.iYAxis = 286;
                            break;
                        case 3:
                            t2dPlayer1 = HitYellow;
                            fPlayer1StandXAxis = 99;
                            t2dPlayer1.iYAxis = 286;
                            break;
                    }
                    switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                    {
                        case 0:
                            t2dPlayer2 = PunchRed;
                            fPlayer2StandXAxis = 730;
                            t2dPlayer2.iYAxis = 239;
                            break;
                        case 1:
                            t2dPlayer2 = PunchBlue;
                            fPlayer2StandXAxis = 730;
                            t2dPlayer2.iYAxis = 239;
                            break;
                        case 2:
                            t2dPlayer2 = PunchGreen;
                            fPlayer2StandXAxis = 730;
                            t2dPlayer2.iYAxis = 239;
                            break;
                        case 3:
                            t2dPlayer2 = PunchYellow;
                            fPlayer2StandXAxis = 730;
                            t2dPlayer2.iYAxis = 239;
                            break;
                    }
                    if (fHitTimer > 1)
                    {
                        bHitVibration = false;
                        LoadStandTexture();
                        fPlayer1StandXAxis = 115;
                        fPlayer2StandXAxis = 1057;
                        fHitTimer = 0.0f;
                        bComboGenerated = false;
                        bPlayer2Scored = false;
                        bPlayer1Scored = false;
                        bLatency = true;
                        if (iResultPlayer2 == 3)
                        {
                            setValueBack();
                            return 2;
                        }
                    }
                    else
                    {
                        return 0;
                    }
                }
                // Each call returns 0 while the intro is still moving. The frame it finishes on
                // falls through to the combo logic.
                if (!bCharAndPlayerShowed)
                {
                    if (moveWallAndPlayer(gameTime,playerIndex1,playerIndex1))
                    {
                        return 0;
                    }
                    bCharAndPlayerShowed = true;
                }
                // A new combo takes a whole frame, so no input is read on the frame it is
                // generated.
                if (!bComboGenerated)
                {
                    // The seed is this frame's real elapsed time in ticks, cast to int; a 16.7 ms
                    // frame gives 167,000.
                    randomCounter = new System.Random((int)gameTime.ElapsedRealTime.Ticks);
                    bComboGenerated = true;
                    GenerateCombo();
                }
                else 
                {
                    // Input waits 0.4 seconds after each hit animation, about 25 frames at 16 ms
                    // each.
                    if (bLatency)
                    {
                        fLatencyTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (fLatencyTimer > 0.4)
                        {
                            bLatency = false;
                            fLatencyTimer = 0.0f;
                        }
                    }
                    else
                    {
                        // Player 1's trigger presses go into a throwaway counter, since
                        // single-player has no trigger rounds.
                        int iTriggerDumb = 0;
                        CheckInput(playerIndex1, ref iComboCounterPlayer1, ref aIComboPlayer1,false,ref iTriggerDumb);
                        // A fresh combo uses fAIFinisherFailPercent for the computer's chance to
                        // fail. Only the retry after a mistake uses the second percentage.
                        AIFinisher(iGlobalVariable.GetGlobalVariable().fAIFinisherFailPercent, 1, 1,gameTime);
                    }
                   // Player 1 is checked first. If both sides complete on the same frame, player 1
                   // takes the point and the computer's progress is discarded.
                   if (iComboCounterPlayer1 == 4)
                    {
                        bPlayer1Scored = true;
                        iComboCounterPlayer1 = 0;
                        iComboCounterPlayer2 = 0;
                        bAIComboChanceGenerated = false;
                        bAIRightCombo = false;
                        bComboGenerated = false;
                        iComboCounterPlayer1 = 0;
                        iResultPlayer1++;
                    }
                    else if(iComboCounterPlayer2 == 4)
                    {
                        bPlayer2Scored = true;
                        iComboCounterPlayer1 = 0;
                        iComboCounterPlayer2 = 0;
                        bAIComboChanceGenerated = false;
                        bAIRightCombo = false;
                        bComboGenerated = false;
                        iComboCounterPlayer2 = 0;
                        iResultPlayer2++;
                    }
                    // The match does not end here. The scored flag starts the hit animation, and
                    // the branch at the top returns the winner once it is over.
                    if (iResultPlayer1 == 3)
                    {
                        bPlayer1Scored = true;
                    }
                    else if(iResultPlayer2 ==3)
                    {
                        bPlayer2Scored = true;
                    }
                }
                 // Single-player never plays trigger rounds. Clearing this flag makes Draw show
                 // the button combo instead of the trigger meter once the intro has finished.
                 bTriggerAction = false;
            return 0;
        }
        /// <summary>
        /// Plays the intro and reports whether it is still running: true while walls, players or
        /// title are moving, false on the frame the title lands. Each slide step needs more than
        /// 0.01 seconds, so with frames longer than 10 ms the slides move once per frame.
        /// </summary>
        private bool moveWallAndPlayer(GameTime gameTime,eController playerIndex1,eController playerIndex2)
        {
            // The door sound plays once per match; setValueBack clears the flag.
            if (!bPlayBackgroundSound)
            {
                bPlayBackgroundSound = true;
                iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_BackgroundDoorclose);
            }
                fScreenTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (fScreenTimer > 0.01)
                {
                    fScreenTimer = 0;
                    // Player 1 travels 875 px in steps of 8.82 and overshoots to about 122 on the
                    // 100th step; the next step snaps it to 115. By then the left wall has moved
                    // 1150 px from -1155 to -5 and is snapped to 0.
                    if (fPlayer1StandXAxis < 115)
                    {
                        fPlayer1StandXAxis += 8.82f;
                        fWallLeftXAxis += 11.5f;
                    }
                    else
                    {
                        fPlayer1StandXAxis = 115;
                        fWallLeftXAxis = 0;
                    }
                    // Player 2 reaches about 1055.6 after 98 steps, with the right wall near
                    // 839.1. The next step snaps them to 1057 and 840.
                    if (fPlayer2StandXAxis > 1057)
                    {
                        fPlayer2StandXAxis -= 8.82f;
                        fWallRightXAxis -= 11.03f;
                    }
                    else
                    {
                        fPlayer2StandXAxis = 1057;
                        fWallRightXAxis = 840;
                        iSoundManager.PlaySfx(AudioFile.SelbeNor_Background, false);
                    }
                }
                // Exact float comparison works here because these values are only reached through
                // the snaps above, which assign the constants directly.
                if (fPlayer2StandXAxis == 1057 && fPlayer1StandXAxis == 115)
                {
                    // fKickOffFontTimer is not reset, so once it passes 0.01 seconds the title
                    // drops 8.82 px every frame. Starting at -200, it passes 68 on the 31st frame
                    // and is clamped there.
                    fKickOffFontTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (fKickOffFontTimer > 0.01)
                    {
                        fKickOffFontYAxis += 8.82f;
                        if (fKickOffFontYAxis > 68)
                        {
                            fKickOffFontYAxis = 68;
                            return false;
                        }
                    }
                }
                return true;
        }
        /// <summary>
        /// Advances the two-controller duel by a frame and returns 0, or 1 or 2 for the side that
        /// has reached three points. Like UpdateSinglePlayer, it first plays any pending hit
        /// animation and then the wall intro. Unlike it, the match ends on the frame of the winning
        /// point, before the final hit is shown. A coin flip picks a trigger round or a combo round
        /// for each point.
        /// </summary>
        internal short Update(GameTime gameTime, eController playerIndex1, eController playerIndex2)
        {
            bActive = true;
            fTriggerTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            iSoundManager.GameIsRunning(false);
            // Same one-second hit animation as in single-player. The coin flip for the next round
            // was already cleared by the scoring code.
            if (bPlayer1Scored)
            {
                fHitTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (!bHitVibration)
                {
                    iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                    bHitVibration = true;
                }
                switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                {
                    case 0:
                        t2dPlayer1 = PunchRed;
                        fPlayer1StandXAxis = 458;
                        t2dPlayer1.iYAxis = 239;
                        t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                    case 1:
                        t2dPlayer1 = PunchBlue;
                        fPlayer1StandXAxis = 458;
                        t2dPlayer1.iYAxis = 239;
                        t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                    case 2:
                        t2dPlayer1 = PunchGreen;
                        fPlayer1StandXAxis = 458;
                        t2dPlayer1.iYAxis = 239;
                        t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                    case 3:
                        t2dPlayer1 = PunchYellow;
                        fPlayer1StandXAxis = 458;
                        t2dPlayer1.iYAxis = 239;
                        t2dPlayer1.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                }
                switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                {
                    case 0:
                        t2dPlayer2 = HitRed;
                        fPlayer2StandXAxis = 1072;
                        t2dPlayer2.iYAxis = 286;
                        t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                    case 1:
                        t2dPlayer2 = HitBlue;
                        fPlayer2StandXAxis = 1072;
                        t2dPlayer2.iYAxis = 286;
                        t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                    case 2:
                        t2dPlayer2 = HitGreen;
                        fPlayer2StandXAxis = 1072;
                        t2dPlayer2.iYAxis = 286;
                        t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                    case 3:
                        t2dPlayer2 = HitYellow;
                        fPlayer2StandXAxis = 1072;
                        t2dPlayer2.iYAxis = 286;
                        t2dPlayer2.sprEffect = SpriteEffects.FlipHorizontally;
                        break;
                }
                if (fHitTimer > 1)
                {
                    bHitVibration = false;
                    fHitTimer = 0.0f;
                    bPlayer2Scored = false;
                    bPlayer1Scored = false;
                    bComboGenerated = false;
                    LoadStandTexture();
                    fPlayer1StandXAxis = 115;
                    bLatency = true;
                    fPlayer2StandXAxis = 1057;
                }
                else
                {
                    return 0;
                }
            }
            else if (bPlayer2Scored)
            {
                fHitTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (!bHitVibration)
                {
                    iSoundManager.PlaySfxImmediate(AudioFile.Punch);
                    bHitVibration = true;
                }
                switch (iGlobalVariable.GetGlobalVariable().sPlayer1Char)
                {
                    case 0:
                        t2dPlayer1 = HitRed;
                        fPlayer1StandXAxis = 99;
                        t2dPlayer1.iYAxis = 286;
                        break;
                    case 1:
                        t2dPlayer1 = HitBlue;
                        fPlayer1StandXAxis = 99;
                        t2dPlayer1.iYAxis = 286;
                        break;
                    case 2:
                        t2dPlayer1 = HitGreen;
                        fPlayer1StandXAxis = 99;
                        t2dPlayer1.iYAxis = 286;
                        break;
                    case 3:
                        t2dPlayer1 = HitYellow;
                        fPlayer1StandXAxis = 99;
                        t2dPlayer1.iYAxis = 286;
                        break;
                }
                switch (iGlobalVariable.GetGlobalVariable().sPlayer2Char)
                {
                    case 0:
                        t2dPlayer2 = PunchRed;
                        fPlayer2StandXAxis = 730;
                        t2dPlayer2.iYAxis = 239;
                        break;
                    case 1:
                        t2dPlayer2 = PunchBlue;
                        fPlayer2StandXAxis = 730;
                        t2dPlayer2.iYAxis = 239;
                        break;
                    case 2:
                        t2dPlayer2 = PunchGreen;
                        fPlayer2StandXAxis = 730;
                        t2dPlayer2.iYAxis = 239;
                        break;
                    case 3:
                        t2dPlayer2 = PunchYellow;
                        fPlayer2StandXAxis = 730;
                        t2dPlayer2.iYAxis = 239;
                        break;
                }
                if (fHitTimer > 1)
                {
                    bHitVibration = false;
                    LoadStandTexture();
                    fPlayer1StandXAxis = 115;
                    fPlayer2StandXAxis = 1057;
                    fHitTimer = 0.0f;
                    bComboGenerated = false;
                    bPlayer2Scored = false;
                    bPlayer1Scored = false;
                    bLatency = true;
                }
                else
                {
                    return 0;
                }
            }
            if (!bCharAndPlayerShowed)
            {
                if (moveWallAndPlayer(gameTime, playerIndex1, playerIndex2))
                {
                    return 0;
                }
                bCharAndPlayerShowed = true;
            }
            // Next(0, 100) below 50 covers 50 of 100 outcomes, an even chance of a trigger round.
            // The chosen type stays until someone scores.
            if (!bGameDecision)
            {
                int iRandomNumber = randomCounter.Next(0, 100);
                if (iRandomNumber < 50)
                {
                    bTriggerAction = true;
                    bGameDecision = true;
                }
                else 
                {
                    bTriggerAction = false;
                    bGameDecision = true;
                }
            }
            // Trigger round: both controllers are read with bTriggerAction set, so only their
            // trigger presses count.
            if (bTriggerAction)
            {
                CheckInput(playerIndex1, ref iComboCounterPlayer1, ref aIComboPlayer1,bTriggerAction,ref iTriggerCounterPlayer1);
                CheckInput(playerIndex2, ref iComboCounterPlayer2, ref aIComboPlayer2,bTriggerAction,ref iTriggerCounterPlayer2);
                // Player 1 is tested first, so if both reach iTriggerCount on the same frame only
                // player 1 scores. A frame with both triggers set counts 2, so an iTriggerCount of
                // 20 can be reached in 10 such frames.
                if (iTriggerCounterPlayer1 >= iGlobalVariable.GetGlobalVariable().iTriggerCount || iTriggerCounterPlayer2 >= iGlobalVariable.GetGlobalVariable().iTriggerCount)
                {
                    if (iTriggerCounterPlayer1 >= iGlobalVariable.GetGlobalVariable().iTriggerCount)
                    {
                        // Clearing bGameDecision makes the next round flip again once the hit
                        // animation ends.
                        bGameDecision = false;
                        iTriggerCounterPlayer1 = 0;
                        iTriggerCounterPlayer2 = 0;
                        bPlayer1Scored = true;
                        iComboCounterPlayer1 = 0;
                        iComboCounterPlayer2 = 0;
                        bAIComboChanceGenerated = false;
                        bAIRightCombo = false;
                        iResultPlayer1++;
                    }
                    else if (iTriggerCounterPlayer2 >= iGlobalVariable.GetGlobalVariable().iTriggerCount)
                    {
                        bGameDecision = false;
                        iTriggerCounterPlayer1 = 0;
                        iTriggerCounterPlayer2 = 0;
                        bPlayer2Scored = true;
                        iComboCounterPlayer1 = 0;
                        iComboCounterPlayer2 = 0;
                        bAIComboChanceGenerated = false;
                        bAIRightCombo = false;
                        iResultPlayer2++;
                    }
                    // The win checks run at once, so the last point skips its hit animation.
                    // setValueBack also clears bActive, so Draw shows nothing afterwards.
                    if (iResultPlayer1 >= 3)
                    {
                        setValueBack();
                        return 1;
                    }
                    if (iResultPlayer2 >= 3)
                    {
                        setValueBack();
                        return 2;
                    }
                }
            }
            else if (!bComboGenerated)
            {
                // Reseeded from the frame's real elapsed ticks, the same way as in single-player.
                randomCounter = new System.Random((int)gameTime.ElapsedRealTime.Ticks);
                bComboGenerated = true;
                GenerateCombo();
            }
            else
            {
                // Both sides race through the same combo. Triggers pressed here still add to the
                // trigger counters, which each point clears.
                CheckInput(playerIndex1, ref iComboCounterPlayer1, ref aIComboPlayer1,false,ref iTriggerCounterPlayer1);
                CheckInput(playerIndex2, ref iComboCounterPlayer2, ref aIComboPlayer2,false,ref iTriggerCounterPlayer2);
                // As in the trigger round, player 1 has priority when both finish on the same
                // frame.
                if (iComboCounterPlayer1 == 4)
                {
                    iResultPlayer1++;
                    bComboGenerated = false;
                    bGameDecision = false;
                    iTriggerCounterPlayer1 = 0;
                    iTriggerCounterPlayer2 = 0;
                    bPlayer1Scored = true;
                    iComboCounterPlayer1 = 0;
                    iComboCounterPlayer2 = 0;
                    bAIComboChanceGenerated = false;
                    bAIRightCombo = false;
                }
                else if (iComboCounterPlayer2 == 4)
                {
                    iResultPlayer2++;
                    bComboGenerated = false;
                    bGameDecision = false;
                    iTriggerCounterPlayer1 = 0;
                    iTriggerCounterPlayer2 = 0;
                    bPlayer2Scored = true;
                    iComboCounterPlayer1 = 0;
                    iComboCounterPlayer2 = 0;
                    bAIComboChanceGenerated = false;
                    bAIRightCombo = false;
                }
                if (iResultPlayer1 >= 3)
                {
                    setValueBack();
                    return 1;
                }
                if (iResultPlayer2 >= 3)
                {
                    setValueBack();
                    return 2;
                }
            }
            return 0;
        }
        /// <summary>
        /// Draws the duel while bActive is set, in the order walls, title, round interface,
        /// characters. With SpriteSortMode.Deferred that order is the layering, so the characters
        /// cover everything drawn before them.
        /// </summary>
        internal void Draw()
        {
            if (bActive)
            {
                // First Draw of a match: plays Ingame_Finisher through PlaySfxWithoutCue and loads
                // the standing poses, which gives both characters a texture before they are first
                // drawn.
                if (bLoadPlayerCharDecision)
                {
                    bLoadPlayerCharDecision = false;
                    iSoundManager.GameIsRunning(false);
                    iSoundManager.PlaySfxWithoutCue(AudioFile.Ingame_Finisher);
                    LoadStandTexture();
                    t2dPlayer1.iYAxis = 239;
                    t2dPlayer2.iYAxis = 239;
                }
                // On the 640x576 setting the whole layout is scaled by 0.333, so the X of 1920
                // where player 2 starts maps to about 639.
                if (iGlobalVariable.GetGlobalVariable().IsResolution640x576)
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState, Matrix.CreateScale(0.333f, 0.333f, 1.0f));
                }
                else
                {
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.SaveState);
                }
                spriteBatch.Draw(t2DWallRight, new Vector2(fWallRightXAxis, 0), Color.White);
                spriteBatch.Draw(t2DWallLeft, new Vector2(fWallLeftXAxis, 0), Color.White);
                spriteBatch.Draw(t2DFinisherText, new Vector2(361, (int)fKickOffFontYAxis), Color.White);
                // Trigger meter: each marker rises 10 px per press from Y 702, so 20 presses put
                // it at 502. Player 1's marker at X 796 is flipped; player 2's at X 999 is not.
                if (bTriggerAction && bCharAndPlayerShowed)
                {
                    spriteBatch.Draw(t2DTrigger, new Rectangle(796, 702 - (iTriggerCounterPlayer1 * 10), t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    spriteBatch.Draw(t2DTrigger, new Rectangle(999, 702 - (iTriggerCounterPlayer2 * 10), t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    if (bTriggerAction)
                    {
                        spriteBatch.Draw(t2DFinisherBar, new Vector2(724, 328), Color.White);
                        // fTriggerTimer alternates the LT and RT pictures every quarter second.
                        // Below 0.25 it shows LT_0 with RT_1, otherwise LT_1 with RT_0, and past
                        // 0.5 it wraps to 0, giving a half-second cycle.
                        if (fTriggerTimer < 0.25)
                        {
                            spriteBatch.Draw(t2DLT1, new Vector2(715, 816), Color.White);
                            spriteBatch.Draw(t2DRT2, new Vector2(940, 821), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(t2DLT2, new Vector2(715, 816), Color.White);
                            spriteBatch.Draw(t2DRT1, new Vector2(940, 821), Color.White);
                            if (fTriggerTimer > 0.5)
                                fTriggerTimer = 0.0f;
                        }
                    }
                }
                else if (bCharAndPlayerShowed)
                {
                    // Step markers sit at Y 320 + 115 × counter, so a counter of 2 puts them at
                    // 550, beside the third button.
                    if (iComboCounterPlayer1 == 0)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(796, 320, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    if (iComboCounterPlayer1 == 1)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(796, 435, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    if (iComboCounterPlayer1 == 2)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(796, 550, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    if (iComboCounterPlayer1 == 3)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(796, 665, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0f);
                    if (iComboCounterPlayer2 == 0)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(999, 320, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    if (iComboCounterPlayer2 == 1)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(999, 435, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    if (iComboCounterPlayer2 == 2)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(999, 550, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    if (iComboCounterPlayer2 == 3)
                        spriteBatch.Draw(t2DTrigger, new Rectangle(999, 665, t2DTrigger.Width, t2DTrigger.Height), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
                    // The buttons are drawn once, in a column at X 913 and Y 346, 461, 576 and
                    // 691, from player 1's array, which both sides share. They are hidden during a
                    // hit animation.
                    for (int i = 0; i < 4; i++)
                    {
                        int iYBuffer = 115 * i;
                        if (!bPlayer1Scored && !bPlayer2Scored)
                        {
                            switch (aIComboPlayer1[i])
                            {
                                case 0:
                                    spriteBatch.Draw(t2DAButton, new Vector2(913, 346 + iYBuffer), Color.White);
                                    break;
                                case 1:
                                    spriteBatch.Draw(t2DXButton, new Vector2(913, 346 + iYBuffer), Color.White);
                                    break;
                                case 2:
                                    spriteBatch.Draw(t2DYButton, new Vector2(913, 346 + iYBuffer), Color.White);
                                    break;
                                case 3:
                                    spriteBatch.Draw(t2DBButton, new Vector2(913, 346 + iYBuffer), Color.White);
                                    break;
                            }
                        }
                    }
                }
                // Characters are drawn at their texture's own size, using the flip and Y stored in
                // the t2dPlayer1 and t2dPlayer2 copies rather than in the pose fields.
                spriteBatch.Draw(t2dPlayer1.t2dTexture, new Rectangle((int)fPlayer1StandXAxis, t2dPlayer1.iYAxis, t2dPlayer1.t2dTexture.Width, t2dPlayer1.t2dTexture.Height), null, Color.White, 0f, Vector2.Zero, t2dPlayer1.sprEffect, 0f);
                spriteBatch.Draw(t2dPlayer2.t2dTexture, new Rectangle((int)fPlayer2StandXAxis, t2dPlayer2.iYAxis, t2dPlayer2.t2dTexture.Width, t2dPlayer2.t2dTexture.Height), null, Color.White, 0f, Vector2.Zero, t2dPlayer2.sprEffect, 0f);
                spriteBatch.End();
                
            }
        }
    }
}
