/*
 * Holds one ball's flags, draws its inherited model from a fixed camera and moves the ball while
 * it flies. Draw acts only while bIsVisible is set. Update acts only while bIsFlying is set; it
 * refreshes the bounding box and then branches on sFlightDirection. In every branch a true result
 * from CollisionCheckBallPlayer ends the frame's step, and otherwise the ball is moved and tested
 * through the ball's own Logic instance. For the diagonal directions 2 to 5, bHitTheWall splits
 * each branch into a before-wall path that calls CollisionCheckBallWall and an after-wall path
 * that flips one TranslateBall argument and calls CollisionCheckBallTank instead.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using SelbeNor.Interace;

namespace SelbeNor.Entity
{
    public class Ball : BaseEntity
    {

        #region Attribute
        public Boolean bActivate = false; //die Kugel nur wird gezeichnet, wenn sie aktiviert ist
        /// <summary>
        /// When false, Update returns at once, so neither the bounding box nor the position
        /// changes.
        /// </summary>
        public Boolean bIsFlying; //flug damit die andere Spieler nicht denk dass die Kugel nicht fliest
        /// <summary>
        /// Update reads this from the Ball argument, not from this instance, and never sets it
        /// itself; in directions 2 to 5 it selects the after-wall path.
        /// </summary>
        public Boolean bHitTheWall; //wenn die Kugel die wand trifft kann den neue richtung random, dass muss vor dem Gegner nicht sehen, sonst kan er auch blöd machen.
        public Boolean bIsAFake; //die fake kuggel die player erstellt, egal wo die spieler ist, immer kommt von der mitte.
        /// <summary>
        /// Values outside 0 to 5 match no case, so a flying ball with such a value keeps its
        /// position, though its bounding box is still refreshed.
        /// </summary>
        public short sFlightDirection; //0. vertikal Player 2; 1. vertikal Player1; 2. Links-unten-nach-rechtsoben + Player2; 3. Links-unten-nach-rechtsoben + Player1; 4. rechts-unten-nach-links-oben + Player2; 5. rechts-unten-nach-links-oben + Player1;
        /// <summary>
        /// This is Draw's only gate: when false, Draw returns without touching the model or its
        /// effects.
        /// </summary>
        public Boolean bIsVisible = false;
        public int iLaserTimer = 0;
        public Boolean bShootPlayer1;
        public Boolean bShootPlayer2;
        public Boolean bAttachedToHost = true;
        public Boolean bSetPositionNew = true;
        public Boolean bSetLaserCoord = true;
        public float fLaserTranslationX;
        public float fLaserTranslationZ;


        #endregion

        #region Zugriff

        /// <summary>
        /// Each ball builds its own Logic from the game, and every move and collision test in
        /// Update goes through it.
        /// </summary>
        private Logic CLogic;
        private ISoundManager iSoundManager;

        private Matrix cameraProjectionMatrix;
        private Matrix cameraViewMatrix;
        /// <summary>
        /// The camera is fixed: the view matrix is built from this position and look-at point once
        /// in the constructor, so later changes to either do not reach Draw.
        /// </summary>
        private Vector3 cameraPosition = new Vector3(592, 561, 0);
        private Vector3 cameraLookAt = new Vector3(-395, -367, 0);
        #endregion

        #region Konstructor
        //------------- Konstructor ------------
        public Ball(ref Game game)
        {
            this.CLogic = new Logic(ref game);
            this.iSoundManager = (ISoundManager)(game.Services.GetService(typeof(ISoundManager)));

            this.cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);

            // The vertical field of view is 22 degrees, the near plane 1 and the far plane 10000;
            // the aspect ratio is read from the viewport only here, so a later viewport change is
            // not reflected.
            this.cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22f), game.GraphicsDevice.Viewport.AspectRatio, 1f, 10000f);
        }

        #endregion

        #region Methode
        public void Draw()
        {
            if (bIsVisible)
            {
                #region ka warum wenn ich dass drin lass vorher lässt
                // The foreach casts each mesh effect to BasicEffect, so the model must still carry
                // BasicEffect instances or the cast throws.
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.EnableDefaultLighting();

                        effect.PreferPerPixelLighting = true;


                        // In XNA's row-vector order the model is rotated (yaw about Y, pitch about
                        // X, roll about Z), then scaled, then moved to position; with the
                        // translation placed earlier, rotation and scale would act around the
                        // world origin instead.
                        effect.World = Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z)
                                            * Matrix.CreateScale(scale)
                                            * Matrix.CreateTranslation(position);

                        effect.Projection = cameraProjectionMatrix;
                        effect.View = cameraViewMatrix;
                    }
                    mesh.Draw();
                }
                #endregion
            }
        }

        /// <summary>
        /// bIsFlying, sFlightDirection and the bounding box come from this instance, while
        /// bHitTheWall and every Logic call use the Ball argument, so both describe the same ball
        /// only when the caller passes this ball as Ball. The players, Item and sEnemyActivateItem
        /// are handed on to Logic by reference.
        /// </summary>
        public void Update(ref GameTime gameTime, ref Ball Ball, ref Gladiator Player1, ref Gladiator Player2, ref Item Item, ref short sEnemyActivateItem)
        {
            if (this.bIsFlying == true)
            {
                // This runs before the switch, so it happens even on frames where the player check
                // stops the move.
                this.UpdateBoundingBox();
                switch (this.sFlightDirection)
                {
                    //Vertikale-fliesrichtung bei Player2
                    case 0:
                        // The vertical directions make a single TranslateBall call with first
                        // argument 2 and test the tank straight away, with no wall test.
                        if (!CLogic.CollisionCheckBallPlayer(ref Player2, ref Ball))
                        {
                            CLogic.TranslateBall(ref Ball, 2, 1);
                            // The last argument of the TranslateBall call with 2 pairs with the
                            // shooter. A 1 goes with shooter 0 and the order Player1, Player2
                            // (cases 0, 4 and 5). A 0 goes with shooter 1 and the order Player2,
                            // Player1 (cases 1, 2 and 3).
                            CLogic.CollisionCheckBallTank(ref Ball, ref Player1, ref Player2, 0/*shooter*/, ref sEnemyActivateItem);
                            CLogic.CollisionCheckBallItem(ref Player1, ref Ball, ref Item);
                            break;
                        }
                        break;

                    //Vertikale-fliesrichtung bei Player1
                    case 1:
                        // Mirror of case 0: Player1 is checked for the hit and Player2 is passed
                        // for the item.
                        if (!CLogic.CollisionCheckBallPlayer(ref Player1, ref Ball))
                        {
                            CLogic.TranslateBall(ref Ball, 2, 0);
                            CLogic.CollisionCheckBallTank(ref Ball, ref Player2, ref Player1, 1/*shooter*/, ref sEnemyActivateItem);
                            CLogic.CollisionCheckBallItem(ref Player2, ref Ball, ref Item);
                            break;
                        }
                        break;

                    //Links-unten-nach-rechts-oben-fliesrichtung bei Player2
                    case 2:
                        // Before the wall the first move is TranslateBall(0, 0) and the wall test
                        // uses 1. Once bHitTheWall is set, the first move becomes TranslateBall(0,
                        // 1) and CollisionCheckBallTank takes the wall test's place. The move with
                        // 2 stays (2, 0) on both paths.
                        if (Ball.bHitTheWall == false)
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player1, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 0);
                                CLogic.TranslateBall(ref Ball, 2, 0);
                                CLogic.CollisionCheckBallWall(ref Ball, 1);
                                CLogic.CollisionCheckBallItem(ref Player2, ref Ball, ref Item);
                                break;
                            }
                        }
                        else
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player1, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 1);
                                CLogic.TranslateBall(ref Ball, 2, 0);
                                CLogic.CollisionCheckBallTank(ref Ball, ref Player2, ref Player1, 1/*shooter*/, ref sEnemyActivateItem);
                                CLogic.CollisionCheckBallItem(ref Player2, ref Ball, ref Item);
                                break;
                            }
                        }
                        break;

                    //Links-unten-nach-rechts-oben-fliesrichtung bei Player1
                    case 3:
                        // Like case 2, but the first move's last argument is swapped (1 before the
                        // wall, 0 after) and the wall test uses 0.
                        if (Ball.bHitTheWall == false)
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player1, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 1);
                                CLogic.TranslateBall(ref Ball, 2, 0);
                                CLogic.CollisionCheckBallWall(ref Ball, 0);
                                CLogic.CollisionCheckBallItem(ref Player2, ref Ball, ref Item);
                                break;
                            }
                        }
                        else
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player1, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 0);
                                CLogic.TranslateBall(ref Ball, 2, 0);
                                CLogic.CollisionCheckBallTank(ref Ball, ref Player2, ref Player1, 1/*shooter*/, ref sEnemyActivateItem);
                                CLogic.CollisionCheckBallItem(ref Player2, ref Ball, ref Item);
                                break;
                            }
                        }
                        break;

                    //Rechts-unten-nach-links-oben-fliesrichtung im Player2
                    case 4:
                        // Like case 2, except that Player2 is checked for the hit, the move with 2
                        // is (2, 1), and the after-wall tank test uses shooter 0 with Player1
                        // first.
                        if (Ball.bHitTheWall == false)
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player2, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 0);
                                CLogic.TranslateBall(ref Ball, 2, 1);
                                CLogic.CollisionCheckBallWall(ref Ball, 1);
                                CLogic.CollisionCheckBallItem(ref Player1, ref Ball, ref Item);
                                break;
                            }
                        }
                        else
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player2, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 1);
                                CLogic.TranslateBall(ref Ball, 2, 1);
                                CLogic.CollisionCheckBallTank(ref Ball, ref Player1, ref Player2, 0/*shooter*/, ref sEnemyActivateItem);
                                CLogic.CollisionCheckBallItem(ref Player1, ref Ball, ref Item);
                                break;
                            }
                        }
                        break;

                    //Rechts-unten-nach-links-oben-fliesrichtung bei Player1
                    case 5:
                        // Relates to case 4 as case 3 does to case 2: the first move's last
                        // argument is 1 before the wall and 0 after, and the wall test uses 0.
                        if (Ball.bHitTheWall == false)
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player2, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 1);
                                CLogic.TranslateBall(ref Ball, 2, 1);
                                CLogic.CollisionCheckBallWall(ref Ball, 0);
                                CLogic.CollisionCheckBallItem(ref Player1, ref Ball, ref Item);
                                break;
                            }
                        }
                        else
                        {
                            if (!CLogic.CollisionCheckBallPlayer(ref Player2, ref Ball))
                            {
                                CLogic.TranslateBall(ref Ball, 0, 0);
                                CLogic.TranslateBall(ref Ball, 2, 1);
                                CLogic.CollisionCheckBallTank(ref Ball, ref Player1, ref Player2, 0/*shooter*/, ref sEnemyActivateItem);
                                CLogic.CollisionCheckBallItem(ref Player1, ref Ball, ref Item);
                                break;
                            }
                        }
                        break;

                }

            }
        }

        #endregion
    }
}
