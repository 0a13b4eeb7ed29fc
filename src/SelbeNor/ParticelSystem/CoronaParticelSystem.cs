/*
 * Draws one textured model as a camera-facing quad that spins about its facing axis. The
 * constructor stores the view and projection matrices it is given and derives fAnimationTime from
 * fLifeTime. While bActive is true, Draw rebuilds WorldTrans, then for every effect of each mesh
 * sets the combined world-view-projection matrix, colMap and a frame offset from iAnimation before
 * drawing that mesh. model and colMap are public and must be assigned before Draw, since Draw
 * walks model.Meshes directly.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;


namespace SelbeNor.ParticelSystem
{
    public class CoronaParticelSystem
    {
        private Vector3 vPosition;
        private Vector3 vRotation;
        private Matrix cameraProjectionMatrix;
        private Matrix cameraViewMatrix = new Matrix();

        public float fLifeTimeTimer;
        public float fLifeTime = 1;
        public int iAnimation;
        public float fAnimationTime;
        public float fAnimationTimer;

        private float fBlendValue;
        private float fBlendFactor;
        private Game game;

        public bool bActive = true;
        private float fScale = 1.0f;
        private float fScaleFactor = 1.0f;

        public Model model;
        public Texture2D colMap;

        /// <summary>
        /// Fixed point the billboard turns toward in Draw; the view matrix passed to the
        /// constructor does not change it.
        /// </summary>
        private Vector3 cameraPosition = new Vector3( 592.0f,   561.0f,   0.0f  );
        private Vector3 cameraLookAt =   new Vector3(-395.0f,   -367.0f,  0.0f );

        public float fStartRotation = 1.0f;
        public float fRotation = 1.0f;
        public float fEmitterRotation;

        public Matrix WorldTrans;
        public CoronaParticelSystem(Vector3 vBallPosition, Matrix cameraProjectionMatrix, Matrix cameraViewMatrix, Game game)
        {
            this.game = game;

            this.vPosition = new Vector3(vBallPosition.X, vBallPosition.Y, vBallPosition.Z);
            this.cameraProjectionMatrix = cameraProjectionMatrix;
            this.cameraViewMatrix = cameraViewMatrix; 
            // Field initializers have already run, so with the default fLifeTime of 1 this gives
            // 0.0625, the same one-sixteenth step that Draw uses per iAnimation frame.
            this.fAnimationTime = this.fLifeTime / 16;
        }

        public void Draw(Vector3 vRotation, float fEmitterRotation)
        {
            if (bActive == true)
            {
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        // Builds the matrix from the previous WorldTrans translation, so the
                        // position persists across draws and the rotation is replaced each time.
                        // The spin angle depends only on fStartRotation and fLifeTime.
                        WorldTrans = Matrix.CreateRotationZ(MathHelper.ToRadians((float)Math.Sin(fStartRotation) * 
                                                             (float)Math.Sin(fLifeTime)) * 6000) * 
                                     Matrix.CreateBillboard(WorldTrans.Translation, cameraPosition, Vector3.Up, null);

                        // XNA multiplies row vectors, so world comes first, then view, then
                        // projection, and the shader gets a single combined matrix.
                        effect.Parameters["matWorldViewProj"].SetValue(WorldTrans * cameraViewMatrix * cameraProjectionMatrix);
                        effect.Parameters["ColorMap"].SetValue(colMap);
                        // Sixteenths per frame index: iAnimation 3 gives 0.1875, and 16 gives 1.0.
                        effect.Parameters["fAnimation"].SetValue(0.0625f * iAnimation);

                    }

                    mesh.Draw();
                }
            }
        }
    }
}
