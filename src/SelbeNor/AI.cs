/*
 * Runs a computer-controlled gladiator against a human player, one frame at a time. Each frame the
 * owner sets GameTime and then calls Think with the human player, the ball, the laser target and a
 * pending enemy item code. Think keeps those references in fields for the private helpers. It then
 * acts on who holds the ball: with the human holding it, the AI walks back to a randomized middle
 * point; with nobody holding it, TranslateAIXButton or TranslateAIAYButton tracks the flying ball;
 * with the AI holding it, the AI shoots through NormalShoot and AIShoot. Many flags and timers
 * persist across frames, and a change in either player's health resets the rally state. Speeds
 * come from the shared global variable service, and the shock debuff temporarily rewrites the
 * shared fPlayer2Speed.
 */
using System;
using Microsoft.Xna.Framework;
using SelbeNor.Interace;
using SelbeNor.Entity;
using SelbeNor.Audio;
using SelbeNor.Main;
using BravoRio.Engine.Generals;

namespace SelbeNor
{
    /// <summary>
    /// Holds the AI gladiator together with every timer, flag and target that its per-frame
    /// decisions carry from one frame to the next.
    /// </summary>
    public class AI
    {
        /// <summary>
        /// Horizontal limit on either side: movement, sampled targets and predicted end positions
        /// are clamped to plus or minus this value, and the AI starts at Z = -fWallBound.
        /// </summary>
        private const float fWallBound = 150.0f;
        /// <summary>
        /// Derived from the wall bound, so its value is 150 + 28 = 178.
        /// </summary>
        private const float fTankBound = fWallBound + 28.0f;

        private Microsoft.Xna.Framework.Game game;
        private Microsoft.Xna.Framework.GameTime gameTime;
        /// <summary>
        /// Created lazily by the GameTime setter, so GameTime must be set before the first Think or
        /// NormalShoot call, which both draw from it.
        /// </summary>
        private Random randomGenerator;
        /// <summary>
        /// Redrawn from 0, 1 or 2 each time GameTime is set.
        /// </summary>
        private int iRandomNumer;
        private ISoundManager iSoundManager;
        private IGlobalVariable iGlobalVariable;

        /// <summary>
        /// The AI-controlled gladiator, built and placed in the constructor; Think, the shot code
        /// and the movement helpers all move it.
        /// </summary>
        public Gladiator CAiPlayer;

        /// <summary>
        /// Seconds of the last frame, cached by the GameTime setter; every movement step is a speed
        /// multiplied by this value.
        /// </summary>
        private float elapsed;

        /// <summary>
        /// When true, the next tracking call computes a fresh iBallEndPosition. It is set back to
        /// true on each AI shot and while the human holds the ball.
        /// </summary>
        private bool bSetBallEndPosition  = true;
        private bool bTranslateToMiddle   = false;
        /// <summary>
        /// Seconds spent tracking the current ball; tracking movement starts only once it passes
        /// the global fAILatencyTimer, which acts as a reaction delay.
        /// </summary>
        private float fAILatencyTimer     = 0.0f;
        /// <summary>
        /// Seconds since the AI started following the human's laser; the laser sample freezes once
        /// this passes fAILaserLatencyTimer.
        /// </summary>
        private float fAILatencyLaserTimer = 0.0f;
        /// <summary>
        /// Stays true after the human uses Laser or Teleport, so Think keeps reacting after the
        /// player's own item flag clears.
        /// </summary>
        private bool bPlayerActivateItem  = false;
        /// <summary>
        /// Becomes true once the ball's X equals -fWallBound exactly; from then on the teleport
        /// reaction walks to fTeleportEndPosition instead of tracking.
        /// </summary>
        private bool bCheckTeleport       = false;
        private bool bSetTeleportCoord    = true;
        /// <summary>
        /// Target X for the teleport reaction: the ball's Z coordinate at the moment of capture,
        /// shifted randomly by up to fAIInaccuracy.
        /// </summary>
        private float fTeleportEndPosition;
        /// <summary>
        /// Predicted X at which the AI waits for the ball, stored as an int and clamped to plus or
        /// minus fWallBound.
        /// </summary>
        private int iBallEndPosition;

        private Gladiator CPlayer;
        private Ball CBall;
        /// <summary>
        /// Laser target X sampled each frame while the laser latency runs, clamped to the walls;
        /// the AI follows its changes and then walks to it.
        /// </summary>
        private float fOldLaserTargetPosition = 0;
        /// <summary>
        /// Ball X from the previous frame during the shock reaction, used to mirror the ball's
        /// sideways motion.
        /// </summary>
        private float fOldShockPosition = 0;

