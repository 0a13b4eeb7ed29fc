/*
 * Loads the ball sphere textures, extra colour maps and a plane model whose mesh parts all get the
 * corona effect, and drives two Emitter2 instances from the selected ball system. changeBallPS
 * stores a system number in sPS and swaps the ball's colour map. Update accumulates time and a
 * sine-driven start rotation, spawns particles at the ball position into the emitters according to
 * sPS, and advances both emitters. Draw sets additive, alpha-tested render state that reads depth
 * without writing it, draws the main emitter, adds the shock emitter only when the last spawning
 * system was 2, then turns blending off and depth writes back on.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Entity;

namespace SelbeNor.ParticelSystem
{
    public class ParticelSystemManager
    {
        private List<CoronaParticelSystem> lCoronaParticelSystem;
        private List<CoronaParticelSystem> lCoronaTemp;

        private Model shockSmallBallModel;

        private float fTime;

        private Texture2D coronaTexture;

        private Game game;

        Texture2D LaserColMap;
        Texture2D ShockColMap;
        Texture2D TeleportColMap;

        Texture2D t2dSphereStandard;
        Texture2D t2dSphereShock;
        Texture2D t2dSphereTeleport;
        Texture2D t2dSphereLaser;

        Emitter2 MainEmitter;
        Emitter2 MainShockEmitter;

        /// <summary>
        /// Values outside 0 to 3 are still stored in sPS but leave the ball's colour map as it was,
        /// and Update then spawns no new particles for them.
        /// </summary>
        public void changeBallPS(short sSystem, ref Ball CBall)
        {
            sPS = sSystem;

            switch (sSystem)
            { 
                case 0: CBall.colMap = t2dSphereStandard; break;
                case 1: CBall.colMap = t2dSphereTeleport; break;
                case 2: CBall.colMap = t2dSphereShock;    break;
                case 3: CBall.colMap = t2dSphereLaser;    break;
            }
        }

        /// <summary>
        /// Selected system, written only by changeBallPS and read by Update; as a field it starts
        /// at 0.
        /// </summary>
        short sPS;
        public ParticelSystemManager(Game game)
        {
            this.game = game;

            MainEmitter = new Emitter2(game,0);
            MainShockEmitter = new Emitter2(game,1);
  
            t2dSphereStandard = game.Content.Load<Texture2D>("Particel\\Tex_BallSphereStandard");
            t2dSphereShock = game.Content.Load<Texture2D>("Particel\\Tex_BallSphereShock");
            t2dSphereTeleport = game.Content.Load<Texture2D>("Particel\\Tex_BallSphereTeleport");
            t2dSphereLaser = game.Content.Load<Texture2D>("Particel\\Tex_BallSphereLaser");

            LaserColMap = game.Content.Load<Texture2D>("Particel\\BallLaser\\Tex_BallLaser");
            ShockColMap = game.Content.Load<Texture2D>("Particel\\BallShock\\Tex_BallSchock");
            TeleportColMap = game.Content.Load<Texture2D>("Particel\\BallTeleport\\Tex_BallTeleport");

            lCoronaTemp = new List<CoronaParticelSystem>();
            lCoronaParticelSystem = new List<CoronaParticelSystem>();

            shockSmallBallModel = game.Content.Load<Model>("Particel\\mod_shockspheresPlane");

            // ContentManager caches by asset name, so every mesh part ends up sharing one corona
            // Effect instance.
            foreach (ModelMesh mesh in shockSmallBallModel.Meshes)
            {
                foreach (ModelMeshPart meshpart in mesh.MeshParts)
                {
                    meshpart.Effect = game.Content.Load<Effect>("Effects\\ParticelSystemCorona");
                }
            }
        }

        float fStartRotation = 0;
        int iTemp = 1;

        private float fTimer = 0;

        float fEmitterAngle = 1;
        private void RotateEmitter(ref Emitter eMitter)
        {
            fEmitterAngle +=  0.001f;

            Matrix matEmitter = Matrix.CreateTranslation(eMitter.vOrigin.X, eMitter.vOrigin.Y, eMitter.vOrigin.Z);

            matEmitter *= Matrix.CreateRotationZ(MathHelper.ToDegrees(fEmitterAngle));

            Matrix matOffset = Matrix.CreateTranslation(0, 0, 0);

            matEmitter = matOffset * matEmitter;

            eMitter.vStartPosition.Z = matEmitter.Translation.Z / 6.0f;
        }

        float fIRotationTimer = 0;
        short sSystem = 0;

        public void Update(ref GameTime gameTime, ref Ball CBall, ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix)  
        {
            fTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            fIRotationTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Adds the sine of the accumulated time each call, so the start rotation rises and
            // falls instead of growing steadily: near 1.57 seconds it adds about 1, near 3.14
            // about 0.
            fStartRotation += (float)Math.Sin(fIRotationTimer);

            // Runs after the sine has been added, so a NaN timer is cleared only for later calls.
            if (float.IsNaN(fIRotationTimer))
            {
                fIRotationTimer = 0;
            }

            // No particles are spawned until more than a tenth of a second of game time has
            // accumulated.
            if (fTimer > 0.1)
            {
                if (sPS == 0)
                {
                    // sSystem remembers the last system that actually spawned; Draw uses it to
                    // decide whether the shock emitter is drawn.
                    sSystem = sPS;
                    MainEmitter.AddNormalParticel(CBall.position, fStartRotation, 0.2f, 0);
           
                }
                else if (sPS == 1)
                {
                    sSystem = sPS;
                    MainEmitter.AddNormalParticel(CBall.position, fStartRotation, 0.2f, 1);
                }  
                else if (sPS == 2)
                {
                    // The shock system is the only one that feeds both emitters and passes 0.5
                    // instead of 0.2.
                    sSystem = sPS;
                    MainEmitter.AddNormalParticel(CBall.position, fStartRotation, 0.5f, 4);
                    MainShockEmitter.AddNormalParticel(CBall.position, fStartRotation, 0.5f, 2);
                }
                else if (sPS == 3)
                {
                    sSystem = sPS;
                    MainEmitter.AddNormalParticel(CBall.position, fStartRotation, 0.2f, 3);
                }
            }

                // Both emitters advance on each call whatever the system, so existing shock
                // particles keep moving even when Draw stops showing them.
                MainEmitter.Update(gameTime);
                MainShockEmitter.Update(gameTime);
        }


        public void Draw()
        {
            // Source-alpha additive blending brightens overlapping particles, the alpha test drops
            // fully transparent pixels, and depth testing stays on with writes off, so scene
            // geometry hides particles but particles do not hide each other.
            game.GraphicsDevice.RenderState.PointSpriteEnable = true;
            game.GraphicsDevice.RenderState.PointSizeMax = 256;
            game.GraphicsDevice.RenderState.AlphaBlendEnable = true;
            game.GraphicsDevice.RenderState.AlphaBlendOperation = BlendFunction.Add;
            game.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
            game.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
            game.GraphicsDevice.RenderState.AlphaTestEnable = true;
            game.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.Greater;
            game.GraphicsDevice.RenderState.ReferenceAlpha = 0;
            game.GraphicsDevice.RenderState.DepthBufferEnable = true;
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;


            MainEmitter.DrawAllParticel();

            if(sSystem == 2)
            {
                MainShockEmitter.DrawAllParticel();
            }

            // Blending off and depth writes on again so later draws are neither additive nor left
            // out of the depth buffer.
            game.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            game.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;
            
        }
    }
}
