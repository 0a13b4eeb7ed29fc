/*
 * Draws an entity's multi-mesh model in four ways: as a plain target, a laser aura, a shock aura
 * and a teleport aura. Each uses a custom effect whose parameters are set by name. The Load
 * methods fill the texture fields that the aura draws bind as ColorMap, so each must run before
 * its matching draw. Every draw builds a world matrix from rotation, scale and position,
 * multiplies it by the view and projection matrices and passes the result as matWorldViewProj. A
 * single fTimer accumulates elapsed time at a rate chosen by the calling draw method and drives
 * the spinning meshes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Interace;

namespace SelbeNor.Entity
{
    /// <summary>
    /// Carries public flags for flight, hits, visibility and shooting that callers read and write;
    /// inside this class only bIsVisible gates drawing.
    /// </summary>
    public class LaserTarget : BaseEntity
    {
        /// <summary>
        /// Parameter names looked up in each mesh effect; they must match the names declared in the
        /// shader.
        /// </summary>
        const string matWorldViewProj = "matWorldViewProj";
        const string ColorMap = "ColorMap";
        const string blendValue = "blendValue";

        /// <summary>
        /// Parameter names the laser aura uses for its timer; strTimer maps to the shader name
        /// fTimer, which is separate from the field of the same name.
        /// </summary>
        const string bTimer = "bTimer";
        const string pointer = "pointer";
        const string strTimer = "fTimer";
        const string arrows = "arrows";
        const string main = "main";

        /// <summary>
        /// Mesh names in the teleport model; DrawTeleport compares them with ==, so these shortened
        /// spellings must match the mesh names exactly.
        /// </summary>
        const string ring_ground_countercl = "ring_ground_countercl";
        const string twist_clockwise = "twist_clockwise";
        const string ring_small_counterclo = "ring_small_counterclo";
        const string ring_main_clockwise = "ring_main_clockwise";
        const string twist_counterclockwis = "twist_counterclockwis";

        public bool bSetPositionNew = true;
        public bool bActivate = false;

        public bool bIsFlying;
        public bool bHitTheWall = false;
        public bool bIsAFake;
        public bool bSetLaserCoord = true;
        public short sFlightDirection;

        public bool bIsVisible;
        public int iLaserTimer;
        public bool bShootPlayer1;
        public bool bShootPlayer2;

        public float fLaserTranslationX;
        public float fLaserTranslationZ;

        Logic CLogic;
        
        ISoundManager iSoundManager;

        //laser
        Texture2D t2DLaserAura1;
        Texture2D t2DLaserAura2;
        Texture2D t2DLaserAura3;

        //Teleport
        Texture2D t2DTeleportAura;

        //Shock
        Texture2D t2DSchockAura;
        /// <summary>
        /// Used only by DrawShock to pick the dimmed indices.
        /// </summary>
        Random randomCounter = new Random();

        public float fRotation;
        private int iCount;
        public GameTime gameTime;

        /// <summary>
        /// Shared animation clock in seconds, advanced at a rate set by each draw: 1x in
        /// DrawTarget, 2x in DrawLaserAura, 4x in DrawTeleport; DrawShock adds to it and then sets
        /// it to zero.
        /// </summary>
        private float fTimer;
        private int iDarkPick1, iDarkPick2;

        /// <summary>
        /// Loads the three textures bound to the main, arrows and pointer meshes in DrawLaserAura.
        /// </summary>
        public void LoadLaserAura(Microsoft.Xna.Framework.Game game)
        {
            t2DLaserAura1 = game.Content.Load<Texture2D>("Game\\Ingame\\Texture\\Tex_AuraLaser_main");
            t2DLaserAura2 = game.Content.Load<Texture2D>("Game\\Ingame\\Texture\\Tex_AuraLaser_arrows");
            t2DLaserAura3 = game.Content.Load<Texture2D>("Game\\Ingame\\Texture\\Tex_AuraLaser_pointer");
        }

        public void LoadTeleportAura(Microsoft.Xna.Framework.Game game)
        {
            
            // Loads the texture that every teleport mesh uses as ColorMap.
            t2DTeleportAura = game.Content.Load<Texture2D>("Game\\Tex_AuraTeleport");
        }

        public void LoadShockAura(Microsoft.Xna.Framework.Game game)
        {
            // Loads the texture that DrawShock binds to all meshes.
            t2DSchockAura = game.Content.Load<Texture2D>("Game\\Tex_Aurashock");
        }

        /// <summary>
        /// Draws all meshes with the entity's rotation, scale, position and colMap, with no
        /// visibility check.
        /// </summary>
        internal void Draw(ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix, short sActive)
        {
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        // XNA uses row vectors, so in the order rotation, scale, translation the
                        // rotation applies first and the translation last; rotation.Y is passed as
                        // yaw.
                        Matrix world = Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z) *
                            Matrix.CreateScale(scale) *
                            Matrix.CreateTranslation(position);

                        // Combining as world, then view, then projection gives the single matrix
                        // the shader expects; multiplying in another order would place the model
                        // wrongly.
                        Matrix.Multiply(ref world, ref cameraViewMatrix, out world);
                        Matrix.Multiply(ref world, ref cameraProjectionMatrix, out world);

                        effect.Parameters[matWorldViewProj].SetValue(world);

                        effect.Parameters[ColorMap].SetValue(colMap);
                    }
                    mesh.Draw();
                }
        }

        /// <summary>
        /// Draws the shock aura with the shock texture and sets blendValue from two random picks on
        /// each call, with no visibility check.
        /// </summary>
        internal void DrawShock(ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix, ref GameTime gameTime)
        {
            fTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    Matrix world = Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z) *
                        Matrix.CreateScale(scale) *
                        Matrix.CreateTranslation(position);

                    Matrix.Multiply(ref world, ref cameraViewMatrix, out world);
                    Matrix.Multiply(ref world, ref cameraProjectionMatrix, out world);

                    effect.Parameters[matWorldViewProj].SetValue(world);

                    effect.Parameters[ColorMap].SetValue(t2DSchockAura);

                    // Next(0, 9) yields 0 to 8, matching the loop range; both picks can land on
                    // the same index.
                    iDarkPick1 = randomCounter.Next(0, 9);
                    iDarkPick2 = randomCounter.Next(0, 9);
                    fTimer = 0;
                    // An index equal to either pick gets blendValue 0, and any other index gets 1.
                    for (int i = 0; i < 9; i++)
                    {
                        if (iDarkPick1 == i)
                        {
                            effect.Parameters[blendValue].SetValue(0);
                        }
                        else if (iDarkPick2 == i)
                        {
                            effect.Parameters[blendValue].SetValue(0);
                        }
                        else
                        {
                            effect.Parameters[blendValue].SetValue(1);
                        }
                    }
                }
                mesh.Draw();
            }
        }


        /// <summary>
        /// Draws the laser aura from three named meshes: pointer spins by itself from fTimer, while
        /// arrows and main face iRotation degrees.
        /// </summary>
        internal void DrawLaserAura(int iRotation, int iOffset, ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix, ref GameTime gameTime)
        {
            if (bIsVisible)
            {
                // Example: at 60 frames per second each call adds about 0.033, so the pointer's
                // yaw of -fTimer turns about two radians per second.
                fTimer += (float)gameTime.ElapsedGameTime.TotalSeconds * 2;

                // position is a field, so each visible call moves it by iOffset again; a nonzero
                // offset passed every frame shifts the aura further each time.
                position.Z = position.Z + iOffset;

                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        Matrix world = Matrix.Identity;

                        // A mesh whose name matches none of the three keeps the identity world
                        // matrix and whatever ColorMap and bTimer its effect held before.
                        if (mesh.Name == pointer)
                        {
                            effect.Parameters[ColorMap].SetValue(t2DLaserAura3);
                            effect.Parameters[bTimer].SetValue(false);

                            world = Matrix.CreateFromYawPitchRoll(-fTimer, rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);
                        }
                        else if (mesh.Name == arrows)
                        {
                            effect.Parameters[ColorMap].SetValue(t2DLaserAura2);
                            // Only the arrows mesh turns on the shader timer and receives fTimer,
                            // so the shader can animate it; the other meshes turn the timer off.
                            effect.Parameters[bTimer].SetValue(true);
                            effect.Parameters[strTimer].SetValue(fTimer);

                            // ToRadians converts the degree input; for example, an iRotation of 90
                            // gives a yaw of π/2.
                            world = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(iRotation), rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);
                        }
                        else if (mesh.Name == main)
                        {
                            effect.Parameters[ColorMap].SetValue(t2DLaserAura1);
                            effect.Parameters[bTimer].SetValue(false);

                            world = Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(iRotation), rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);
                        }

                        Matrix.Multiply(ref world, ref cameraViewMatrix, out world);
                        Matrix.Multiply(ref world, ref cameraProjectionMatrix, out world);

                        effect.Parameters[matWorldViewProj].SetValue(world);



                    }
                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// Uses the same transform as Draw, but only when bIsVisible is set; it advances fTimer at
        /// 1x without reading it.
        /// </summary>
        internal void DrawTarget(ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix, ref GameTime gameTime)
        {
            if (bIsVisible)
            {
                fTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        Matrix world = Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z) *
                            Matrix.CreateScale(scale) *
                            Matrix.CreateTranslation(position);

                        Matrix.Multiply(ref world, ref cameraViewMatrix, out world);
                        Matrix.Multiply(ref world, ref cameraProjectionMatrix, out world);

                        effect.Parameters[matWorldViewProj].SetValue(world);

                        effect.Parameters[ColorMap].SetValue(colMap);
                    }
                    mesh.Draw();
                }
            }
        }

        /// <summary>
        /// Draws the teleport aura: meshes named counterclockwise use yaw -fTimer and those named
        /// clockwise use +fTimer, so they turn against each other at the same rate.
        /// </summary>
        internal void DrawTeleport(ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix, ref GameTime gameTime)
        {
            if (bIsVisible)
            {
                // A rate of 4 gives about four radians of spin per second, roughly 0.64 turns.
                fTimer += (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        Matrix world = Matrix.Identity;

                        if (mesh.Name == ring_ground_countercl)
                        {
                            world = Matrix.CreateFromYawPitchRoll(-fTimer, rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);


                        }
                        else if (mesh.Name == twist_clockwise)
                        {
                            // The public fRotation drops by the elapsed seconds once for each
                            // effect of this mesh; this mesh's matrix is built from fTimer.
                            fRotation -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                            world = Matrix.CreateFromYawPitchRoll(fTimer, rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);
                        }
                        else if (mesh.Name == ring_small_counterclo)
                        {
                            world = Matrix.CreateFromYawPitchRoll(-fTimer, rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);
                        }
                        else if (mesh.Name == ring_main_clockwise)
                        {
                            world = Matrix.CreateFromYawPitchRoll(fTimer, rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);
                        }
                        else if (mesh.Name == twist_counterclockwis)
                        {
                            world = Matrix.CreateFromYawPitchRoll(-fTimer, rotation.X, rotation.Z) *
                                Matrix.CreateScale(scale) *
                                Matrix.CreateTranslation(position);
                        }

                        Matrix.Multiply(ref world, ref cameraViewMatrix, out world);
                        Matrix.Multiply(ref world, ref cameraProjectionMatrix, out world);

                        effect.Parameters[matWorldViewProj].SetValue(world);

                        // All teleport meshes share one texture and differ only in the sign of
                        // their yaw.
                        effect.Parameters[ColorMap].SetValue(t2DTeleportAura);
                    }
                    mesh.Draw();
                }
            }
        }
    }
}