        /// <summary>
        /// Flight direction chosen by the last AI shot. The value 9 matches none of 0, 4 or 5, so
        /// the first shot after a reset never counts as a repeat.
        /// </summary>
        private short sLastDirection     = 9;
        private bool bAIShoot            = false;
        /// <summary>
        /// Drawn from -1 to 99 while the human holds the ball; NormalShoot takes the immediate
        /// perfect-hit path only when this is not above fAIPerfectHitPercent.
        /// </summary>
        private float fPerfectHitRandomNumber = 0.0f;
        /// <summary>
        /// Seconds the AI has held the ball on the normal path; it shoots once this passes
        /// fPerfectHitLatency.
        /// </summary>
        private float fPerfectHitHoldTimer = 0.0f;
        /// <summary>
        /// Health values seen on the previous frame; any difference tells Think that a point has
        /// ended.
        /// </summary>
        private float fPlayerLastHealth  = 10;
        private float fAIPlayerLastHealth = 10;
        /// <summary>
        /// Seconds since the last point ended; NormalShoot does nothing until this passes
        /// fAIStartGameLatency.
        /// </summary>
        private float fStartTimeLatency  = 0;

        /// <summary>
        /// 0 walks toward positive X and 1 toward negative X during the random walk while holding
        /// the ball.
        /// </summary>
        private short sAIRandomWalkDirection = 0;
        private float fAIRandomWalkTimer     = 0;
        private bool bSetAIRandomWalkDirection = true;
        /// <summary>
        /// X the AI returns to, redrawn on every health change from minus fAIMiddlePointInacccuracy
        /// up to, but not including, plus that value.
        /// </summary>
        private float fAIMiddlePoint = 0;
        private float fAIMiddlePointLatencyTimer = 0;

        /// <summary>
        /// Sweep direction of the AI-steered laser target: false sweeps left toward -fWallBound,
        /// true sweeps right.
        /// </summary>
        private bool bChangeLaserTargetDirection   = false;
        /// <summary>
        /// Set once the AI stands exactly on fAIMiddlePoint during the human's shock; only then
        /// does it start mirroring the ball.
        /// </summary>
        private bool bActivateShockMovement        = false;
        private bool bAIStartPowerBarLock          = false;

        /// <summary>
        /// Shock debuff state: a flag, the seconds elapsed, and the speed to restore when the
        /// debuff ends.
        /// </summary>
        private bool bShockDebuffActivated         = false;
        private float fShockDebuffTimer            = 0.0f;
        private float fOriginalSpeed;

        /// <summary>
        /// Remembers "Laser" so the laser reaction continues while the laser target fires at the
        /// human after the human's item name has changed.
        /// </summary>
        private String strItemName = "";

