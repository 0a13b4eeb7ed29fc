using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace SelbeNor.ParticelSystem
{
    /// <summary>
    /// Particles System of Corona
    /// </summary>
    public class CoronaParticelSystem2
    {
        /// <summary>
        /// Static Rotation of the Model
        /// </summary>
        public bool bStaticRotation = false;
        /// <summary>
        /// Rotation of the model
        /// </summary>
        public float fRotationAngle = 0;
        /// <summary>
        /// Position of the Particle
        /// </summary>
        public Vector3 vPosition;
        /// <summary>
        /// Rotation of the Particle
        /// </summary>
        private Vector3 vRotation;
        /// <summary>
        /// Billboard, to see the particle from every side
        /// </summary>
        public bool bBillboard = true;
        /// <summary>
        /// Scaling of the Particle
        /// </summary>        
        public float fScale = 1;
        /// <summary>
        /// 3D Model for the Particle
        /// </summary>
        public Model model;
        /// <summary>
        /// Color Map of the Model
        /// </summary>
        public Texture2D colMap;
        /// <summary>
        /// Visible
        /// </summary>
        public bool bIsVisible = true;
        /// <summary>
        /// The Particle life Time.
        /// </summary>
        public float fLifeTime = 1;
        /// <summary>
        /// Timer of the Particle
        /// </summary>
        public float fLifeTimeTimer = 0;
        /// <summary>
        /// Aktiv
        /// </summary>
        public bool bActive = true;
        /// <summary>
        /// The Animations scratch for the 2D Animation off the Particle
        /// </summary>
        public int iAnimation = 0;
        /// <summary>
        /// The Animation Set, if the Animations scratch is empty
        /// </summary>
        public int iAnimationSet = 16;
        /// <summary>
        /// The Time for Animation
        /// </summary>
        public float fAnimationTime = 0;
        /// <summary>
        /// The Animation timer
        /// </summary>
        public float fAnimationTimer = 0;
        /// <summary>
        /// Blend Value off the Particle
        /// </summary>
        private float fBlendValue;
        /// <summary>
        /// Blend Faktor off the Particle
        /// </summary>
        private float fBlendFactor;
        /// <summary>
        /// Scale Faktor off the Particle
        /// </summary>
        private float fScaleFactor = 1;
        /// <summary>
        /// If rotate the particle, rotate the partile to these direction
        /// </summary>
        public float fStartRotation = 1;
        /// <summary>
        /// If rotate the particle, how fast
        /// </summary>
        public float fRotation = 1;
        /// <summary>
        /// Game
        /// </summary>
        private Game game;
        /// <summary>
        /// Particels on wich System
        /// </summary>
        public short sSystem = 0;
        /// <summary>
        /// Emitter rotation and world transform are public and not set in this class; whoever
        /// drives the particle fills them in.
        /// </summary>
        public float fEmitterRotation = 0;

        public Matrix WorldTrans;


        /// <summary>
        /// Constructor: Particle Physic
        /// </summary>
        /// <param name="vBallPosition">Ball position</param>
        public CoronaParticelSystem2(Vector3 vBallPosition, Matrix cameraProjectionMatrix, Matrix cameraViewMatrix)
        {
            // The position is copied from the given ball position; the camera matrices are
            // accepted but not stored.
            this.vPosition = new Vector3(
                vBallPosition.X,
                vBallPosition.Y,
                vBallPosition.Z);

            // Animation frame time is the lifetime spread over the frame count, e.g. 1 / 16 =
            // 0.0625 per frame. This uses the field defaults, because nothing has been assigned
            // yet when the constructor runs.
            this.fAnimationTime = this.fLifeTime / iAnimationSet;
        }
    }
}
