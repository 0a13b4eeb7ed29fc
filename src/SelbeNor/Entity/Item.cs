namespace SelbeNor.Entity
{
    using SelbeNor.Interace;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using SkinnedModel;
    using System;

    /// <summary>
    /// Item that alternates between a four-second idle wait and a three-second active phase, in
    /// which it plays its animation and scales in and out.
    /// </summary>
    public class Item : BaseEntity
    {
        public bool bActivate;
        public float fActivityTimer;
        private float fItemTimer;
        private Random randomCounter;
        private IGlobalVariable iGlobalVariable;
        private AnimationPlayer animationPlayer;
        private bool bScaling;

        public AnimationPlayer ANIMATIONPLAYER
        {
            get
            {
                return this.animationPlayer;
            }
        }

        public Item(Game game)
        {
            this.iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            // Starting at scale zero keeps the item invisible until its first activation grows it.
            this.scale = 0f;
        }

        /// <summary>
        /// Must run before the first active Update, which calls animationPlayer without a null
        /// check; the model's Tag must hold SkinningData with a "Default Take" clip.
        /// </summary>
        public void LoadAnimation()
        {
            SkinningData tag = this.model.Tag as SkinningData;
            this.animationPlayer = new AnimationPlayer(tag);
            this.animationPlayer.StartClip(tag.AnimationClips["Default Take"]);
        }

        public void Update(ref GameTime gameTime)
        {
            if (this.bActivate)
            {
                this.fActivityTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                this.animationPlayer.Update(gameTime.ElapsedGameTime, true, Matrix.Identity);

                this.UpdateBoundingBox();
                this.UpdateBoundingBox();
                // Scale grows by 0.05 per Update call, not per second, so reaching 1 takes 20
                // calls within the first half second.
                if ((this.fActivityTimer < 0.5) && (this.scale < 1.0))
                {
                    this.scale += 0.05f;
                }
                // Shrinks during the last 0.6 seconds of the active phase.
                if ((this.fActivityTimer > 2.4f) && ((this.fActivityTimer < 3.0) && (this.scale > 0.0)))
                {
                    this.scale -= 0.05f;
                }
                // Past three seconds all timers and scale reset, restarting the idle wait.
                if (this.fActivityTimer > 3.0)
                {
                    this.fActivityTimer = 0f;
                    this.bActivate = false;
                    this.fItemTimer = 0f;
                    this.scale = 0f;
                }
            }
            else
            {
                this.fItemTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (this.fItemTimer > 4.0)
                {
                    if (this.randomCounter == null)
                    {
                        // Created on the first spawn only and reused afterwards.
                        this.randomCounter = new Random((int)gameTime.ElapsedRealTime.Ticks);
                    }
                    // Next excludes its upper bound, so X falls between -150 and 149.
                    this.position.X = this.randomCounter.Next(-150, 150);
                    this.position.Y = 20f;
                    this.position.Z = -5f;
                    this.bActivate = true;
                    this.fActivityTimer = 0f;
                    this.fItemTimer = 0f;
                }
            }
        }
    }
}
