/*
 * Runs the per-frame rules of a two-player ball game: it moves the players, the ball, the laser
 * target and the shocked ball, and settles what happens when the ball meets a player, an item, a
 * side wall or a tank. Logic registers itself as a game component so that its Update stores the
 * frame's GameTime, which scales every Translate method, and draws a random item index. The
 * Translate methods move objects and then call the CollisionCheck methods. Those methods flip
 * flags shared on Ball, Gladiator and LaserTarget, and on a tank hit they go on to
 * GenerateTankDamage. Tuning values, game mode and critical thresholds come from the
 * global-variable service, and sounds and controller vibration go through the sound and input
 * services.
 */
using System;
using Microsoft.Xna.Framework;
using SelbeNor.Interace;
using SelbeNor.Entity;
using SelbeNor.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace SelbeNor
{
    /// <summary>
    /// Holds movement and collision rules only; every object it changes is passed in by ref or
    /// reached through the global-variable service, apart from gameTime, the random draw and
    /// bShockLegReversed.
    /// </summary>
    public class Logic : GameComponent
    {
        /// <summary>
        /// Side bound on X in world units: players, the laser target and a shocked ball stop at
        /// ±150, and a ball past it is flagged as touching a wall.
        /// </summary>
        const float fWallBound = 150f;
        /// <summary>
        /// Depth on Z past which a ball counts as reaching a tank: above +178 for direction 0,
        /// below -178 for direction 1.
        /// </summary>
        const float fTankBound = 178f;

        Game game;
        /// <summary>
        /// Null until Update or the GameTime setter runs, so a Translate method called before
        /// either throws on gameTime.ElapsedGameTime.
        /// </summary>
        GameTime gameTime;
        /// <summary>
        /// Write-only; lets a caller set the frame time without going through Update.
        /// </summary>
        public GameTime GameTime
        {
            set { gameTime = value; }
        }

        #region Randomgeneration
        /// <summary>
        /// Created lazily on the first Update, seeded from that frame's elapsed real-time ticks.
        /// </summary>
        System.Random randomGenerator;
        /// <summary>
        /// Redrawn as 0, 1 or 2 on every Update; CollisionCheckBallItem reads it as the item index
        /// when the sItem setting is not 1, 2 or 3.
        /// </summary>
        int iRandomNumer;
        #endregion

        #region ISinterfaces
        /// <summary>
        /// Resolved once in the constructor; iInput alone is looked up again at use if it is still
        /// null.
        /// </summary>
        ISoundManager iSoundManager;
        IGlobalVariable iGlobalVariable;
        IInput iInput;
        #endregion

        /// <summary>
        /// Which leg of the shock zigzag the ball is on; it is kept between calls so the zigzag
        /// continues across frames, and no method here resets it when a shock ends.
        /// </summary>
        bool bShockLegReversed;

        /// <summary>
        /// The sound and global-variable services must already be registered in game.Services,
        /// because both are used later without a null check and a missing one would throw on first
        /// use.
        /// </summary>
        public Logic(ref Game game)
            : base(game)
        {
            this.game = game;
            iSoundManager = (ISoundManager)game.Services.GetService(typeof(ISoundManager));
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            iInput = (IInput)game.Services.GetService(typeof(IInput));
            // Adding itself to Components makes the framework call Update each frame, and that
            // call keeps gameTime current.
            game.Components.Add(this);
        }

        /// <summary>
        /// Catch test that also spends the opponent's item: on contact Player takes the ball from
        /// Player2, and Player2's item flag and name are cleared. Unlike CollisionCheckBallPlayer
        /// it has no side-of-field check and gives no health. Returns whether the catch happened.
        /// </summary>
        public bool CollisionCheckBallTeleportPlayer(ref Gladiator Player, ref Gladiator Player2, ref Ball Ball)
        {
            if (Ball.boundingSphere.Intersects(Player.boundingBox))
            {
                iSoundManager.PlaySfx(AudioFile.SelbeNor_Annahme, false);
                Player2.bItemActivate = false;
                // An empty name means no item is held; CollisionCheckBallItem grants a new item
                // only while this is empty.
                Player2.strItemName = "";
                Player.bBallAttached = true;
                Player2.bBallAttached = false;
                Ball.bIsFlying = false;
                Ball.bHitTheWall = false;
                return true;
            }
            else
                return false;

        }//CollisionCheckBallTeleportPlayer

        /// <summary>
        /// Normal catch test. It returns true and attaches the ball when the ball's sphere touches
        /// the player's box; outside trial mode a catch also heals one point.
        /// </summary>
        public bool CollisionCheckBallPlayer(ref Gladiator Player, ref Ball Ball)
        {
            // Each player tests only balls near their own end: a player at negative Z needs the
            // ball at Z ≤ -130, and any other player needs it at Z ≥ 130. For example, a player at
            // Z -150 ignores a ball at Z -100 even if the shapes overlap.
            if (Player.position.Z < 0)
            {
                if (Ball.position.Z > -130)
                    return false;
            }
            else if (Ball.position.Z < 130)
                return false;

            if (Ball.boundingSphere.Intersects(Player.boundingBox))
            {
                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Annahme);
                // Health rises by one per catch only while it is below the player's critical
                // threshold minus one. With fCriticalPercentPlayer1 at 30, health 28 becomes 29
                // and then stops rising, so catches alone never lift it above 29.
                if (Guide.IsTrialMode == false)
                {
                    // Any Name other than "Player1" uses the second player's threshold.
                    if (Player.Name == "Player1")
                    {
                        if (Player.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1 - 1)
                            Player.sHealth++;
                    }
                    else
                    {
                        if (Player.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 - 1)
                            Player.sHealth++;
                    }
                }
                Player.bBallAttached = true;
                Ball.bIsFlying = false;
                Ball.bHitTheWall = false;
                return true;
            }
            else
                return false;
        }//CollisionCheckBallPlayer
            /// <summary>
            /// Catch test used by both laser flight methods. On contact Player gets the ball and
            /// Player2 loses it, with the same one-point heal as CollisionCheckBallPlayer. The
            /// laser target is then reset so the shot ends and the next one starts fresh.
            /// </summary>
            public bool CollisionCheckLaserBallPlayer(ref Gladiator Player, ref Gladiator Player2, ref LaserTarget laserTarget,ref Ball Ball)
        {
            if (Ball.boundingSphere.Intersects(Player.boundingBox))
            {
                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Annahme);
                if (Guide.IsTrialMode == false)
                {
                    if (Player.Name == "Player1")
                    {
                        if (Player.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1 - 1)
                            Player.sHealth++;
                    }
                    else
                    {
                        if (Player.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 - 1)
                            Player.sHealth++;
                    }
                }
                Player.bBallAttached = true;
                Player2.bBallAttached = false;
                Ball.bIsFlying = false;
                Ball.bHitTheWall = false;
                // Clearing both shoot flags ends the flight in TranslateLaserBall and
                // TranslateLaserBallSinglePlayer, and bSetLaserCoord = true makes the next shot
                // compute a new step.
                laserTarget.bShootPlayer1 = false;
                laserTarget.bShootPlayer2 = false;
                laserTarget.bSetLaserCoord = true;
                laserTarget.bActivate = false;
                laserTarget.bIsVisible = false;
                laserTarget.bSetPositionNew = true;      
                return true;
            }
            else
                return false;

        }//CollisionCheckLaserBallPlayer

        /// <summary>
        /// Grants an item when the ball touches an active item. The gates run in order: game mode 3
        /// turns items off, the item must be active, and Player must not already have
        /// bItemCollected set.
        /// </summary>
        public void CollisionCheckBallItem(ref Gladiator Player, ref Ball Ball, ref Item Item)
        {
            if (iGlobalVariable.GetGlobalVariable().sGameMode == 3) // item off
                return;

            if (Item.bActivate == false)
                return;

            if(Player.bItemCollected == true)
                return;

            if (Item.boundingSphere.Intersects(Ball.boundingSphere))
            {
                #region XBOX360-vibration_Var_01a)
                // Looked up again here in case the constructor found no input service.
                if (iInput == null)
                {
                    iInput = (IInput)game.Services.GetService(typeof(IInput));
                }
                // Only Player1 is vibrated here, on the Master controller. This happens before the
                // held-item check, so it also fires when the pickup is then refused.
                if (Player.Name == "Player1")
                {
                    iInput.SetControllerVibration(BravoRio.Engine.Generals.eController.Master, 0.2f, 0.2f);
                }
                #endregion

                // A player still holding an unused item keeps it; the item stays active and
                // bItemCollected stays false.
                if (Player.strItemName != "")
                    return;

                // Once deactivated, the item fails the bActivate gate above on later calls, so it
                // cannot be picked up twice.
                Item.bActivate = false;
                Item.fActivityTimer = 0f;

                Player.bItemCollected = true;
                iSoundManager.PlaySfx(AudioFile.SelbeNor_Item,false);

                // The sItem setting forces the item: 1 gives Teleport, 2 Shock, 3 Laser. Any other
                // value keeps the 0–2 drawn in the last Update.
                if (iGlobalVariable.GetGlobalVariable().sItem == 1)
                    iRandomNumer = 0;
                else if (iGlobalVariable.GetGlobalVariable().sItem == 2)
                    iRandomNumer = 1;
                else if (iGlobalVariable.GetGlobalVariable().sItem == 3)
                    iRandomNumer = 2;

                // Trial mode never grants Teleport: index 0 becomes 1, so Shock is given instead.
                if (Guide.IsTrialMode == true && iRandomNumer == 0)
                {
                    iRandomNumer = 1;
                }

                // The name set here is the string that CollisionCheckBallTank compares with
                // "Shock" and "Teleport".
                switch (iRandomNumer)
                {
                    case 0:
                        Player.strItemName = "Teleport";
                        iSoundManager.PlayItemVoice(AudioFile.Teleport);
                        break;
                    case 1:
                        Player.strItemName = "Shock";
                        iSoundManager.PlayItemVoice(AudioFile.Shock);
                        break;
                    case 2:
                        Player.strItemName = "Laser";
                        iSoundManager.PlayItemVoice(AudioFile.Laser);
                        break;
                }


            } 
        }//CollisionCheckBallItem

        /// <summary>
        /// Same flight as TranslateLaserBall, with AI in the second player's role. One difference:
        /// when the AI shoots, the ball is also detached from Player1.
        /// </summary>
        internal void TranslateLaserBallSinglePlayer(ref LaserTarget laserTarget, ref Ball Ball, ref Gladiator Player1, ref Gladiator AI, ref short sEnemyActivateItem)
        {
            float fTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Player1's shot: the ball travels toward negative Z, the AI may catch it, and it hits
            // the AI's tank below -178.
            if (laserTarget.bShootPlayer1 == true)
            {
                Player1.bBallAttached = false;
                // The first frame of a shot only computes the per-frame step and does not move the
                // ball. The step uses that frame's time and is reused unchanged on every later
                // frame of the shot.
                if (laserTarget.bSetLaserCoord == true)
                {
                    // Example: Player1 at X 50, target at X -30, fTime 1/60 and fLaserSpeed 6 give
                    // an X step of 1/60 × 80 × 6 = 8 and a Z step of 1/60 × 300 × 6 = 30.
                    laserTarget.fLaserTranslationX = fTime * (Player1.position.X - laserTarget.position.X) * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.fLaserTranslationZ = fTime * 300 * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.bSetLaserCoord = false;
                }
                else
                {
                    // The opponent gets a chance to catch first; the ball moves only when it was
                    // not caught.
                    if (CollisionCheckLaserBallPlayer(ref AI, ref Player1, ref laserTarget, ref Ball) == false)
                    {
                        if (laserTarget.fLaserTranslationX > 0)
                        {
                            // Subtracting the X step moves the ball from the shooter's X toward
                            // the target's X; in the example above X drops by 8 each frame.
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        else
                        {
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        Ball.position.Z -= laserTarget.fLaserTranslationZ;
                    }

                    // The tank check runs on every frame after the first; it acts only once Z is
                    // past -178.
                    CollisionCheckLaserBallTank(ref Ball, ref laserTarget, ref AI, ref Player1, 1, ref sEnemyActivateItem);
                }
            }
            else if (laserTarget.bShootPlayer2 == true)
            {
                AI.bBallAttached = false;
                Player1.bBallAttached = false;
                if (laserTarget.bSetLaserCoord == true)
                {
                    laserTarget.fLaserTranslationX = fTime * (AI.position.X - laserTarget.position.X) * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.fLaserTranslationZ = fTime * 300 * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.bSetLaserCoord = false;
                }
                else
                {
                    if (CollisionCheckLaserBallPlayer(ref Player1, ref AI, ref laserTarget, ref Ball) == false)
                    {
                        if (laserTarget.fLaserTranslationX > 0)
                        {
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        else
                        {
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        // Positive Z heads toward Player1's end, which matches tank direction 0
                        // below.
                        Ball.position.Z += laserTarget.fLaserTranslationZ;
                    }

                    CollisionCheckLaserBallTank(ref Ball, ref laserTarget, ref Player1, ref AI, 0, ref sEnemyActivateItem);
                }
            }
        }//TranslateLaserBallSinglePlayer

        /// <summary>
        /// Two-player laser flight, run frame by frame while bShootPlayer1 or bShootPlayer2 is set;
        /// that flag picks the shooter. bSetLaserCoord true means the step still has to be
        /// computed. The shot ends when the opponent catches the ball or it passes the tank depth,
        /// since both paths clear the shoot flags.
        /// </summary>
        public void TranslateLaserBall(ref LaserTarget laserTarget, ref Ball Ball, ref Gladiator Player1, ref Gladiator Player2, ref short sEnemyActivateItem)
        {
            float fTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Player1 shoots toward negative Z; Player2 may catch, and the tank check uses
            // direction 1.
            if (laserTarget.bShootPlayer1 == true)
            {

                Player1.bBallAttached = false;
                if (laserTarget.bSetLaserCoord == true)
                {
                    // The step is proportional to the X gap between shooter and target, so a
                    // shooter lined up with the target sends the ball straight along Z.
                    laserTarget.fLaserTranslationX = fTime * (Player1.position.X - laserTarget.position.X) * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.fLaserTranslationZ = fTime * 300 * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.bSetLaserCoord = false;
                }
                else
                {
                    if (CollisionCheckLaserBallPlayer(ref Player2, ref Player1, ref laserTarget, ref Ball) == false)
                    {
                        if (laserTarget.fLaserTranslationX > 0)
                        {
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        else
                        {
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        Ball.position.Z -= laserTarget.fLaserTranslationZ;
                    }

                    CollisionCheckLaserBallTank(ref Ball, ref laserTarget, ref Player2, ref Player1, 1, ref sEnemyActivateItem);
                }

            }
            else if (laserTarget.bShootPlayer2 == true)
            {

                Player2.bBallAttached = false;
                if (laserTarget.bSetLaserCoord == true)
                {
                    laserTarget.fLaserTranslationX = fTime * (Player2.position.X - laserTarget.position.X) * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.fLaserTranslationZ = fTime * 300 * iGlobalVariable.GetGlobalVariable().fLaserSpeed;
                    laserTarget.bSetLaserCoord = false;
                }
                else
                {

                    if (CollisionCheckLaserBallPlayer(ref Player1, ref Player2, ref laserTarget, ref Ball) == false)
                    {
                        if (laserTarget.fLaserTranslationX > 0)
                        {
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        else
                        {
                            Ball.position.X += laserTarget.fLaserTranslationX * (-1);
                        }
                        Ball.position.Z += laserTarget.fLaserTranslationZ;
                    }

                    CollisionCheckLaserBallTank(ref Ball, ref laserTarget, ref Player1, ref Player2, 0, ref sEnemyActivateItem);
                }
            }
        }//TranslateLaserBall

        /// <summary>
        /// Ends a laser shot that reached a tank: Player is the one hit and PlayerWhoShoot gets the
        /// ball back. iDirection 0 tests Z &gt; 178 and 1 tests Z &lt; -178; any other value does
        /// nothing. The damage value follows the hit player's name, so sBallDamagePlayer1 applies
        /// when Player is "Player1".
        /// </summary>
        public void CollisionCheckLaserBallTank(ref Ball Ball, ref LaserTarget laserTarget,ref Gladiator Player, ref Gladiator PlayerWhoShoot, short iDirection, ref short sEnemyActivateItem)
        {
            switch (iDirection)
            {
                case 0:
                    if (Ball.position.Z > fTankBound)
                    {
                        if (Player.Name == "Player1")
                        {
                            // The voice line plays only when bModeratorOff is true.
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                                iSoundManager.PlayVoice(AudioFile.HitItem_wowhedidntseethatcoming, true);
                            // Passing Player.sHealth and PlayerWhoShoot.sPowerBar by ref lets
                            // GenerateTankDamage lower the victim's health and empty the shooter's
                            // power bar.
                            GenerateTankDamage(ref Player.sHealth, ref PlayerWhoShoot.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer1, Ball.position, ref Player, ref PlayerWhoShoot);
                        }
                        else
                        {
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                            {
                                iSoundManager.PlayVoice(AudioFile.HitItem_wowhedidntseethatcoming, true);
                            }
                            GenerateTankDamage(ref Player.sHealth, ref PlayerWhoShoot.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer2, Ball.position, ref Player, ref PlayerWhoShoot);
                        }
                        laserTarget.bSetPositionNew = true;
                        PlayerWhoShoot.bBallAttached = true;
                        Ball.bHitTheWall = false;
                        Ball.bIsFlying = false;
                        // The ball goes back to the shooter's position, 20 units up, and is
                        // attached to the shooter.
                        Ball.position = PlayerWhoShoot.position;
                        Ball.position.Y += 20;
                        laserTarget.bShootPlayer1 = false;
                        laserTarget.bShootPlayer2 = false;
                        laserTarget.bSetLaserCoord = true;
                        laserTarget.bActivate = false;
                        laserTarget.bIsVisible = false;
                        // Zeroed through the ref, so the caller's enemy-item value is cleared
                        // after the hit.
                        sEnemyActivateItem = 0;
                    }
                    break;
                case 1:
                    // Mirrors direction 0 for the tank at negative Z; the resets are the same,
                    // only in a different order.
                    if (Ball.position.Z < -fTankBound)
                    {
                        if (Player.Name == "Player1")
                        {
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                            {
                                iSoundManager.PlayVoice(AudioFile.HitItem_wowhedidntseethatcoming, true);
                            }
                            GenerateTankDamage(ref Player.sHealth, ref PlayerWhoShoot.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer1, Ball.position, ref Player, ref PlayerWhoShoot);                           
                        }
                        else
                        {
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                            {
                                iSoundManager.PlayVoice(AudioFile.HitItem_wowhedidntseethatcoming, true);
                            }
                            GenerateTankDamage(ref Player.sHealth, ref PlayerWhoShoot.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer2, Ball.position, ref Player, ref PlayerWhoShoot);
                        }
                        Ball.bHitTheWall = false;
                        Ball.bIsFlying = false;
                        Ball.position = PlayerWhoShoot.position;
                        Ball.position.Y += 20;
                        laserTarget.bActivate = false;
                        laserTarget.bIsVisible = false;
                        sEnemyActivateItem = 0;
                        laserTarget.bShootPlayer1 = false;
                        laserTarget.bShootPlayer2 = false;
                        laserTarget.bSetLaserCoord = true;
                        laserTarget.bSetPositionNew = true;
                        PlayerWhoShoot.bBallAttached = true;
                    }
                    break;

            }
        }//CollsionCheckLaserBallTank

        /// <summary>
        /// Only flags wall contact and plays the wall sound; the ball's position and direction are
        /// not changed here. sDirection 0 tests the +150 side, 1 tests the -150 side, and any other
        /// value does nothing.
        /// </summary>
        public void CollisionCheckBallWall(ref Ball Ball, short sDirection)
        {
            switch (sDirection)
            {
                case 0:
                    if (Ball.position.X > fWallBound)
                    {
                        Ball.bHitTheWall = true;
                        iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Bande);
                    }
                    break;
                case 1:
                    if (Ball.position.X < -fWallBound)
                    {
                        Ball.bHitTheWall = true;
                        iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Bande);
                    }
                    break;

            }
        }//CollisionCheckBallWall

        /// <summary>
        /// Once this ball passes Z 138 (direction 0) or -138 (direction 1), it stops, is hidden and
        /// is flagged for repositioning; no damage is dealt.
        /// </summary>
        public void CollsionCheckFakeBall(ref Ball Ball, short sDirection)
        {
            switch (sDirection)
            {
                case 0:
                    if (Ball.position.Z > 138)
                    {
                        Ball.bHitTheWall = false;
                        Ball.bIsFlying = false;
                        Ball.bSetPositionNew = true;
                        Ball.bIsVisible = false;
                    }
                    break;

                case 1:
                    if (Ball.position.Z < -138)
                    {
                        Ball.bHitTheWall = false;
                        Ball.bIsFlying = false;
                        Ball.bSetPositionNew = true;
                        Ball.bIsVisible = false;
                    }
                    break;
            }
        }// CollsionCheckFakeBall

        /// <summary>
        /// Settles a thrown ball reaching a tank. ScorePlayer threw it and gets it back, and
        /// LoosePlayer takes the damage. Directions work as in CollisionCheckLaserBallTank, but
        /// here the damage value follows ScorePlayer's name.
        /// </summary>
        public void CollisionCheckBallTank(ref Ball Ball, ref Gladiator ScorePlayer, ref Gladiator LoosePlayer, short iDirection, ref short sEnemyActivateItem)
        {
            switch(iDirection){
                case 0:
                    if (Ball.position.Z > fTankBound)
                    {
                        // An active Shock is cleared here, with a voice line when bModeratorOff is
                        // true. An active Teleport only plays its voice here and is cleared
                        // further down.
                        if (ScorePlayer.strItemName == "Shock" && ScorePlayer.bItemActivate == true)
                        {
                            ScorePlayer.strItemName = "";
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                            {
                                iSoundManager.PlayVoice(AudioFile.HitItem_badabadabam, true);
                            }
                        }
                        else if (ScorePlayer.strItemName == "Teleport" && ScorePlayer.bItemActivate == true)
                        {
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                            {
                                iSoundManager.PlayVoice(AudioFile.HitItem_didyouseethat, true);
                            }
                        }

                        // The damage value follows the thrower: sBallDamagePlayer1 when
                        // ScorePlayer is "Player1", otherwise sBallDamagePlayer2.
                        if (ScorePlayer.Name == "Player1")
                        {
                            GenerateTankDamage(ref LoosePlayer.sHealth, ref ScorePlayer.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer1, Ball.position, ref LoosePlayer, ref ScorePlayer);
                        }
                        else
                        {
                            GenerateTankDamage(ref LoosePlayer.sHealth, ref ScorePlayer.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer2, Ball.position, ref LoosePlayer, ref ScorePlayer);
                        }
                        sEnemyActivateItem = 0;
                        Ball.bHitTheWall = false;
                        Ball.bIsFlying = false;
                        // The ball returns to the thrower, 20 units above their position.
                        Ball.position = ScorePlayer.position;
                        Ball.position.Y += 20;
                        ScorePlayer.bBallAttached = true;
                        // Any item still active is spent on scoring, so a Teleport also ends here
                        // with bItemActivate false and an empty name.
                        if(ScorePlayer.bItemActivate == true)
                        {
                            ScorePlayer.bItemActivate = false;
                            ScorePlayer.strItemName = "";
                        }
                    }
                break;

                case 1:
                    // Same handling for the tank at negative Z.
                    if (Ball.position.Z < -fTankBound)
                    {
                        if (ScorePlayer.strItemName == "Shock" && ScorePlayer.bItemActivate == true)
                        {
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                            {
                                iSoundManager.PlayVoice(AudioFile.HitItem_badabadabam, true);
                            }
                            ScorePlayer.strItemName = "";                         
                        }
                        else if (ScorePlayer.strItemName == "Teleport" && ScorePlayer.bItemActivate == true)
                        {
                            if (iGlobalVariable.getSettings().bModeratorOff == true)
                            {
                                iSoundManager.PlayVoice(AudioFile.HitItem_didyouseethat, true);
                            }
                        }

                        if (ScorePlayer.Name == "Player1")
                        {
                            GenerateTankDamage(ref LoosePlayer.sHealth, ref ScorePlayer.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer1, Ball.position, ref LoosePlayer, ref ScorePlayer);
                        }
                        else
                        {
                            GenerateTankDamage(ref LoosePlayer.sHealth, ref ScorePlayer.sPowerBar, iGlobalVariable.GetGlobalVariable().sBallDamagePlayer2, Ball.position, ref LoosePlayer, ref ScorePlayer);
                        }
                        Ball.bHitTheWall = false;
                        Ball.bIsFlying = false;
                        Ball.position = ScorePlayer.position;
                        Ball.position.Y += 20;
                        ScorePlayer.bBallAttached = true;
                        sEnemyActivateItem = 0;
                        if (ScorePlayer.bItemActivate == true)
                        {
                            ScorePlayer.bItemActivate = false;
                            ScorePlayer.strItemName = "";
                        }
                    }
                    break;
            }
        }//CollisionCheckBallTank

        /// <summary>
        /// Applies one tank hit. iTankBar is the victim's health and iPowerBar the shooter's power
        /// bar, both by ref. The power bar value 0–6 picks the damage multiplier, then the bar is
        /// emptied and the victim is checked against their critical threshold. Also sets global
        /// flags for splatter and camera shake.
        /// </summary>
        public void GenerateTankDamage(ref short iTankBar, ref short iPowerBar, short sBallDamage, Vector3 vBallPosition, ref Gladiator Player,ref Gladiator PlayerWhoShoot)
        {

            #region INFO_SPLATTER
            // bSplatter is set in trial mode or game mode 4, and it is never cleared here.
            if (Guide.IsTrialMode == true || iGlobalVariable.GetGlobalVariable().sGameMode == 4)
            {
                iGlobalVariable.GetGlobalVariable().bSplatter = true;
            }
            #endregion
            #region ModeratorInfo
            // In game mode 2, each hit restores fBallSpeed to fBallSpeedOriginal whenever the two
            // differ.
            if(iGlobalVariable.GetGlobalVariable().sGameMode == 2)
            {
                if (iGlobalVariable.GetGlobalVariable().fBallSpeed != iGlobalVariable.GetGlobalVariable().fBallSpeedOriginal)
                {
                    iGlobalVariable.GetGlobalVariable().fBallSpeed = iGlobalVariable.GetGlobalVariable().fBallSpeedOriginal;
                }
            }
            #endregion

            #region XBOX360-vibration_hit)
            if (iInput == null)
            {
                iInput = (IInput)game.Services.GetService(typeof(IInput));
            }
            // Vibration goes to the hit player's controller: Master for "Player1", Secondary for
            // "Player2", and none for any other name.
            if (Player.Name == "Player1")
            {
                iInput.SetControllerVibration(BravoRio.Engine.Generals.eController.Master, 0.5f, 0.2f);
            }
            else if (Player.Name == "Player2")
            {
                iInput.SetControllerVibration(BravoRio.Engine.Generals.eController.Secondary, 0.5f, 0.2f);
            }
            #endregion
            // Power bar 0–2 deals 1× damage, 3–5 deals 2× with camera shake and a hit display, and
            // 6 deals 5×. With sBallDamage 4: bar 1 takes 4, bar 4 takes 8, bar 6 takes 20. Any
            // other bar value deals no damage, but the bar is still reset below.
            switch (iPowerBar)
            {
                case 0: //Area_00_LEER
                    iTankBar -= sBallDamage;
                    iSoundManager.PlayHitVoice();
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Tanktreffer);
                    break;
                case 1: //Area_01_LEER
                    iTankBar -= sBallDamage;
                    iSoundManager.PlayHitVoice();
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Tanktreffer);
                    break;
                case 2: //Area_02_LEER
                    iTankBar -= sBallDamage;
                    iSoundManager.PlayHitVoice();
                    iSoundManager.PlaySfxImmediate(AudioFile.SelbeNor_Tanktreffer);
                    break;
                case 3: //Area_03_MITTE
                    iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake = true;
                    // Cast back to short because C# computes short × short as int.
                    iTankBar -= (short)(sBallDamage * 2);
                    iSoundManager.PlayHitVoice();
                    iGlobalVariable.DisplayPlayerHit(vBallPosition, false);
                    iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_TrefferPowerbar);
                    break;
                case 4: //Area_04_MITTE
                    iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake = true;
                    iTankBar -= (short)(sBallDamage * 2);
                    iSoundManager.PlayHitVoice();
                    iGlobalVariable.DisplayPlayerHit(vBallPosition, false);
                    iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_TrefferPowerbar);
                    break;
                case 5: //Area_05_MITTE
                    iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake = true;
                    iTankBar -= (short)(sBallDamage * 2);
                    iSoundManager.PlayHitVoice();
                    iGlobalVariable.DisplayPlayerHit(vBallPosition, false);
                    iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_TrefferPowerbar);
                    break;
                case 6: //Area_06_Critical_Spot
                    iGlobalVariable.GetGlobalVariable().bPlayerHitForCamShake = true;
                    // The 5× case plays no hit voice and passes true to DisplayPlayerHit, unlike
                    // the 2× cases.
                    iTankBar -= (short)(sBallDamage * 5);
                    iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_TrefferPowerbar);
                    iGlobalVariable.DisplayPlayerHit(vBallPosition, true);
                    break;
            }
            // Emptied after every hit, so the shooter's next hit starts from bar 0 unless
            // something refills it.
            iPowerBar = 0;
            // Callers pass Player.sHealth as iTankBar, so this test sees the health already
            // lowered above. Health at or below the threshold counts as critical.
            if (Player.sHealth <= (Player.Name == "Player1" ? iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1 : iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2))
            {
                if (Player.Name == "Player1")
                {
                    // The WasInTheCritical flag makes the alert sound and the IsCritical flag fire
                    // only once per player; nothing here clears it.
                    if (!iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical)
                    {
                        iGlobalVariable.GetGlobalVariable().bPlayer1WasInTheCritical = true;
                        iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical = true;
                        iSoundManager.PlaySfxSpecial("alert", 2);
                    }
                }
                else
                {
                    if (!iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical)
                    {
                        iGlobalVariable.GetGlobalVariable().bPlayer2WasInTheCritical = true;
                        iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical = true;
                        iSoundManager.PlaySfxSpecial("alert", 2);
                    }
                }
            }
        }//GenerateTankDamage

        /// <summary>
        /// Moves the laser target sideways at fLaserTargetSpeed: sDirection 0 toward +X, 1 toward
        /// -X. The bound is checked before the step, so X can end up to one step past ±150. For
        /// example, X 149 with a step of 5 becomes 154, and movement in that direction then stops.
        /// </summary>
        public void TranslateLaserTarget(ref LaserTarget laserTarget, short sDirection)
        {
            float fTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            switch (sDirection)
            {
                case 0:
                    if (laserTarget.position.X < fWallBound)
                        laserTarget.position.X += fTime * iGlobalVariable.GetGlobalVariable().fLaserTargetSpeed;
                    break;
                case 1:
                    if (laserTarget.position.X > -fWallBound)
                        laserTarget.position.X -= fTime * iGlobalVariable.GetGlobalVariable().fLaserTargetSpeed;
                    break;
            }
        }//TranslateLaserTarget

        /// <summary>
        /// Moves a player sideways without the ball, at fPlayer1Speed for "Player1" or
        /// fPlayer2Speed for any other name, scaled by frame time. It uses the same check-then-step
        /// bound as the laser target.
        /// </summary>
        public void TranslatePlayer(ref Gladiator Player, short sDirection)
        {
            float fTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            switch (sDirection)
            {
                case 0:
                    if (Player.position.X < fWallBound)
                        Player.position.X += fTime * (Player.Name == "Player1" ? iGlobalVariable.GetGlobalVariable().fPlayer1Speed : iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                    break;
                case 1:
                    if (Player.position.X > -fWallBound)
                        Player.position.X -= fTime * (Player.Name == "Player1" ? iGlobalVariable.GetGlobalVariable().fPlayer1Speed : iGlobalVariable.GetGlobalVariable().fPlayer2Speed);
                    break;
            }
        }//TranslatePlayer

        /// <summary>
        /// Same movement, and an attached ball moves by the same amount. The ball is checked
        /// against ±150 on its own, so a ball already at the bound stays put while the player keeps
        /// moving. Example: fPlayer1Speed 180 at 1/60 s moves both by 3 units.
        /// </summary>
        public void TranslatePlayer(ref Gladiator Player, ref Ball Ball, short sDirection)
        {
            float fTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            switch (sDirection)
            {
                case 0:
                    if (Player.position.X < fWallBound)
                    {
                        if (Player.Name == "Player1")
                        {
                            Player.position.X += iGlobalVariable.GetGlobalVariable().fPlayer1Speed * fTime;
                            if (Player.bBallAttached == true)
                                if(Ball.position.X < fWallBound)
                                    Ball.position.X += iGlobalVariable.GetGlobalVariable().fPlayer1Speed * fTime;
                        }
                        else
                        {
                            Player.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * fTime;
                            if (Player.bBallAttached == true)
                                if(Ball.position.X < fWallBound)
                                    Ball.position.X += iGlobalVariable.GetGlobalVariable().fPlayer2Speed * fTime;
                        }
                    }
                    break;
                case 1:
                    if (Player.position.X > -fWallBound)
                    {
                        if (Player.Name == "Player1")
                        {
                            Player.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer1Speed * fTime;
                            if(Player.bBallAttached == true)
                                if(Ball.position.X > -fWallBound)
                                    Ball.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer1Speed * fTime;
                        }
                        else
                        {
                            Player.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * fTime;
                            if (Player.bBallAttached == true)
                                if (Ball.position.X > -fWallBound)
                                    Ball.position.X -= iGlobalVariable.GetGlobalVariable().fPlayer2Speed * fTime;
                        }
                    }
                    break;
            }
        }//TranslatePlayer

        /// <summary>
        /// Catch test used by TranslateShock: on contact Player gets the ball and Player2's item is
        /// cleared, which ends the shock. Outside trial mode it heals one point, as
        /// CollisionCheckBallPlayer does.
        /// </summary>
        public bool CollisionCheckShockBallPlayer(ref Gladiator Player, ref Gladiator Player2, ref Ball Ball)
        {
            if (Ball.boundingSphere.Intersects(Player.boundingBox))
            {
                iSoundManager.PlaySfxWithoutCue(AudioFile.SelbeNor_Annahme);
                if (Guide.IsTrialMode == false)
                {
                    if (Player.Name == "Player1")
                    {
                        if (Player.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer1 - 1)
                            Player.sHealth++;
                    }
                    else
                    {
                        if (Player.sHealth < iGlobalVariable.GetGlobalVariable().fCriticalPercentPlayer2 - 1)
                            Player.sHealth++;
                    }
                }
                Player.bBallAttached = true;
                Player2.bBallAttached = false;
                Player2.strItemName = "";
                Player2.bItemActivate = false;
                Ball.bIsFlying = false;
                Ball.bHitTheWall = false;
                return true;
            }
            else
                return false;
        }//CollisionCheckShockBallPlayer

        /// <summary>
        /// Stores the frame's GameTime for the Translate methods and draws the item index that
        /// CollisionCheckBallItem reads.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Seeded once; later frames reuse the same generator.
            if (randomGenerator == null)
                randomGenerator = new System.Random((int)gameTime.ElapsedRealTime.Ticks);
            // Next(3) yields 0, 1 or 2, matching the three item cases in CollisionCheckBallItem.
            iRandomNumer = randomGenerator.Next(3);
            this.gameTime = gameTime;
            base.Update(gameTime);
        }

        /// <summary>
        /// The shocked ball zigzags. bShockLegReversed records which leg it is on and flips when X
        /// reaches a side bound, while Z keeps advancing toward the tank. The sine drives X and
        /// the cosine drives Z; at 30 degrees the ball moves 0.5 of fShockSpeed sideways and 0.866
        /// of it forward.
        /// </summary>
        public void TranslateShock(ref Ball Ball, ref Gladiator Player1, ref Gladiator Player2, short sDirection, ref short sEnemyActivateItem)
        {
            // fShockWinkel is in degrees and is read on every call, so a change takes effect on
            // the next frame.
            float fShockWinkel = iGlobalVariable.GetGlobalVariable().fShockWinkel;
            double sinus = Math.Sin(MathHelper.ToRadians(fShockWinkel));
            double cosinus = Math.Cos(MathHelper.ToRadians(fShockWinkel));
            // Both players stay without the ball for as long as the shock flight runs.
            Player1.bBallAttached = false;
            Player2.bBallAttached = false;
            iSoundManager.PlaySfx(AudioFile.SelbeNor_Shock,false);
            float fTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            switch (sDirection)
            {
                case 0:
                    // Player1 is tested as the catcher in both directions; when there is no catch,
                    // the ball advances one zigzag step.
                    if (CollisionCheckShockBallPlayer(ref Player1, ref Player2, ref Ball) == false)
                    {
                        if (bShockLegReversed == false)
                        {
                            // On the frame the ball reaches +150, the code only flips the leg and
                            // does not move the ball; the next frame moves it back toward -X. With
                            // fShockSpeed 120, 30° and 1/60 s, each moving frame shifts X by 1 and
                            // Z by about 1.73.
                            if (Ball.position.X < fWallBound)
                            {
                                // The particle angle is set per leg and direction: -35 and 75 for
                                // direction 0, -55 and 65 for direction 1.
                                iGlobalVariable.GetGlobalVariable().fShockParticelRotationAngle = -35;
                                Ball.position.X += (float)sinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                                Ball.position.Z += (float)cosinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                            }
                            else
                                bShockLegReversed = true;
                        }
                        else
                        {
                            if (Ball.position.X > -fWallBound)
                            {
                                iGlobalVariable.GetGlobalVariable().fShockParticelRotationAngle = 75;
                                Ball.position.X -= (float)sinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                                Ball.position.Z += (float)cosinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                            }
                            else
                                bShockLegReversed = false;
                        }
                    }
                    // Player2 scores and Player1 is hit once Z passes +178.
                    CollisionCheckBallTank(ref Ball, ref Player2, ref Player1, 0, ref sEnemyActivateItem);
                    break;
                // Direction 1 runs the same zigzag toward negative Z, starting on the -X leg.
                case 1:
                    if (CollisionCheckShockBallPlayer(ref Player1, ref Player2, ref Ball) == false)
                    {
                        if (bShockLegReversed == false)
                        {
                            if (Ball.position.X > -fWallBound)
                            {
                                iGlobalVariable.GetGlobalVariable().fShockParticelRotationAngle = -55;
                                Ball.position.X -= (float)sinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                                Ball.position.Z -= (float)cosinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                            }
                            else
                                bShockLegReversed = true;
                        }
                        else
                        {
                            if (Ball.position.X < fWallBound)
                            {
                                iGlobalVariable.GetGlobalVariable().fShockParticelRotationAngle = 65;
                                Ball.position.X += (float)sinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                                Ball.position.Z -= (float)cosinus * iGlobalVariable.GetGlobalVariable().fShockSpeed * fTime;
                            }
                            else
                                bShockLegReversed = false;
                        }
                    }
                    // Same roles as direction 0, but with the tank at -178.
                    CollisionCheckBallTank(ref Ball, ref Player2, ref Player1, 1, ref sEnemyActivateItem);
                    break;
            }       
        }//TranslateShock

        /// <summary>
        /// Moves the ball along one axis at fBallSpeed scaled by frame time. sAxis 0 is X, 2 is Z,
        /// and 1 changes nothing; sDirection 1 moves in the positive direction and any other value
        /// in the negative one. No bound is checked here. Example: fBallSpeed 240 at 1/60 s moves 4
        /// units.
        /// </summary>
        public void TranslateBall(ref Ball Ball, short sAxis, short sDirection)
        {
            float fTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            switch (sAxis)
            {
                case 0:
                    if (sDirection == 1)
                        Ball.position.X += iGlobalVariable.GetGlobalVariable().fBallSpeed * fTime;
                    else
                        Ball.position.X -= iGlobalVariable.GetGlobalVariable().fBallSpeed * fTime;
                    break;
                case 1:

                    break;
                case 2:
                    if (sDirection == 1)
                        Ball.position.Z += iGlobalVariable.GetGlobalVariable().fBallSpeed * fTime;
                    else
                        Ball.position.Z -= iGlobalVariable.GetGlobalVariable().fBallSpeed * fTime;
                    break;
            }
        }// TranslateBall
    }
}
