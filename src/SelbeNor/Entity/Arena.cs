/*
 * Draws the arena model and its health and power bars through a custom normal-mapping effect,
 * feeding that effect per-frame lighting values. The constructor loads the effect and looks up a
 * global-variable service. RemapModel then binds the effect to every mesh part so the draw methods
 * can set its parameters through mesh.Effects. DrawWithRemapedEffect is the main per-frame path.
 * It keeps timers in fields across calls to animate two player-critical pulse lights and a ball
 * light whose colour and range depend on a light-mode number. Texture setters must be called
 * before drawing, and COLMAP also reads the model's bones, so the model must be loaded first.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using SelbeNor.Interace;

namespace SelbeNor.Entity
{
    public class Arena : BaseEntity
    {
        /// <summary>
        /// Technique and parameter names looked up in the Arena effect; each string must match a
        /// name declared in that effect, or the indexer lookup will not find it.
        /// </summary>
        private const string NormalMapping = "NormalMapping";
        private const string matWorldViewProj = "matWorldViewProj";
        private const string matWorld = "matWorld";
        private const string vecLightDirBall = "vecLightDirBall";
        private const string ColorMap = "ColorMap";
        private const string NormalMap = "NormalMap";
        private const string SpecMap ="SpecMap";
        private const string vGlobalLight = "vGlobalLight";
        private const string bUserUVTimer = "bUserUVTimer";
        private const string fTimer ="fTimer";
        private const string LightMap = "LightMap";
        private const string bUserLightMap = "bUserLightMap";
        private const string ColorLightBall = "ColorLightBall";
        private const string fHealth = "fHealth";
        private const string strLightRange = "fLightRange1";
        private const string bCritPlayer1 = "bCritPlayer1";
        private const string bCritPlayer2 = "bCritPlayer2";
        private const string vecLightDirCrit0 = "vecLightDirCrit0";
        private const string vecLightDirCrit1 = "vecLightDirCrit1";
        private const string fLightCritRangeCrit0 = "fLightCritRangeCrit0";
        private const string fLightCritRangeCrit1 = "fLightCritRangeCrit1";

        /// <summary>
        /// Loaded once in the constructor and assigned to every mesh part by RemapModel; the draw
        /// loops use a local of the same name that hides this field.
        /// </summary>
        Effect effect;
        private Game game;
        Texture2D colMap;
        Texture2D norMap;
        Texture2D specMap;
        Texture2D lightMap;
        string text;
        float width;
        float height;
        float x;
        float y;
        public int xVertex;
        /// <summary>
        /// Accumulated UV-scroll time shared by DrawMainMenu and DrawWithRemapedEffect; only
        /// DrawWithRemapedEffect wraps it back to 0 and sends it to the shader.
        /// </summary>
        public float fTimerValue;
        public bool bUseTimerForUV = false;


        IGlobalVariable iGlobalVariable;
        Matrix[] boneTrans;
        Matrix World;
        Matrix tempWorld; 
        Matrix tempYawPitchRol;
        Matrix tempScale;
        Matrix tempTranslate;

        /// <summary>
        /// Ball light mode set by changeBallLight; DrawWithRemapedEffect tests its own sLight
        /// parameter, which hides this field inside that method.
        /// </summary>
        short sLight;
        float zHeight = 15f;
        bool bDown; 
        int iCount;
        int iCritcal0Counter;
        int iCritcal1Counter;

        public float fBlendValue = 1;
        bool bCritical;

        /// <summary>
        /// Animation state kept between frames: the laser range grows from 0, the light-range timer
        /// drives the teleport, shock and laser modes, and each critical timer runs a pulse cycle
        /// for one player.
        /// </summary>
        float fLaserLightRange;
        float fLightRangeTimer;
        float fCriticalTimerCrit0;
        float fCriticalTimerCrit1;

        /// <summary>
        /// Fixed point that DrawHit billboards face, independent of the view matrix passed in.
        /// </summary>
        Vector3 cameraPosition = new Vector3(592, 581, 0);
        /// <summary>
        /// Ball light colours sent as ColorLightBall for light modes 0 (standard), 2 (shock), 1
        /// (teleport) and 3 (laser) respectively.
        /// </summary>
        Vector4 vLightStandardBall = new Vector4(0.5f, 1, 1, 1);
        Vector4 vLightShockBall = new Vector4(1, 0.833f, 0.36f, 1);
        Vector4 vLightTeleportBall = new Vector4(0.0f, 1, 0.25f, 1f);
        Vector4 vLightLaserBall = new Vector4(1f, 0, 0, 1);

        Vector4 cColor = new Vector4(1f, 0.979f, 0.828f, 1f);
        Vector3 vUpVector =Vector3.Up;
        /// <summary>
        /// Critical-light directions for the two players, mirrored across the z axis at +150 and
        /// -150.
        /// </summary>
        Vector3 vCritLightPlayer1 = new Vector3(0,0, 150);
        Vector3 vCritLightPlayer2 = new Vector3(0,0, -150);

        /// <summary>
        /// Ball light range; mode 0 restores 150, and modes 1 and 2 animate or flash it.
        /// </summary>
        float fLightRange = 150;
        /// <summary>
        /// Current radius of each critical pulse, counted down by 10 per draw during the lit
        /// windows and reset to 200 between them.
        /// </summary>
        float fLightRangeCrit0 = 200;
        float fLightRangeCrit1 = 200;

        public Texture2D COLMAP
        {
            set
            {
                colMap = value;
                // Reads model.Bones, so the model must already be set before this setter runs.
                boneTrans = new Matrix[model.Bones.Count];
                model.CopyAbsoluteBoneTransformsTo(boneTrans);
            }
        }

        public Texture2D LIGHTMAP
        {
            set
            {
                lightMap = value;
            }
        }
        public Texture2D NORMAP
        {
            set
            {
                norMap = value;
            }
        }

        public Texture2D SPECMAP
        {
            set
            {
                specMap = value;
            }
        }

        public void changeBallLight(short sSystem)
        {
            sLight = sSystem;
        }

        public Arena(ref Game game)
        {
            tempYawPitchRol = Matrix.Identity;
            tempScale = Matrix.Identity;
            tempTranslate = Matrix.Identity;

            // The IGlobalVariable service must already be registered; DrawBar and
            // DrawWithRemapedEffect read it on every call.
            effect = game.Content.Load<Effect>(@"Effects\Arena");
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            World = Matrix.Identity;
            tempWorld = Matrix.Identity;
            this.game = game;
        }

        public void RemapModel()
        {
            // Must run before any draw method, because those methods reach the effect only through
            // mesh.Effects. Every part ends up sharing the one effect instance.
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = effect;
                }
            }
        }

        public void DrawHit(ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix, ref GameTime gameTime) 
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                  // Builds a billboard at the entity position facing the fixed cameraPosition,
                  // then folds view and projection into the same World field, giving a single
                  // world-view-projection matrix.
                  Matrix.CreateBillboard(ref  position, ref cameraPosition, ref vUpVector, null, out World);
                  Matrix.Multiply(ref World, ref cameraViewMatrix, out World);
                  Matrix.Multiply(ref World, ref cameraProjectionMatrix, out World);

                  effect.Parameters[matWorldViewProj].SetValue(World);
                  
                  effect.Parameters[ColorMap].SetValue(colMap);
                }
                mesh.Draw();
            }
        }

        public void DrawBar(
            ref Matrix cameraProjectionMatrix, 
            ref Matrix cameraViewMatrix, 
            ref GameTime gameTime, 
            short sHealthBarPlayer, 
            short sInitialValue,
            bool bIsPowerBar)
        {
            float fAmount = 0;

            // Health mode divides current health by that player's maximum, for example 30 of 120
            // gives 0.25. sInitialValue 1 selects player 1's maximum and any other value selects
            // player 2's.
            if (!bIsPowerBar)
            {
                fAmount =sHealthBarPlayer;
                if (sInitialValue == 1)
                {
                    fAmount = fAmount / iGlobalVariable.GetGlobalVariable().sHealtBarPlayer1;
                }
                else
                {
                    fAmount = fAmount / iGlobalVariable.GetGlobalVariable().sHealtBarPlayer2;
                }

                bCritical = false;
                // Flags the bar as critical when health drops below the shared critical threshold.
                if (sHealthBarPlayer < iGlobalVariable.GetGlobalVariable().sCritcalSection)
                {
                    bCritical = true;
                }
            }
            else
            {
                // Power mode maps levels 0 to 6 to roughly equal sixths, so level 3 gives 0.5. Any
                // level outside 0 to 6 matches no case and leaves fAmount at 0.
                switch (sHealthBarPlayer)
                {
                    case (0):
                        fAmount = 0;
                        break;
                    case (1):
                        fAmount = 0.16f;
                        break;
                    case (2):
                        fAmount = 0.32f;
                        break;
                    case (3):
                        fAmount = 0.5f;
                        break;
                    case (4):
                        fAmount = 0.66f;
                        break;
                    case (5):
                        fAmount = 0.83f;
                        break;
                    case (6):
                        fAmount = 1;
                        break;
                }
            }

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // XNA multiplies row vectors, so the vertex is rotated first (yaw from
                    // rotation.Y, pitch from rotation.X, roll from rotation.Z), then scaled, then
                    // translated.
                    Matrix matLocal = Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z) *
                                        Matrix.CreateScale(scale) *
                                        Matrix.CreateTranslation(position);

                    Matrix.Multiply(ref matLocal, ref cameraViewMatrix, out matLocal);
                    Matrix.Multiply(ref matLocal, ref cameraProjectionMatrix, out matLocal);


                    effect.Parameters[matWorldViewProj].SetValue(matLocal);
                    effect.Parameters[ColorMap].SetValue(colMap);

                    // The shader receives the fill fraction, nominally 0 to 1, as fHealth.
                    effect.Parameters[fHealth].SetValue(fAmount);
                }
                mesh.Draw();
            }
        }

        public void DrawMainMenu(
                         Matrix cameraProjectionMatrix,
                         Matrix cameraViewMatrix,
                         ref GameTime gameTime,
                         Vector3 vBallPosition)
        {
            // Uses game time here, while DrawWithRemapedEffect advances the same field with real
            // time divided by a flow intensity.
            fTimerValue = fTimerValue + (float)gameTime.ElapsedGameTime.TotalSeconds;
            
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    Matrix matLocal = Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z) *
                                        Matrix.CreateScale(scale) *
                                        Matrix.CreateTranslation(position);

                    // The world matrix is sent before matLocal is multiplied in place into
                    // world-view-projection. The shader needs the pure world matrix for lighting
                    // against the ball position.
                    effect.Parameters[matWorld].SetValue(matLocal);
                    Matrix.Multiply(ref matLocal, ref cameraViewMatrix, out matLocal);
                    Matrix.Multiply(ref matLocal, ref cameraProjectionMatrix, out matLocal);

                    effect.Parameters[matWorldViewProj].SetValue(matLocal); 
                    // The menu always uses the standard ball colour and sets neither the technique
                    // nor the light range, so those parameters keep whatever values the effect
                    // already holds.
                    effect.Parameters[ColorLightBall].SetValue(vLightStandardBall);

                    effect.Parameters[vecLightDirBall].SetValue(vBallPosition);
                    effect.Parameters[ColorMap].SetValue(colMap);
                    effect.Parameters[NormalMap].SetValue(norMap);
                    effect.Parameters[SpecMap].SetValue(specMap);
                   
                }
                mesh.Draw();
            }
        }

        public void DrawWithRemapedEffect(int iFlowIntensity,
                                          ref Matrix cameraProjectionMatrix,
                                          ref Matrix cameraViewMatrix,
                                          ref GameTime gameTime,
                                          Vector3 vBallPosition,
                                          short sLight)
        {
            // Scroll speed falls as iFlowIntensity rises: with 0.016 s elapsed and intensity 4,
            // the timer gains 0.004 per call.
            fTimerValue = fTimerValue + (float)gameTime.ElapsedRealTime.TotalSeconds / iFlowIntensity;

            // Consumes a one-shot request from the globals: the flag is cleared so the range reset
            // to 0 happens only once per request.
            if (iGlobalVariable.GetGlobalVariable().bSetCritLightCounter0Back)
            {
                iGlobalVariable.GetGlobalVariable().bSetCritLightCounter0Back = false;
                fLightRangeCrit0 = 0;
            }

            if (iGlobalVariable.GetGlobalVariable().bSetCritLightCounter1Back)
            {
                iGlobalVariable.GetGlobalVariable().bSetCritLightCounter1Back = false;
                fLightRangeCrit1 = 0;
            }
            
            // The UV timer wraps to 0 once it passes 1, but only while timer UVs are enabled;
            // otherwise it keeps growing.
            if (bUseTimerForUV)
            {
                if (fTimerValue > 1)
                {
                    fTimerValue = 0;
                }
            }

            foreach (ModelMesh mesh in model.Meshes)
            {  
                foreach (Effect effect in mesh.Effects)
                {
                    // The technique and all parameters are set on each effect before mesh.Draw so
                    // that the mesh renders with this frame's values.
                    effect.CurrentTechnique = effect.Techniques[NormalMapping];
                    Matrix matLocal = Matrix.CreateFromYawPitchRoll(rotation.Y, rotation.X, rotation.Z) *
                                                      Matrix.CreateScale(scale) *
                                                      Matrix.CreateTranslation(position);

                    // The world matrix goes to the shader before matLocal is overwritten in place
                    // with world-view-projection.
                    effect.Parameters[matWorld].SetValue(matLocal);

                    Matrix.Multiply(ref matLocal, ref cameraViewMatrix, out matLocal);
                    Matrix.Multiply(ref matLocal, ref cameraProjectionMatrix, out matLocal);

                    effect.Parameters[matWorldViewProj].SetValue(matLocal);
                    effect.Parameters[vecLightDirBall].SetValue(vBallPosition);

                    // The critical pulse has three lit windows (0.17–0.5 s, 0.65–1.2 s and 1.4–2
                    // s) separated by dark windows that send 0 and reset the radius to 200. After
                    // 2 s the timer restarts and the cycle counter increments. This runs inside
                    // the mesh and effect loops, so the timer and the 10-unit shrink advance once
                    // per effect drawn rather than once per frame.
                    if (iGlobalVariable.GetGlobalVariable().bPlayer1IsCritical)
                    {
                        effect.Parameters[bCritPlayer1].SetValue(true);
                        effect.Parameters[vecLightDirCrit0].SetValue(vCritLightPlayer1);

                        fCriticalTimerCrit0 += (float)gameTime.ElapsedRealTime.TotalSeconds;

                        if (fCriticalTimerCrit0 < 0.17)
                        {
                            effect.Parameters[fLightCritRangeCrit0].SetValue(0);
                            fLightRangeCrit0 = 200;
                        }
                        else if (fCriticalTimerCrit0 > 0.17 && fCriticalTimerCrit0 < 0.5)
                        {
                            // The value sent is read before the decrement, so from 200 the shader
                            // sees 200, 190, 180 and so on; the guard stops the shrinking once the
                            // radius reaches 0.
                            effect.Parameters[fLightCritRangeCrit0].SetValue(fLightRangeCrit0);
                            if (fLightRangeCrit0 > 0)
                            {
                                fLightRangeCrit0 -= 10;
                            }
                        }
                        else if (fCriticalTimerCrit0 > 0.5 && fCriticalTimerCrit0 < 0.65)
                        {
                            effect.Parameters[fLightCritRangeCrit0].SetValue(0);
                            fLightRangeCrit0 = 200;
                        }
                        else if (fCriticalTimerCrit0 > 0.65 && fCriticalTimerCrit0 < 1.2)
                        {
                            effect.Parameters[fLightCritRangeCrit0].SetValue(fLightRangeCrit0);
                            if (fLightRangeCrit0 > 0)
                            {
                                fLightRangeCrit0 -= 10;
                            }
                        }
                        else if (fCriticalTimerCrit0 > 1.2 && fCriticalTimerCrit0 < 1.4)
                        {
                            effect.Parameters[fLightCritRangeCrit0].SetValue(0);
                            fLightRangeCrit0 = 200;
                        }
                        else if (fCriticalTimerCrit0 > 1.4 && fCriticalTimerCrit0 < 2)
                        {
                            effect.Parameters[fLightCritRangeCrit0].SetValue(fLightRangeCrit0);
                            if (fLightRangeCrit0 > 0)
                            {
                                fLightRangeCrit0 -= 10;
                            }
                        }
                        else
                        {
                            fLightRangeCrit0 = 200;
                            fCriticalTimerCrit0 = 0;
                            iCritcal0Counter++;
                        }
                    }
                    else
                    {
                        effect.Parameters[bCritPlayer1].SetValue(false);
                    }

                    // Mirrors the player 1 pulse with its own timer, radius and counter, using the
                    // light on the opposite side.
                    if (iGlobalVariable.GetGlobalVariable().bPlayer2IsCritical)
                    {
                        
                        effect.Parameters[bCritPlayer2].SetValue(true);
                        effect.Parameters[vecLightDirCrit1].SetValue(vCritLightPlayer2);

                        fCriticalTimerCrit1 += (float)gameTime.ElapsedRealTime.TotalSeconds;

                        if (fCriticalTimerCrit1 < 0.17)
                        {
                            effect.Parameters[fLightCritRangeCrit1].SetValue(0);
                            fLightRangeCrit1 = 200;
                        }
                        else if (fCriticalTimerCrit1 > 0.17 && fCriticalTimerCrit1 < 0.5)
                        {
                            effect.Parameters[fLightCritRangeCrit1].SetValue(fLightRangeCrit1);
                            if (fLightRangeCrit1 > 0)
                            {
                                fLightRangeCrit1 -= 10;
                            }
                        }
                        else if (fCriticalTimerCrit1 > 0.5 && fCriticalTimerCrit1 < 0.65)
                        {
                            effect.Parameters[fLightCritRangeCrit1].SetValue(0);
                            fLightRangeCrit1 = 200;
                        }
                        else if (fCriticalTimerCrit1 > 0.65 && fCriticalTimerCrit1 < 1.2)
                        {
                            effect.Parameters[fLightCritRangeCrit1].SetValue(fLightRangeCrit1);
                            if (fLightRangeCrit1 > 0)
                            {
                                fLightRangeCrit1 -= 10;
                            }
                        }
                        else if (fCriticalTimerCrit1 > 1.2 && fCriticalTimerCrit1 < 1.4)
                        {
                            effect.Parameters[fLightCritRangeCrit1].SetValue(0);
                            fLightRangeCrit1 = 200;
                        }
                        else if (fCriticalTimerCrit1 > 1.4 && fCriticalTimerCrit1 < 2)
                        {
                            effect.Parameters[fLightCritRangeCrit1].SetValue(fLightRangeCrit1);
                            if (fLightRangeCrit1 > 0)
                            {
                                fLightRangeCrit1 -= 10;
                            }
                        }
                        else
                        {
                            iCritcal1Counter++;
                            fCriticalTimerCrit1 = 0;
                            fLightRangeCrit1 = 200;
                        }
                    }
                    else
                    {
                        effect.Parameters[bCritPlayer2].SetValue(false);
                    }

                    // Mode 0 restores the standard colour and a range of 150 and clears the mode
                    // timers, so switching back to 1 or 3 restarts those animations from zero.
                    if (sLight == 0)
                    {
                        fLightRange = 150;
                        effect.Parameters[ColorLightBall].SetValue(vLightStandardBall);
                        effect.Parameters[strLightRange].SetValue(fLightRange);
                        fLightRangeTimer = 0;
                        fLaserLightRange = 0;
                    }
                    else if (sLight == 1)
                    {
                        // Teleport mode shrinks the range by 25 per call for the first 0.1 s,
                        // grows it by 25 per call for the next 0.1 s, then snaps it back to 150.
                        // Six calls in the first window take it from 150 to 0.
                        fLightRangeTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;

                        if (fLightRangeTimer < 0.1)
                        {
                            fLightRange -= 25;
                        }
                        else if (fLightRangeTimer > 0.1 && fLightRangeTimer < 0.2)
                        {
                            fLightRange += 25;
                        }
                        else
                        {
                            fLightRange = 150;
                            fLightRangeTimer = 0;
                        }

                        effect.Parameters[ColorLightBall].SetValue(vLightTeleportBall);
                        effect.Parameters[strLightRange].SetValue(fLightRange);
                    }
                    else if (sLight == 2)
                    {
                        effect.Parameters[ColorLightBall].SetValue(vLightShockBall);
                        // Shock mode flashes: the call that pushes the timer past 0.1 s sends
                        // range 0 and restarts the timer, while every other call sends the current
                        // fLightRange.
                        fLightRangeTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;
                        if (fLightRangeTimer > 0.1)
                        {
                            fLightRangeTimer = 0;
                            effect.Parameters[strLightRange].SetValue(0);
                        }
                        else
                        {
                            effect.Parameters[strLightRange].SetValue(fLightRange);
                        }
                    }
                    else if (sLight == 3)
                    {
                        // Laser mode sends the current range, then grows it by 6 every 0.1 s while
                        // it is under 200. From 0 it stops at 204 after 34 steps, about 3.4 s, and
                        // only mode 0 sets it back to 0.
                        effect.Parameters[ColorLightBall].SetValue(vLightLaserBall);
                        effect.Parameters[strLightRange].SetValue(fLaserLightRange);

                        if (fLaserLightRange < 200)
                        {
                            fLightRangeTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;

                            if (fLightRangeTimer > 0.1)
                            {
                                fLightRangeTimer = 0;
                                fLaserLightRange += 6;
                            }
                        }
                    }

                    // Any sLight value other than 0 to 3 sets no ball colour or range this call,
                    // so the effect keeps the previous values.
                    effect.Parameters[ColorMap].SetValue(colMap);
                    effect.Parameters[NormalMap].SetValue(norMap);
                    effect.Parameters[SpecMap].SetValue(specMap);

                    // The timer value is sent only when timer UVs are enabled; the boolean tells
                    // the shader whether to use it.
                    if (bUseTimerForUV)
                    {
                        effect.Parameters[bUserUVTimer].SetValue(true);
                        effect.Parameters[fTimer].SetValue(fTimerValue);
                    }
                    else
                    {
                        effect.Parameters[bUserUVTimer].SetValue(false);
                    }

                    // A null light map switches light-map sampling off in the shader instead of
                    // binding a texture.
                    if (lightMap != null)
                    {
                        effect.Parameters[LightMap].SetValue(lightMap);
                        effect.Parameters[bUserLightMap].SetValue(true);
                    }
                    else
                    {
                        effect.Parameters[bUserLightMap].SetValue(false);
                    }
                }
                mesh.Draw();
            }
        }
    }
}
