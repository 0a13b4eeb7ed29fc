/*
 * Keeps a pool of 60 particle records and draws them with a corona effect from a fixed camera.
 * AddNormalParticel claims the first inactive record, picks its model, texture and billboard mode
 * from a system number, and splits the lifetime into per-step times. Update ages each active
 * record, advances its animation step, toggles visibility for the blinking cases and returns the
 * record to the pool once its lifetime is used up. DrawAllParticel draws the active, visible
 * records, setting the shader's transform, texture and frame offset before each mesh is drawn.
 * When all 60 records are active, new requests are dropped.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Interace;
using System.Collections.Generic;

namespace SelbeNor.ParticelSystem
{
    class Emitter2
    {
        public Vector3 vStartPosition;
        public Vector3 vOrigin;
        public float fLifeTime;
        public float fSpawnTime;

        /// <summary>
        /// These are the parameter names looked up on the corona effect in Draw; they must match
        /// the names declared in the effect file.
        /// </summary>
        const string matWorldViewProj = "matWorldViewProj";
        const string ColorMap = "ColorMap";
        const string fAnimation = "fAnimation";
        /// <summary>
        /// The constructor fills this with 60 records and AddNormalParticel also counts to 60, so
        /// the two bounds must change together.
        /// </summary>
        public List<CoronaParticelSystem2> lParticelList;

        public Vector3 vRotation;
        public float fRotation;
        Matrix cameraProjectionMatrix;
        Matrix cameraViewMatrix;

        Vector3 cameraPosition = new Vector3(592, 581, 0);
        Vector3 cameraLookAt = new Vector3(-395, -367, 0);
        bool bActive;

        Model shockSmallBallModel;

        Texture2D t2dShock;
        Texture2D t2dShock2;

        Model standardModel;
        Model mTeleportModel;
        Texture2D t2DStandardTexture;
        Texture2D t2DLaserTexture;
        Texture2D t2DTeleportTexture;

        public float WorldPos;

        IGlobalVariable iGlobalVariable;
        
        /// <summary>
        /// When this is 1, every record of this emitter hides on each fourth animation step, and
        /// the system-4 blink rule in Update is skipped.
        /// </summary>
        private short sMain;
        private float fEmitterTimer = 0.0f;

        public Emitter2(Game game, short sMain)
        {
            this.sMain = sMain;

            lParticelList = new List<CoronaParticelSystem2>();

            iGlobalVariable = (IGlobalVariable)(game.Services.GetService(typeof(IGlobalVariable)));

            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            // The near plane is 100 and the far plane 5000, so particles nearer than 100 units or
            // farther than 5000 from the camera are clipped.
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22.0f), game.GraphicsDevice.Viewport.AspectRatio,
                100f, 5000f);

            #region Ladet die Texter
            t2dShock = game.Content.Load<Texture2D>(@"Particel\BallShock\Tex_BallSchock");
            t2dShock2 = game.Content.Load<Texture2D>(@"Particel\BallShock\Tex_BallSchock_sta");
            standardModel = game.Content.Load<Model>(@"Particel\Mod_BallStandard_Template");

            t2DStandardTexture = game.Content.Load<Texture2D>(@"Particel\BallStandard\Tex_BallStandard");
            t2DLaserTexture = game.Content.Load<Texture2D>(@"Particel\BallLaser\Tex_BallLaser");

            t2DTeleportTexture = game.Content.Load<Texture2D>(@"Particel\BallTeleport\Tex_BallTeleport");

            foreach (ModelMesh mesh in standardModel.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    // The corona effect replaces every part's effect so that Draw can set
                    // matWorldViewProj, ColorMap and fAnimation. The content manager hands back
                    // its cached instance for a repeated asset name, so the parts share one effect
                    // whose parameters are set just before each mesh.Draw.
                    meshPart.Effect = game.Content.Load<Effect>(@"Effects\ParticelSystemCorona");
                }
            }
            mTeleportModel = game.Content.Load<Model>(@"Particel\Mod_BallSphere_Teleport");

            foreach (ModelMesh mesh in mTeleportModel.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = game.Content.Load<Effect>(@"Effects\ParticelSystemCorona");
                }
            }
            #endregion
            
            #region Particelliste
            for (int i = 0; i < 60; i++)
            {
                CoronaParticelSystem2 cComCps = new CoronaParticelSystem2(Vector3.Zero, Matrix.Identity, Matrix.Identity);
                cComCps.bActive = false;

                lParticelList.Add(cComCps);
            }
            #endregion
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < lParticelList.Count; i++)
            {
                if (lParticelList[i].bActive)
                {
                    lParticelList[i].fLifeTimeTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    lParticelList[i].fAnimationTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // The timer is reset to 0 rather than reduced by fAnimationTime, so any
                    // overshoot is lost. With fAnimationTime 0.1 and 0.03-second updates, the
                    // timer passes 0.1 only at 0.12, so a 1.6-second life shows about 13 steps
                    // instead of 16.
                    if (lParticelList[i].fAnimationTimer > lParticelList[i].fAnimationTime)
                    {
                        lParticelList[i].fAnimationTimer = 0;
                        lParticelList[i].iAnimation++;

                        // With sMain 1 the record hides on steps 4, 8, 12 and so on; otherwise
                        // only system 4 blinks, hiding on every even step. Visibility is
                        // recomputed only when a step advances.
                        if (this.sMain == 1)
                        {
                            if (lParticelList[i].iAnimation % 4 == 0)
                            {
                                lParticelList[i].bIsVisible = false;
                            }
                            else
                            {
                                lParticelList[i].bIsVisible = true;
                            }
                        }
                        else if (lParticelList[i].sSystem == 4)
                        {
                            if (lParticelList[i].iAnimation % 2 == 0)
                            {
                                lParticelList[i].bIsVisible = false;
                            }
                            else
                            {
                                lParticelList[i].bIsVisible = true;
                            }
                        }
                    }

                    // Expiry clears the lifetime, rotations and step, and sets bIsVisible back to
                    // true so a reused record does not start hidden. fAnimationTimer keeps its
                    // leftover value, and the look fields stay until the next claim overwrites
                    // them.
                    if (lParticelList[i].fLifeTimeTimer > lParticelList[i].fLifeTime)
                    {
                        lParticelList[i].iAnimation = 0;
                        lParticelList[i].bActive = false;
                        lParticelList[i].fLifeTimeTimer = 0;
                        lParticelList[i].fEmitterRotation = 0;
                        lParticelList[i].fRotation = 0;
                        lParticelList[i].fStartRotation = 0;
                        lParticelList[i].fLifeTime = 0;
                        lParticelList[i].bIsVisible = true;

                        
                    }
                }
            }

        }

        public void DrawAllParticel()
        {
            for (int i = 0; i < lParticelList.Count; i++)
            {
                // Records hidden by blinking still age in Update; they are only skipped here.
                if (lParticelList[i].bActive && lParticelList[i].bIsVisible)
                {
                    Draw(lParticelList[i]);
                }
            }
        }

        private void Draw(CoronaParticelSystem2 cps)
        {
            // Each branch below assigns WorldTrans before the two in-place multiplies, so the
            // stored world-view-projection matrix does not compound from one draw to the next.
            foreach (ModelMesh mesh in cps.model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    if(cps.bBillboard)
                    {
                        if (!cps.bStaticRotation)
                        {
                            // The angle is ToRadians of sin(fStartRotation) times sin(fLifeTime),
                            // multiplied by 6000. Neither input changes in this class while the
                            // record is active, so each particle keeps one fixed tilt while the
                            // billboard keeps facing cameraPosition.
                            cps.WorldTrans =
                            Matrix.CreateRotationZ(MathHelper.ToRadians((float)Math.Sin(cps.fStartRotation) * (float)Math.Sin(cps.fLifeTime)) * 6000) *
                            Matrix.CreateBillboard(cps.vPosition, cameraPosition, Vector3.Up, null);
                        }
                        else
                        {
                            cps.WorldTrans = Matrix.CreateTranslation(cps.vPosition);

                        }
                    }
                    else
                    {
                        // The scale drops by fAnimationTime on each pass over an effect, so
                        // shrinking follows draw calls rather than time. A 1.6-second life gives
                        // 0.1 per pass and a scale of 0.5 after five passes.
                        cps.fScale -= cps.fAnimationTime;
                        cps.WorldTrans = Matrix.CreateScale(cps.fScale) *
                                        Matrix.CreateTranslation(cps.vPosition);
                    }

                    // The order is world, then view, then projection in row-vector form, giving
                    // the single matrix the shader reads as matWorldViewProj.
                    Matrix.Multiply(ref cps.WorldTrans, ref cameraViewMatrix, out cps.WorldTrans);
                    Matrix.Multiply(ref cps.WorldTrans, ref cameraProjectionMatrix, out cps.WorldTrans);

                    effect.Parameters[matWorldViewProj].SetValue(cps.WorldTrans);

                    effect.Parameters[ColorMap].SetValue(cps.colMap);

                    // This is the frame offset within the strip: with 16 frames each step adds
                    // 0.0625, so step 5 gives 0.3125.
                    effect.Parameters[fAnimation].SetValue((float)(1.0 / cps.iAnimationSet) * cps.iAnimation);

                    

                    
                }
                mesh.Draw();
            }
        }


        /// <summary>
        /// Claims the first inactive record in list order; if all 60 are active, the call does
        /// nothing. sSystem 0 to 4 sets the look, while any other value activates the record with
        /// the sSystem, model, texture and frame count left from its earlier use.
        /// </summary>
        internal void AddNormalParticel(Vector3 vPosition, float fStartRotation, float fLiveTime, short sSystem)
        {
            for (int i = 0; i < 60; i++)
            {
                if (!lParticelList[i].bActive)
                {
                    lParticelList[i].bActive = true;
                    lParticelList[i].vPosition = vPosition;

                    #region Switch System
                    if (sSystem == 0)
                    {
                        lParticelList[i].sSystem = sSystem;
                        lParticelList[i].bBillboard = true;
                        lParticelList[i].colMap = t2DStandardTexture;
                        lParticelList[i].bStaticRotation = false;
                        lParticelList[i].iAnimationSet = 16;
                        lParticelList[i].model = standardModel;
                        lParticelList[i].fScale = 1f;
                        
                    }
                    else if (sSystem == 1)
                    {
                        lParticelList[i].sSystem = sSystem;
                        lParticelList[i].bBillboard = false;
                        // System 1 is the only one of these set without billboarding, so Draw
                        // sends it down the shrinking-scale path.
                        lParticelList[i].colMap = t2DTeleportTexture;
                        lParticelList[i].model = mTeleportModel;
                        lParticelList[i].bStaticRotation = false;
                        lParticelList[i].iAnimationSet = 16;
                        lParticelList[i].model = mTeleportModel;
                        lParticelList[i].fScale = 1f;
                    }
                    else if (sSystem == 2)
                    {
                        lParticelList[i].sSystem = sSystem;
                        lParticelList[i].bBillboard = true;
                        lParticelList[i].colMap = t2dShock;
                        lParticelList[i].bStaticRotation = false;
                        lParticelList[i].iAnimationSet = 16;
                        lParticelList[i].model = standardModel;
                        lParticelList[i].fScale = 1f;

                    }
                    else if (sSystem == 3)
                    {
                        lParticelList[i].sSystem = sSystem;
                        lParticelList[i].bBillboard = true;
                        lParticelList[i].colMap = t2DLaserTexture;
                        lParticelList[i].bStaticRotation = false;
                        lParticelList[i].iAnimationSet = 16;
                        lParticelList[i].model = standardModel;
                        lParticelList[i].fScale = 1f;
                    }
                    else if (sSystem == 4)
                    {
                        lParticelList[i].sSystem = sSystem;
                        lParticelList[i].bBillboard = true;
                        lParticelList[i].colMap = t2dShock2;
                        lParticelList[i].bStaticRotation = false;
                        lParticelList[i].iAnimationSet = 16;
                        lParticelList[i].model = standardModel;
                        lParticelList[i].fScale = 1f;
                    }
                    #endregion


                    lParticelList[i].WorldTrans = Matrix.CreateTranslation(vPosition);
                    lParticelList[i].fStartRotation = fStartRotation;
                    lParticelList[i].fLifeTime = fLiveTime;
                    // Splits the life evenly over the frames: fLiveTime 0.8 with 16 frames gives
                    // 0.05 seconds per step, the same value Draw subtracts from the scale of a
                    // non-billboard record.
                    lParticelList[i].fAnimationTime = fLiveTime / lParticelList[i].iAnimationSet;
                    // Ends the loop so that each call claims at most one record.
                    i = 60;
                }
            }
        }
    }
}