        /// <summary>
        /// Must be set every frame before Think. It seeds the random generator once from the real
        /// elapsed ticks, draws iRandomNumer and caches elapsed.
        /// </summary>
        public GameTime GameTime
        {
            set
            {
                gameTime = value;
                if (randomGenerator == null)
                {
                    randomGenerator = new Random((int)gameTime.ElapsedRealTime.Ticks);
                }
                iRandomNumer = randomGenerator.Next(3);
                elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        private bool bShockLegLeft = true;

        /// <summary>
        /// Requires ISoundManager and IGlobalVariable to be registered as game services. It builds
        /// the AI gladiator at X 0 and Z -fWallBound and loads its animation with the argument 2.
        /// </summary>
        public AI(ref Microsoft.Xna.Framework.Game game)
        {
            this.game = game;
            iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            CAiPlayer = new Gladiator(game);
            CAiPlayer.model = iGlobalVariable.GetContentManager().GLADIATOR;
            CAiPlayer.rotation = new Vector3(0f, 0f, 0f);
            CAiPlayer.position = new Vector3(0, 0, -fWallBound);
            CAiPlayer.scale = 1.0f;
            CAiPlayer.Name = "AI";
            CAiPlayer.Animation.LoadAnimation(CAiPlayer.model, 2, ref game);
        }

        /// <summary>
        /// Fires when the ball's bounding sphere touches Player's box. Player takes the ball;
        /// Player2 loses the ball and all item state; the ball stops flying and its wall-hit flag
        /// clears.
        /// </summary>
        public void CollisionCheckBallTeleportSinglePlayer(ref Gladiator Player, ref Gladiator Player2, ref Ball Ball)
        {
            if (Ball.boundingSphere.Intersects(Player.boundingBox))
            {
                iSoundManager.PlaySfx(AudioFile.SelbeNor_Annahme, false);

                Player.bBallAttached = true;
                Player2.bBallAttached = false;
                Player2.bItemActivate = false;
                Player2.strItemName = "";
                Player2.bItemCollected = false;
                Ball.bIsFlying = false;
                Ball.bHitTheWall = false;
            }
        }

        /// <summary>
        /// Releases the ball and resets all per-rally tracking state, so the next tracking call
        /// recomputes its targets and timers. The new flight direction depends on the human's X and
        /// alternates so that the same direction is not chosen twice in a row.
        /// </summary>
        private void AIShoot(ref Gladiator Player1)
        {
            CBall.bIsFlying = true;
            bAIShoot = true;
            CAiPlayer.bBallAttached = false;
            bSetBallEndPosition = true;
            fAILatencyTimer = 0;
            fAILatencyLaserTimer = 0;
            bPlayerActivateItem = false;
            bCheckTeleport = false;
            bSetTeleportCoord = true;
            fAIMiddlePointLatencyTimer = 0;

            float fPlayerX = CPlayer.position.X;
            float fAIX = CAiPlayer.position.X;

            // Example: the human at X -80 with a last direction of 0 gives direction 4, and the
            // next shot from the same spot gives 0. At exactly -50 or 50 no branch matches, so
            // both the ball's direction and sLastDirection keep their old values.
            if (fPlayerX < -50.0f)
            {
                if (sLastDirection == 0)
                {
                    CBall.sFlightDirection = 4;
                    sLastDirection = 4;
                }
                else
                {
                    CBall.sFlightDirection = 0;
                    sLastDirection = 0;
                }
            }
            else if (fPlayerX > -50.0f && fPlayerX < 50.0f)
            {
                if (sLastDirection == 4)
                {
                    CBall.sFlightDirection = 0;
                    sLastDirection = 0;
                }
                else
                {
                    CBall.sFlightDirection = 4;
                    sLastDirection = 4;
                }
            }
            else if (fPlayerX > 50.0f)
            {
                if (sLastDirection == 5)
                {
                    CBall.sFlightDirection = 0;
                    sLastDirection = 0;
                }
                else
                {
                    CBall.sFlightDirection = 5;
                    sLastDirection = 5;
                }
            }
        }

        /// <summary>
        /// Called every frame while the AI holds a resting ball. After the start latency, a drawn
        /// number above fAIPerfectHitPercent leads to the normal path: the AI random-walks for
        /// fPerfectHitLatency seconds and then shoots, spending one power-bar point. Otherwise it
        /// shoots at once as a perfect hit. Example: with a percent of 30, a draw of 45 takes the
        /// normal path and a draw of 12 the perfect hit.
        /// </summary>
        public void NormalShoot(ref short sEnemyActivateItem)
        {
            fStartTimeLatency += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (fStartTimeLatency > iGlobalVariable.GetGlobalVariable().fAIStartGameLatency)
            {
                if (fPerfectHitRandomNumber > iGlobalVariable.GetGlobalVariable().fAIPerfectHitPercent)
                {
                    fPerfectHitHoldTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (fPerfectHitHoldTimer > iGlobalVariable.GetGlobalVariable().fPerfectHitLatency)
                    {
                        if (CAiPlayer.sPowerBar > 0)
                        {
                            CAiPlayer.sPowerBar -= 1;
                        }
                        iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Abschuss);
                        CAiPlayer.Animation.StartAnimation(AnimationType.Shoot);
                        AIShoot(ref CPlayer);
                    }
                    else //Walk random between the middle around
                    {
                        // Resets the middle-point delay, so that after the shot the return to the
                        // middle waits its full latency again.
                        fAIMiddlePointLatencyTimer = 0;
                        fAIRandomWalkTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        // Redraws the walk direction every quarter of fPerfectHitLatency; no
                        // movement happens on the frame of a redraw.
                        if (fAIRandomWalkTimer > iGlobalVariable.GetGlobalVariable().fPerfectHitLatency / 4)
                        {
                            bSetAIRandomWalkDirection = true;
                        }

                        if (bSetAIRandomWalkDirection == true)
                        {
                            bSetAIRandomWalkDirection = false;
                            fAIRandomWalkTimer = 0;
                            // Next(-1, 2) yields -1, 0 or 1, and only 0 selects direction 0, so
                            // direction 1 is twice as likely.
                            if (randomGenerator.Next(-1, 2) == 0)
                            {
                                sAIRandomWalkDirection = 0;
                            }
                            else
                            {
                                sAIRandomWalkDirection = 1;
                            }
                        }
                        else if (sAIRandomWalkDirection == 0)
                        {
                            // The ball moves by the same step as the AI so that it stays with the
                            // carrier. Reaching the wall forces a redraw on the next frame.
                            if (CAiPlayer.position.X < fWallBound)
                            {
                                CAiPlayer.Animation.StartAnimation(AnimationType.WalkLeft);
                                CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                                CBall.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                            }
                            else
                            {
                                bSetAIRandomWalkDirection = true;
                                fAIRandomWalkTimer = 0;
                            }
                        }
                        else
                        {
                            if (CAiPlayer.position.X > -fWallBound)
                            {
                                CAiPlayer.Animation.StartAnimation(AnimationType.WalkRight);
                                CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                                CBall.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                            }
                            else
                            {
                                bSetAIRandomWalkDirection = true;
                                fAIRandomWalkTimer = 0;
                            }
                        }

                    }
                    // The enemy item code is passed by ref and cleared after it is applied, so
                    // each code takes effect once; codes apply only on the normal path.
                    if (sEnemyActivateItem != 0)
                    {
                        switch (sEnemyActivateItem)
                        {
                            case 2:
                                // The speed is saved before it is divided so that Think() can
                                // restore it when the debuff time runs out; a second shock during
                                // the debuff keeps the speed saved by the first.
                                if (!bShockDebuffActivated)
                                    fOriginalSpeed = iGlobalVariable.GetGlobalVariable().fPlayer2Speed;
                                bShockDebuffActivated = true;
                                // Example: with a speed of 200 and fPlayerReduceSpeed of 2 the
                                // speed becomes 100; a second shock during the debuff divides
                                // again, to 50.
                                iGlobalVariable.GetGlobalVariable().fPlayer2Speed /= iGlobalVariable.GetGlobalVariable().fPlayerReduceSpeed;
                                break;
                            // Code 3 empties the AI power bar.
                            case 3:
                                CAiPlayer.sPowerBar = 0;
                                break;
                            default:
                                break;
                        }
                        sEnemyActivateItem = 0;
                    }
                }
                else
                {
                    // Perfect hit: the AI shoots on this same frame. The power bar grows by one up
                    // to 6, and below 6 any pending enemy item is discarded.
                    fPerfectHitHoldTimer = 0;
                    AIShoot(ref CPlayer);
                    iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_PerfAnnahme);
                    if (CAiPlayer.sPowerBar < 6)
                    {
                        CAiPlayer.Animation.StartAnimation(AnimationType.PerfectHit);
                        CAiPlayer.sPowerBar += 1;
                        sEnemyActivateItem = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame entry point. The steps run in this order: debuff expiry, laser steering, rally
        /// reset on a health change, a branch on who holds the ball, and finally the reaction to
        /// the human's item.
        /// </summary>
        internal void Think(ref Gladiator CPlayer1, ref Ball Ball, ref LaserTarget CLaserTarget, ref short sEnemyActivateItem)
        {
            // Stored for AIShoot and the movement helpers, which read CPlayer and CBall instead of
            // taking parameters.
            CPlayer = CPlayer1;
            CBall = Ball;

            if (bShockDebuffActivated)
            {
                fShockDebuffTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Restores the speed saved when the first shock landed, and rearms the debuff for
                // the next shock.
                if (fShockDebuffTimer > iGlobalVariable.GetGlobalVariable().fShockDebuffTime)
                {
                    fShockDebuffTimer = 0;
                    iGlobalVariable.GetGlobalVariable().fPlayer2Speed = fOriginalSpeed;
                    bShockDebuffActivated = false;
                }
            }

            // While the AI steers the laser target, a millisecond timer runs. Once it passes
            // sLaserTargetActiveTarget seconds, the AI's item state clears, bShootPlayer2 is set
            // and the sweep resets.
            if (CAiPlayer.bBlockControllLaser)
            {
                CLaserTarget.iLaserTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (CLaserTarget.iLaserTimer / 1000f > iGlobalVariable.GetGlobalVariable().sLaserTargetActiveTarget)
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_Laser, false);
                    CAiPlayer.bBlockControllLaser = false;
                    CAiPlayer.bItemActivate = false;
                    CAiPlayer.strItemName = "";
                    CLaserTarget.bShootPlayer2 = true;
                    bChangeLaserTargetDirection = false;
                    CLaserTarget.iLaserTimer = 0;
                }
                else
                {
                    iSoundManager.PlaySfx(AudioFile.SelbeNor_LaserTarget, false);

                    float fAIX         = CLaserTarget.position.X;
                    float fPlayerX     = CPlayer1.position.X;
                    float fDifference;

                    // fDifference is the target's distance from the centre minus the human's
                    // distance from the centre on the same side, and their sum on opposite sides.
                    // Example: target -30 and human -80 give 30 - 80 = -50; target 40 and human
                    // -60 give 100.
                    if (fAIX < 0 && fPlayerX < 0)
                    {
                        fAIX *= -1;
                        fPlayerX *= -1;
                        fDifference = fAIX - fPlayerX;
                    }
                    else if (fAIX > 0 && fPlayerX > 0)
                    {
                        fDifference = fAIX - fPlayerX;
                    }
                    else
                    {
                        if(fAIX < 0)
                        {
                            fAIX *= -1;
                        }
                        if (fPlayerX < 0)
                        {
                            fPlayerX *= -1;
                        }
                        fDifference = fAIX + fPlayerX;
                    }

                    // Below fAILaserTargetDiff the target sweeps from wall to wall, reversing at
                    // each wall; otherwise the sweep resets to head left first.
                    if (fDifference < iGlobalVariable.GetGlobalVariable().fAILaserTargetDiff)
                    {
                        if (!bChangeLaserTargetDirection)
                        {
                            iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.LEFT);
                            if (CLaserTarget.position.X <= -fWallBound)
                            {
                                bChangeLaserTargetDirection = true;
                            }
                        }
                        else
                        {
                            iGlobalVariable.getLogic().TranslateLaserTarget(ref CLaserTarget, (int)TranslateTypeLaser.RIGHT);
                            if (CLaserTarget.position.X >= fWallBound)
                            {
                                bChangeLaserTargetDirection = false;
                            }
                        }
                    }
                    else
                    {
                        bChangeLaserTargetDirection = false;
                    }
                }
            }

            // A health change means a point ended. The shot alternation, start latency, middle
            // point and shock state are all reset for the next rally.
            if (CPlayer1.sHealth != fPlayerLastHealth || CAiPlayer.sHealth != fAIPlayerLastHealth)
            {
                sLastDirection = 9;
                fStartTimeLatency = 0;
                fAIMiddlePoint = randomGenerator.Next((int)(iGlobalVariable.GetGlobalVariable().fAIMiddlePointInacccuracy*-1), (int)iGlobalVariable.GetGlobalVariable().fAIMiddlePointInacccuracy);
                fAIMiddlePointLatencyTimer = 0;
                bAIShoot = false;
                bActivateShockMovement = false;
                bAIStartPowerBarLock = false;
            }
            // Stored after the comparison, so the reset fires on exactly one frame per health
            // change.
            fAIPlayerLastHealth = CAiPlayer.sHealth;
            fPlayerLastHealth = CPlayer1.sHealth;

            // The human holds the ball and is not using an item. The AI heads to the middle,
            // rearms all tracking and teleport state, and draws the perfect-hit number for its
            // next possession.
            if (!CAiPlayer.bBallAttached && CPlayer1.bBallAttached && !CBall.bIsFlying && !CPlayer1.bItemActivate)
            {
                TranslateAIToMiddle();
                bSetBallEndPosition = true;
                fAILatencyTimer = 0;
                fAILatencyLaserTimer = 0;
                bPlayerActivateItem = false;
                bCheckTeleport = false;
                bSetTeleportCoord = true;
                bActivateShockMovement = false;
                fPerfectHitRandomNumber = randomGenerator.Next(-1, 100);
                fPerfectHitHoldTimer = 0;
            }
            else if (!CAiPlayer.bBallAttached && !CPlayer1.bBallAttached)
            {
                fPerfectHitHoldTimer = 0;

                if (CBall.sFlightDirection == 1)
                {
                    TranslateAIXButton();
                    fAIMiddlePointLatencyTimer = 0;
                }
                else if (CBall.sFlightDirection == 2)
                {
                    TranslateAIAYButton();
                    fAIMiddlePointLatencyTimer = 0;
                }
                else if (CBall.sFlightDirection == 3)
                {
                    TranslateAIAYButton();
                    fAIMiddlePointLatencyTimer = 0;
                }
                else if (!CLaserTarget.bShootPlayer1)
                {
                    if(!CPlayer.bItemActivate)
                    {
                         TranslateAIToMiddle();
                    }
                }

                // Refreshed after any movement so collision checks this frame use the new
                // positions.
                CAiPlayer.UpdateBoundingBox();
                CBall.UpdateBoundingBox();
            }
            else if (CAiPlayer.bBallAttached && !CAiPlayer.bBlockControllLaser)
            {
                if (CBall.bIsFlying == false  && !CLaserTarget.bShootPlayer2)
                {
                    if (CAiPlayer.bItemCollected)
                    {
                        // Next(-1, 101) yields -1 to 100, and 71 of those 102 values fall below
                        // 70, so a collected item is used about 70 percent of the time and a
                        // normal shot is taken otherwise.
                        if (randomGenerator.Next(-1, 101) < 70)
                        {
                            // Using an item clears ball attachment and the collected flag. An item
                            // name other than these three does nothing this frame, and the roll
                            // repeats on the next frame.
                            if (CAiPlayer.strItemName == "Teleport")
                            {
                                CAiPlayer.bItemActivate = true;
                                CAiPlayer.bBallAttached = false;
                                CAiPlayer.bItemCollected = false;
                                CAiPlayer.strItemName = "Teleport";
                                fAIMiddlePointLatencyTimer = 0;
                            }
                            if (CAiPlayer.strItemName == "Shock")
                            {
                                CAiPlayer.bItemActivate = true;
                                CAiPlayer.bBallAttached = false;
                                CAiPlayer.bItemCollected = false;
                                CAiPlayer.strItemName = "Shock";
                                fAIMiddlePointLatencyTimer = 0;
                            }
                            else if (CAiPlayer.strItemName == "Laser")
                            {
                                CAiPlayer.bItemActivate = true;
                                CAiPlayer.bBallAttached = false;
                                CAiPlayer.bItemCollected = false;
                                CAiPlayer.strItemName = "Laser";
                                fAIMiddlePointLatencyTimer = 0;
                            }
                        }
                        else
                        {
                            NormalShoot(ref sEnemyActivateItem);
                        }
                    }
                    else
                    {
                        NormalShoot(ref sEnemyActivateItem);
                    } 
                }
            }
            // Reacts to the human's item, checking Laser first, then Teleport, then Shock.
            if (CPlayer1.bItemActivate || bPlayerActivateItem || CLaserTarget.bShootPlayer1)
            {
                if (CPlayer1.strItemName == "Laser" || (strItemName == "Laser" && CLaserTarget.bShootPlayer1))
                {
                    strItemName = "Laser";
                    bPlayerActivateItem = true;
                    fAILatencyLaserTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // While the sample is live, the AI moves in whichever direction the laser
                    // target moved since the last sample, staying inside the walls. When the
                    // target matches the sample, the AI steps toward the sampled X.
                    if (fOldLaserTargetPosition < CLaserTarget.position.X)
                    {
                        if (CAiPlayer.position.X < fWallBound)
                        {
                            CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                        }
                    }
                    else if (fOldLaserTargetPosition > CLaserTarget.position.X)
                    {
                        if (CAiPlayer.position.X > -fWallBound)
                        {
                            CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                        }
                    }
                    else
                    {
                        if (fOldLaserTargetPosition == CLaserTarget.position.X)
                        {
                            if (fOldLaserTargetPosition < CAiPlayer.position.X)
                            {
                                float fPlus = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                                if (fPlus > fOldLaserTargetPosition)
                                {
                                    if (CAiPlayer.position.X > -fWallBound)
                                    {
                                        CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                                    }
                                }
                                else
                                {
                                    CAiPlayer.position.X = fOldLaserTargetPosition;
                                }
                            }
                            else
                            {
                                float fMinus = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                                if (fMinus < fOldLaserTargetPosition)
                                {
                                    if (CAiPlayer.position.X < fWallBound)
                                    {
                                        CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                                    }
                                }
                                else
                                {
                                    CAiPlayer.position.X = fOldLaserTargetPosition;
                                }
                            }
                        }
                    }

                    // The sample updates only during the laser latency and then freezes, so the AI
                    // ends up walking to where the target was when its reaction window closed.
                    if (fAILatencyLaserTimer < iGlobalVariable.GetGlobalVariable().fAILaserLatencyTimer)
                    {
                        fOldLaserTargetPosition = CLaserTarget.position.X;

                        if (fOldLaserTargetPosition > fWallBound)
                        {
                            fOldLaserTargetPosition = fWallBound;
                        }

                        if (fOldLaserTargetPosition < -fWallBound)
                        {
                            fOldLaserTargetPosition = -fWallBound;
                        }
                    }
                }
                else if (CPlayer1.strItemName == "Teleport" || strItemName == "Teleport")
                {
                    // Until the ball reaches -fWallBound the AI tracks it like a direction 2 shot.
                    // After that it picks one randomized target from the ball's Z and walks its
                    // own X to it.
                    bPlayerActivateItem = true;

                    if (CBall.position.X == -fWallBound)
                    {
                        bCheckTeleport = true;
                    }

                    if(!bCheckTeleport)
                    {
                        TranslateAIAYButton();
                    }
                    else
                    {
                        if(bSetTeleportCoord)
                        {
                            bSetTeleportCoord = false;
                            fTeleportEndPosition = CBall.position.Z;
                            fTeleportEndPosition = randomGenerator.Next((int)(fTeleportEndPosition - iGlobalVariable.GetGlobalVariable().fAIInaccuracy), (int)(fTeleportEndPosition + iGlobalVariable.GetGlobalVariable().fAIInaccuracy));
                        }
                        else
                        {
                            // The AI walks at fPlayer2Speed toward the teleport target. Below the
                            // target, a step that would reach it places the AI exactly on it with
                            // the idle animation.
                            if (CAiPlayer.position.X != fTeleportEndPosition)
                            {
                                if (CAiPlayer.position.X < fTeleportEndPosition)
                                {
                                    float fAIX;
                                    fAIX = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                                    if (fAIX < fTeleportEndPosition)
                                    {
                                        CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                                    }
                                    else
                                    {
                                        CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                                        CAiPlayer.position.X = fTeleportEndPosition;
                                    }
                                }
                                else if(CAiPlayer.position.X > fTeleportEndPosition)
                                {
                                    float fAIX;
                                    fAIX = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                                    if (fAIX > fTeleportEndPosition)
                                    {
                                        CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                                    }
                                    else
                                    {
                                        CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                                        CAiPlayer.position.X = fTeleportEndPosition;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (CPlayer1.strItemName == "Shock")
                {
                    if (CAiPlayer.position.X != fAIMiddlePoint  && !bActivateShockMovement)
                    {
                        TranslateAIToMiddle();
                    }
                    else
                    {
                        bActivateShockMovement = true;
                    }
                    // While the ball's Z is beyond fAIBoundary, the AI copies the direction of the
                    // ball's X change since the previous frame, staying inside the walls.
                    if (bActivateShockMovement && CBall.position.Z > iGlobalVariable.GetGlobalVariable().fAIBoundary)
                    {
                        if (fOldShockPosition < CBall.position.X)
                        {
                            if (CAiPlayer.position.X < fWallBound)
                            {
                                CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                            }
                        }
                        else if (fOldShockPosition > CBall.position.X)
                        {
                            if (CAiPlayer.position.X > -fWallBound)
                            {
                                CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                            }
                        }

                        fOldShockPosition = CBall.position.X;
                    }
                }
            }
        }

        /// <summary>
        /// bShockLegLeft keeps the ball's sideways leg between frames: true while it heads for the
        /// -fWallBound wall. Because it is a field, it carries over from one shock shot to the
        /// next.
        /// </summary>
        public void TranslateShock(ref Ball Ball, short sDirection)
        {
            float fDegreeWinkel = iGlobalVariable.GetGlobalVariable().fShockWinkel;
            System.Math.Sin(MathHelper.ToRadians(fDegreeWinkel));
            System.Math.Cos(MathHelper.ToRadians(fDegreeWinkel));
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Only case 0 is handled; any other direction leaves the ball untouched. The method
            // changes only Z and reads X to choose the leg; on the frame a wall is reached, the
            // leg flips and Z does not move.
            switch (sDirection)
            {
                case 0: //AY Shoot
                    if (bShockLegLeft)
                    {
                        if (Ball.position.X > -fWallBound)
                        {
                            Ball.position.Z -= iGlobalVariable.GetGlobalVariable().fBallSpeed * elapsed;
                        }
                        else
                        {
                            bShockLegLeft = false;
                        }
                    }
                    else
                    {
                        if (Ball.position.X < fWallBound)
                        {
                            Ball.position.Z -= iGlobalVariable.GetGlobalVariable().fBallSpeed * elapsed;
                        }
                        else
                        {
                            bShockLegLeft = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles directions 2 and 3 and the teleport reaction. On the first call after a shot it
        /// predicts the end X once; later calls only wait for the latency and then walk there.
        /// </summary>
        private void TranslateAIAYButton()
        {
            fAILatencyTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (bSetBallEndPosition)
            {
                bSetBallEndPosition = false;
                float fPlayerX = CPlayer.position.X;
                float fDistance;
                // The distance to the far wall is cut down to whole ball steps of this frame.
                // Example: human at -50 with a step of 6 gives 200, which is 33 steps or 198, so
                // 198 - 150 = 48, the return 102, and an end X of 150 - 102 = 48. A human at +50
                // gives -48.
                if (fPlayerX < 0)
                {
                    fDistance = fWallBound - fPlayerX;
                }
                else
                {
                    fDistance = fWallBound + fPlayerX;
                }
                int iSteps = (int)(fDistance / (iGlobalVariable.GetGlobalVariable().fBallSpeed * elapsed));
                float fPositionX = iSteps * (iGlobalVariable.GetGlobalVariable().fBallSpeed * elapsed);
                int iVorwärts = (int)fPositionX - (int)fWallBound;
                int iRückwärts;
                if (iVorwärts < 0)
                {
                    iRückwärts = iVorwärts * -1 + (int)fWallBound;
                }
                else
                {
                    iRückwärts = (int)fWallBound - iVorwärts;
                }

                if (fPlayerX < 0)
                {
                    iBallEndPosition = (int)fWallBound - iRückwärts;
                }
                else
                {
                    iBallEndPosition = (int)((fWallBound - iRückwärts) * -1);
                }

                // Random inaccuracy of up to fAIInaccuracy either side, with the upper bound
                // exclusive; the result is then clamped to the walls.
                iBallEndPosition  = randomGenerator.Next((int)(iBallEndPosition - iGlobalVariable.GetGlobalVariable().fAIInaccuracy), (int)(iBallEndPosition + iGlobalVariable.GetGlobalVariable().fAIInaccuracy));

                if (iBallEndPosition > fWallBound)
                {
                    iBallEndPosition = (int)fWallBound;
                }
                else if (iBallEndPosition < -fWallBound)
                {
                    iBallEndPosition = -(int)fWallBound;
                }
            }

            // Movement starts only after the reaction latency. Below the target, a step that would
            // reach it places the AI exactly on it and idles; above it, the AI steps toward lower
            // X.
            if (fAILatencyTimer > iGlobalVariable.GetGlobalVariable().fAILatencyTimer && CAiPlayer.position.X != iBallEndPosition)
            {

                if (CAiPlayer.position.X > iBallEndPosition)
                {
                    float fAIX = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                    if (fAIX > iBallEndPosition)
                    {
                        CAiPlayer.Animation.StartAnimation(AnimationType.WalkRight);
                        CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                    }
                    else
                    {
                        CAiPlayer.position.X = iBallEndPosition;
                        CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                    }
                }
                else
                {
                    float fAIX = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                    if (fAIX < iBallEndPosition)
                    {
                        CAiPlayer.Animation.StartAnimation(AnimationType.WalkLeft);
                        CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                    }
                    else
                    {
                        CAiPlayer.position.X = iBallEndPosition;
                        CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                    }
                }
            }
        }

        /// <summary>
        /// Handles direction 1. The target is the human's X truncated to an int. The AI aims
        /// exactly when the two players' distances from the centre differ by less than 25, and with
        /// random inaccuracy otherwise.
        /// </summary>
        private void TranslateAIXButton()
        {
            fAILatencyTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (bSetBallEndPosition)
            {
                bSetBallEndPosition = false;
                iBallEndPosition = (int)CPlayer.position.X;
                float fPlayerX = CPlayer.position.X;
                float fAIX = CAiPlayer.position.X;

                if (fPlayerX < 0)
                {
                    fPlayerX *= -1;
                }

                if (fAIX < 0)
                {
                    fAIX *= -1;
                }

                // Distances from the centre are compared, so mirrored positions count as close.
                // Example: human at 100 and AI at -90 differ by 10, so the target stays exactly
                // 100.
                float fDiff = fPlayerX - fAIX;

                if (!(fDiff > -25.0f && fDiff < 25.0f))
                {
                    iBallEndPosition = randomGenerator.Next((int)(iBallEndPosition - iGlobalVariable.GetGlobalVariable().fAIInaccuracy), (int)(iBallEndPosition + iGlobalVariable.GetGlobalVariable().fAIInaccuracy));

                    if (iBallEndPosition < -fWallBound)
                    {
                        iBallEndPosition = -(int)fWallBound;
                    }
                    else if (iBallEndPosition > fWallBound)
                    {
                        iBallEndPosition = (int)fWallBound;
                    }
                }
            }

            // Same latency and stepping rule as the direction 2 tracking: exact placement with the
            // idle animation below the target, a plain step toward lower X above it.
            if (fAILatencyTimer > iGlobalVariable.GetGlobalVariable().fAILatencyTimer && CAiPlayer.position.X != iBallEndPosition && CAiPlayer.position.X != iBallEndPosition)
            {

                if (CAiPlayer.position.X > iBallEndPosition)
                {
                    float fAIX = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                    if (fAIX > iBallEndPosition)
                    {
                        CAiPlayer.Animation.StartAnimation(AnimationType.WalkRight);
                        CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                    }
                    else
                    {
                        CAiPlayer.position.X = iBallEndPosition;
                        CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                    }
                }
                else
                {
                    float fAIX = CAiPlayer.position.X + (elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                    if (fAIX < iBallEndPosition)
                    {
                        CAiPlayer.Animation.StartAnimation(AnimationType.WalkLeft);
                        CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                    }
                    else
                    {
                        CAiPlayer.position.X = iBallEndPosition;
                        CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                    }
                }
            }
        }

        /*
         * Translates Tank position to the middle of the map
         */
        private void TranslateAIToMiddle()
        {
                // Callers reset this delay at many points, so the AI only starts returning after
                // fAIMiddlePointLatency seconds of uninterrupted calls. It then walks to
                // fAIMiddlePoint and is placed exactly on it when a step would pass it.
                fAIMiddlePointLatencyTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                if (fAIMiddlePointLatencyTimer > iGlobalVariable.GetGlobalVariable().fAIMiddlePointLatency)
                {

                if (CAiPlayer.position.X != fAIMiddlePoint)
                {
                    if (CAiPlayer.position.X > fAIMiddlePoint)
                    {
                        float fAIX = CAiPlayer.position.X - elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed;
                        if (fAIX > fAIMiddlePoint)
                        {
                            CAiPlayer.Animation.StartAnimation(AnimationType.WalkRight);
                            CAiPlayer.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                        }
                        else
                        {
                            CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                            CAiPlayer.position.X = fAIMiddlePoint;
                        }
                    }
                    else if (CAiPlayer.position.X < fAIMiddlePoint)
                    {
                        float fAIX = CAiPlayer.position.X - elapsed * iGlobalVariable.GetGlobalVariable().fPlayer2Speed;
                        if (fAIX < fAIMiddlePoint)
                        {
                            CAiPlayer.Animation.StartAnimation(AnimationType.WalkLeft);
                            CAiPlayer.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * elapsed;
                        }
                        else
                        {
                            CAiPlayer.Animation.StartAnimation(AnimationType.Idle);
                            CAiPlayer.position.X = fAIMiddlePoint;
                        }
                    }
                }
            }
        }
    }
}
