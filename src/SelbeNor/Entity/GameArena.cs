/*
 * Builds and renders the game arena scene. The constructor loads every mesh, texture and effect
 * once, from the content pipeline and from the shared content manager service, and the public Draw
 * then renders them in a fixed order each frame. Static pieces, tanks and bars go through Arena
 * objects, while the animated tank generator is skinned here: its AnimationPlayer advances once
 * per frame and the model is drawn twice at different Z offsets. A hit text plane appears for one
 * second after the global bDisplayHit flag is raised, and then the flag is cleared. Because
 * GameArena is a struct, the hit timer and latch live in each copy, so callers must keep and draw
 * the same instance for the timing to carry over between frames.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;
using SelbeNor.Interace;

namespace SelbeNor.Entity
{
    public struct GameArena
    {
        /// <summary>
        /// Effect parameter names used as keys into Effect.Parameters by the skinned Draw. Each one
        /// must match a parameter declared in the SkinnedModelLightMap effect that the generator
        /// meshes are given.
        /// </summary>
        private const string World = "World";
        private const string matWorldViewProj = "matWorldViewProj";
        private const string matWorld = "matWorld";
        private const string vecLightDirBall = "vecLightDirBall";
        private const string ColorMap = "ColorMap";
        private const string NormalMap = "NormalMap";
        private const string Bones = "Bones";
        private const string View = "View";
        private const string Projection = "Projection";
        private const string Texture = "Texture";
        private const string N_Texture = "N_Texture";
        private const string S_Texture = "S_Texture";
        private const string LightMap = "LightMap";
        /// <summary>
        /// One Arena per scene piece, each given its model, maps and rotation in the constructor;
        /// Hit is created last and set up separately.
        /// </summary>
        Arena TankRight;
        Arena TankLeft;
        Arena Brick;
        Arena Canyon;
        Arena Wall;
        Arena Riverbed;
        Arena Lane;
        Arena LaneGitter;
        Arena Pipes;
        Arena HealtBarPlayer1;
        Arena HealtBarPlayer2;
        Arena PowerBarPlayer1;
        Arena PowerBarPlayer2;
        Arena PowerBarRight;
        Arena PowerBarLeft;
        Arena TankGlassRight;
        Arena TankGlassLeft;
        Arena TankLiquideRight;
        Arena TankLiquideLeft;
        Arena Hit;
        /// <summary>
        /// Service taken from game.Services. It supplies the content manager for most models, and
        /// the shared hit flags and ball position read in Draw.
        /// </summary>
        IGlobalVariable iGlobalVariable;
        Game game;

       
        /// <summary>
        /// Skinned model whose SkinningData, stored in Tag, feeds animationPlayerGenerator0 with
        /// the clip named Action.
        /// </summary>
        Model mTankGenerator0;
        AnimationPlayer animationPlayerGenerator0;
        AnimationClip acTurnGenerator0;
        Vector3 vecLightDir;
        Vector4 vecEye;

        /// <summary>
        /// Alternative hit textures; on each new hit, Draw copies one of them into Hit.COLMAP
        /// according to bIs5Hit.
        /// </summary>
        Texture2D t2DHit2,
        t2DHit5;
        /// <summary>
        /// Real-time seconds since the current hit started showing; it is reset to 0 once it
        /// reaches 1.
        /// </summary>
        float fHitTimer;
        Vector3 vBallPosition;
        /// <summary>
        /// True means the next hit frame must choose the texture and position. It stays false for
        /// the rest of that one-second display, so the plane does not follow the ball.
        /// </summary>
        bool bSetBallPosition;

        /// <summary>
        /// Maps bound to every effect of the generator model in the skinned Draw.
        /// </summary>
        Texture2D Tex_TankMain_col;
	    Texture2D Tex_TankMain_nor;
	    Texture2D Tex_TankMain_spec;
	    Texture2D tex_tank_lmp;

        #region temp transformations
        /// <summary>
        /// Reused as the out target of CreateTranslation so each skinned draw fills an existing
        /// matrix.
        /// </summary>
        Matrix  tempWorld;
        #endregion

        /// <summary>
        /// Forwarded as the last argument to every DrawWithRemapedEffect call; it starts at 0 and
        /// is replaced through changeBallLight.
        /// </summary>
        short sLight;
        

        /// <summary>
        /// A struct constructor must assign every field before it returns, which is why plain
        /// values such as tempWorld and vBallPosition are set explicitly here.
        /// </summary>
        public GameArena(Game game)
        {
            tempWorld = Matrix.Identity;
            fHitTimer = 0;
            bSetBallPosition = true;
            vecLightDir = new Vector3(0, 50, 0);
            vecEye = new Vector4(0, 0, 15, 0);
            vBallPosition = Vector3.Zero;
            this.game = game;
            // The IGlobalVariable service must be registered before construction; otherwise the
            // cast yields null and the first GetContentManager call below throws
            // NullReferenceException.
            iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));

            TankRight       = new Arena( ref game );
            TankLeft        = new Arena( ref game );
            Brick           = new Arena( ref game );
            Canyon          = new Arena( ref game );
            Wall            = new Arena( ref game );
            Riverbed        = new Arena( ref game );
            Lane            = new Arena( ref game );
            LaneGitter      = new Arena( ref game );
            Pipes           = new Arena( ref game );
            HealtBarPlayer1 = new Arena( ref game );
            HealtBarPlayer2 = new Arena( ref game );
            PowerBarPlayer1 = new Arena( ref game );
            PowerBarPlayer2 = new Arena( ref game );
            PowerBarRight   = new Arena( ref game );
            PowerBarLeft    = new Arena( ref game );
            TankGlassRight  = new Arena(ref game);
		    TankGlassLeft   = new Arena(ref game);
		    TankLiquideRight= new Arena(ref game);
		    TankLiquideLeft = new Arena(ref game);
            sLight = 0;

		
	        mTankGenerator0 = game.Content.Load<Model>( @"Game\Arena\Mesh\Mod_As_TankGenerator_00" );

	        // Replaces the effect on every mesh part with SkinnedModelLightMap so the skinned Draw
	        // can find Bones, View and the texture parameters. ContentManager caches by asset
	        // name, so all parts share one Effect instance.
	        foreach ( ModelMesh mesh in mTankGenerator0.Meshes )
	        {
		        foreach ( ModelMeshPart meshPart in mesh.MeshParts )
		        {
			        meshPart.Effect = game.Content.Load<Effect>( @"SkinnedModelLightMap" );
		        }
	        }
	        Tex_TankMain_col    = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_col");
	        Tex_TankMain_nor    = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_nor");
	        Tex_TankMain_spec   = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_spec");
	        tex_tank_lmp        = game.Content.Load<Texture2D>(@"Game\Arena\Texture\tex_tank_lmp"); 

	        // The model must be built with a processor that stores SkinningData in Tag and
	        // contains a clip named Action; otherwise construction fails at these lines.
	        SkinningData SkinningDataGenerator0 = mTankGenerator0.Tag as SkinningData;
            this.animationPlayerGenerator0 = new AnimationPlayer(SkinningDataGenerator0);
            this.acTurnGenerator0 = SkinningDataGenerator0.AnimationClips["Action"];
            // Playback starts here, but the pose only moves when Draw calls Update each frame.
            this.animationPlayerGenerator0.StartClip(acTurnGenerator0);
		    //Tank2 = right
            TankRight.model = iGlobalVariable.GetContentManager().TANK00;
            TankRight.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_col");
            TankRight.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_nor");
            TankRight.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_spec");
            TankRight.LIGHTMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\tex_tank_lmp"); 
            // Every piece gets the same −90° yaw, so they all share one orientation.
            TankRight.rotation = new Vector3(0, -MathHelper.ToRadians(90), 0);
            TankRight.RemapModel();



            TankGlassRight.model = iGlobalVariable.GetContentManager().TANKGLASS00;
            TankGlassRight.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankGlas_col_00");
            TankGlassRight.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankGlas_nor_00");
            TankGlassRight.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankGlas_spec_00");
            TankGlassRight.rotation = new Vector3(0, -MathHelper.ToRadians(90), 0);
            TankGlassRight.RemapModel();

            TankLiquideRight.model = iGlobalVariable.GetContentManager().TANKLIQUIDE00;
            TankLiquideRight.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankLiquid_col_00");
            TankLiquideRight.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankLiquid_nor_00");
            TankLiquideRight.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankLiquid_spec_00");
            TankLiquideRight.rotation = new Vector3(0, -MathHelper.ToRadians(90), 0);
            // Only the two liquids and the riverbed set bUseTimerForUV.
            TankLiquideRight.bUseTimerForUV = true;
            TankLiquideRight.RemapModel();
            //Tank1 = left
            TankLeft.model = iGlobalVariable.GetContentManager().TANK01;
            TankLeft.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_col");
            TankLeft.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_nor");
            TankLeft.LIGHTMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\tex_tank_lmp"); 
            TankLeft.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankMain_spec");
            TankLeft.rotation = new Vector3( 0, -MathHelper.ToRadians( 90 ), 0 );
            TankLeft.RemapModel();



            TankGlassLeft.model = iGlobalVariable.GetContentManager().TANKGLASS01;
            TankGlassLeft.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankGlas_col_00");
            TankGlassLeft.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankGlas_nor_00");
            TankGlassLeft.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankGlas_spec_00");
            TankGlassLeft.rotation = new Vector3(0, -MathHelper.ToRadians(90), 0);
            TankGlassLeft.RemapModel();

            TankLiquideLeft.model = iGlobalVariable.GetContentManager().TANKLIQUIDE01;
            TankLiquideLeft.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankLiquid_col_00");
            TankLiquideLeft.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankLiquid_nor_00");
            TankLiquideLeft.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_TankLiquid_spec_00");
            TankLiquideLeft.rotation = new Vector3(0, -MathHelper.ToRadians(90), 0);
            TankLiquideLeft.bUseTimerForUV = true;
            TankLiquideLeft.RemapModel();

            Canyon.model = iGlobalVariable.GetContentManager().CANYON;
            Canyon.position = new Vector3(0, 0, 0);
            Canyon.rotation = new Vector3( 0, -MathHelper.ToRadians( 90 ), 0 );
            Canyon.scale = 1;
            Canyon.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Canyon_col");
            Canyon.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Canyon_nor");
            Canyon.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Canyon_spec");
            Canyon.LIGHTMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\tex_canyon_lmp");
            Canyon.RemapModel();
            //--
            Wall.model = iGlobalVariable.GetContentManager().WALL;
            Wall.position = new Vector3(0, 0, 0);
            Wall.rotation = new Vector3(0, -MathHelper.ToRadians( 90 ), 0 );
            Wall.scale = 1;
            Wall.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Wall_col");
            Wall.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Wall_nor");
            Wall.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Wall_spec");
            Wall.LIGHTMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\tex_wall_lmp");
            Wall.RemapModel();
            //--
            Riverbed.model = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_River_00"); 
            Riverbed.rotation = new Vector3(0, -MathHelper.ToRadians(90 ), 0 );
            Riverbed.scale = 1;
            Riverbed.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_River_col");
            Riverbed.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_River_nor"); ;
            Riverbed.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_River_spec"); ;
            Riverbed.bUseTimerForUV = true;
            Riverbed.RemapModel();
            //--
            Lane.model = iGlobalVariable.GetContentManager().LANE;
            Lane.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Lane_col");
            Lane.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Lane_nor");
            Lane.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Lane_spec");
            Lane.LIGHTMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\tex_lane_lmp");
            Lane.position = new Vector3(0, 0, 0);
            Lane.rotation = new Vector3(0, -MathHelper.ToRadians(90), 0);
            Lane.RemapModel();
            //--
            LaneGitter.model = iGlobalVariable.GetContentManager().LANEGITTER;
            LaneGitter.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Lane_gitter_col");
            LaneGitter.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Lane_gitter_spec");
            LaneGitter.position = new Vector3(0, 0, 0);
            LaneGitter.rotation = new Vector3(0, -MathHelper.ToRadians(90), 0);
            LaneGitter.RemapModel();

            //--
            Pipes.model = game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_As_Pipes_00"); 
            Pipes.COLMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Pipes_col");
            Pipes.NORMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Pipes_nor");
            Pipes.SPECMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\Tex_Pipes_spec");;
            Pipes.LIGHTMAP = game.Content.Load<Texture2D>(@"Game\Arena\Texture\tex_pipes_lmp");
            Pipes.rotation = new Vector3( 0, -MathHelper.ToRadians( 90 ), 0 );
            Pipes.RemapModel();
            //Bars
            HealtBarPlayer1.model = iGlobalVariable.GetContentManager().HEALTHBAR01;
            HealtBarPlayer1.COLMAP = game.Content.Load<Texture2D>( @"Game\Arena\Texture\Tex_HealthBar_00" );
            HealtBarPlayer1.rotation = new Vector3( 0, -MathHelper.ToRadians( 90 ), 0 );
            foreach ( ModelMesh mesh in HealtBarPlayer1.model.Meshes )
            {
                foreach ( ModelMeshPart meshPart in mesh.MeshParts )
                {
                    meshPart.Effect = game.Content.Load<Effect>( @"Effects\HealthPowerBar" );
                }
            }

	       
	        HealtBarPlayer2.model = iGlobalVariable.GetContentManager().HEALTHBAR00;
	        HealtBarPlayer2.COLMAP = game.Content.Load<Texture2D>( @"Game\Arena\Texture\Tex_HealthBar_00" );
	        HealtBarPlayer2.rotation = new Vector3( 0, -MathHelper.ToRadians( 90 ), 0 );
	        foreach ( ModelMesh mesh in HealtBarPlayer2.model.Meshes )
	        {
		        foreach ( ModelMeshPart meshPart in mesh.MeshParts )
		        {
			        meshPart.Effect = game.Content.Load<Effect>( @"Effects\HealthPowerBar" );
		        }
	        }

	        PowerBarPlayer1.model = iGlobalVariable.GetContentManager().POWERBAR01;
	        PowerBarPlayer1.COLMAP = game.Content.Load<Texture2D>( @"Game\Arena\Texture\Tex_PowerBar_00" );
	        PowerBarPlayer1.rotation = new Vector3( 0, -MathHelper.ToRadians( 90 ), 0 );
	        foreach ( ModelMesh mesh in PowerBarPlayer1.model.Meshes )
	        {
		        foreach ( ModelMeshPart meshPart in mesh.MeshParts )
		        {
			        meshPart.Effect = game.Content.Load<Effect>( @"Effects\HealthPowerBar" );
		        }
	        }

	        PowerBarPlayer2.model = iGlobalVariable.GetContentManager().POWERBAR00;
	        PowerBarPlayer2.COLMAP = game.Content.Load<Texture2D>( @"Game\Arena\Texture\Tex_PowerBar_00" );
	        PowerBarPlayer2.rotation = new Vector3( 0, -MathHelper.ToRadians( 90 ), 0 );
	        foreach ( ModelMesh mesh in PowerBarPlayer2.model.Meshes )
	        {
		        foreach ( ModelMeshPart meshPart in mesh.MeshParts )
		        {
			        meshPart.Effect = game.Content.Load<Effect>( @"Effects\HealthPowerBar" );
		        }
	        }

            //HitText
		
            Hit     = new Arena(ref game);
            t2DHit2 = game.Content.Load<Texture2D>(@"Game\Ingame\Texture\hit2");
            t2DHit5 = game.Content.Load<Texture2D>(@"Game\Ingame\Texture\hit5");

            Hit.model = game.Content.Load<Model>(@"Game\Ingame\Mesh\Mod_HitPlane");
            Hit.COLMAP = game.Content.Load<Texture2D>(@"Game\Ingame\Texture\hit2");
            Hit.NORMAP = game.Content.Load<Texture2D>(@"Game\Ingame\Texture\hit2");
            foreach (ModelMesh mesh in Hit.model.Meshes)
            {
                foreach (ModelMeshPart meshPart in mesh.MeshParts)
                {
                    meshPart.Effect = game.Content.Load<Effect>(@"Effects\HitText");
                }
            }
	        
        }

        /// <summary>
        /// Draws a skinned model translated along Z by iPos, binding this frame's bone palette,
        /// camera matrices and the main-tank maps to each effect before drawing each mesh. The
        /// model's effects must expose the parameter names above, as mTankGenerator0 does after its
        /// remap.
        /// </summary>
        public void Draw( int iPos, Model model, ref Matrix cameraViewMatrix, ref Matrix cameraProjectionMatrix, AnimationPlayer animationPlayer )
        {
	        // Returns the pose from the most recent Update, so the caller must advance the player
	        // before drawing.
	        Matrix[] bones = animationPlayer.GetSkinTransforms();
	        // Only a translation is applied. For example, iPos 450 gives a world matrix that moves
	        // the model to (0, 0, 450), with no yaw or scale, unlike the Arena pieces.
	        Matrix.CreateTranslation( 0, 0, iPos, out tempWorld );
	        foreach ( ModelMesh mesh in model.Meshes )
	        {
		        foreach ( Effect effect in mesh.Effects )
		        {
			        // Parameters are set just before each mesh.Draw, so a second call with another
			        // iPos overwrites World on the shared effect without disturbing the earlier
			        // draw.
			        effect.Parameters[World].SetValue( tempWorld );
			        effect.Parameters[Bones].SetValue( bones );
			        effect.Parameters[View].SetValue( cameraViewMatrix );
			        effect.Parameters[Projection].SetValue( cameraProjectionMatrix );

			        effect.Parameters[Texture].SetValue( Tex_TankMain_col );
			        effect.Parameters[N_Texture].SetValue( Tex_TankMain_nor );
			        effect.Parameters[S_Texture].SetValue( Tex_TankMain_spec );
			        effect.Parameters[LightMap].SetValue( tex_tank_lmp );

		        }
		        mesh.Draw();
	        }
        }

        /// <summary>
        /// Stores the value that every later frame forwards to each arena piece.
        /// </summary>
        public void changeBallLight(short sSystem)
        {
            sLight = sSystem;
        }

        /// <summary>
        /// Renders the whole arena for one frame: the environment first, then the bars, tanks,
        /// generators, liquids and glass, and finally the hit text. The glass follows the liquids
        /// it encloses, and the hit plane comes last so it lands on top.
        /// </summary>
        public void Draw( ref Matrix cameraProjectionMatrix, ref Matrix cameraViewMatrix, ref GameTime gameTime, 
            short sHealthBarPlayer1, short sPowerBarPlayer1, short sHealthBarPlayer2, short sPowerBarPlayer2, Vector3 vBallPosition)
        {

            Wall.DrawWithRemapedEffect( 0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );
            Canyon.DrawWithRemapedEffect( 0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );
            Lane.DrawWithRemapedEffect( 0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );
            Riverbed.DrawWithRemapedEffect(60, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );
		   
            // Each bar receives its player's value, the player number 1 or 2, and a flag that is
            // true for power bars and false for health bars.
            HealtBarPlayer1.DrawBar( ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, sHealthBarPlayer1, 1, false );
            HealtBarPlayer2.DrawBar( ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, sHealthBarPlayer2, 2, false );
            PowerBarPlayer1.DrawBar( ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, sPowerBarPlayer1, 1, true );
            PowerBarPlayer2.DrawBar( ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, sPowerBarPlayer2, 2, true  );

            TankRight.DrawWithRemapedEffect( 0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );
            TankLeft.DrawWithRemapedEffect( 0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );  

            // The player advances once per frame by game time, before the two generator draws, so
            // both copies show the same pose.
            animationPlayerGenerator0.Update( gameTime.ElapsedGameTime, true, Matrix.Identity );


            Pipes.DrawWithRemapedEffect( 0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );
            LaneGitter.DrawWithRemapedEffect( 0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );


	        // The same generator model is drawn twice, at Z 0 and at Z 450.
	        Draw( 0, mTankGenerator0, ref cameraViewMatrix, ref cameraProjectionMatrix, animationPlayerGenerator0 );
	        Draw( 450, mTankGenerator0, ref cameraViewMatrix, ref cameraProjectionMatrix, animationPlayerGenerator0 );

            TankLiquideLeft.DrawWithRemapedEffect(10, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );
            TankLiquideRight.DrawWithRemapedEffect(10, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight );

            TankGlassLeft.DrawWithRemapedEffect(0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight);
            TankGlassRight.DrawWithRemapedEffect(0, ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime, vBallPosition,sLight); 
		    
		    
            //Hitpoint
            if (iGlobalVariable.GetGlobalVariable().bDisplayHit)
            {
                // Real time is used here, unlike the animation's game time, so the hit shows for
                // one clock second even if game time is slowed or paused.
                fHitTimer += (float)gameTime.ElapsedRealTime.TotalSeconds;

                // Runs once per hit: picks the hit5 or hit2 texture and places the plane at the
                // ball with Z forced to one end.
                if (bSetBallPosition)
                {
                    if (iGlobalVariable.GetGlobalVariable().bIs5Hit)
                        Hit.COLMAP = t2DHit5;
                    else
                        Hit.COLMAP = t2DHit2;
                    Hit.position = iGlobalVariable.GetGlobalVariable().vBallPosition;
                    // A ball Z of −37 places the plane at −150; a Z of 0 takes the else branch and
                    // gives 150.
                    if (Hit.position.Z < 0)
                        Hit.position.Z = -150;
                    else
                        Hit.position.Z = 150;
                    bSetBallPosition = false;
                }
                // The plane is drawn on each frame while under one second has passed; at 60 fps
                // that is about 60 frames. The first frame at or past one second draws nothing and
                // resets the state.
                if (fHitTimer < 1)
                {
                    // With depth test and depth write off, the plane draws over arena geometry
                    // without blocking later draws. Both settings are afterwards set to true, not
                    // to whatever they were before.
                    game.GraphicsDevice.RenderState.DepthBufferEnable = false;
                    game.GraphicsDevice.RenderState.DepthBufferWriteEnable = false;
                    Hit.DrawHit(ref cameraProjectionMatrix, ref cameraViewMatrix, ref gameTime);
                    game.GraphicsDevice.RenderState.DepthBufferEnable = true;
                    game.GraphicsDevice.RenderState.DepthBufferWriteEnable = true;
                }
                else
                {
                    // Re-arms the latch and clears the global flag, so this block stays idle until
                    // other code raises bDisplayHit again.
                    bSetBallPosition = true;
                    iGlobalVariable.GetGlobalVariable().bDisplayHit = false;
                    fHitTimer = 0;
                }
            }
            
		
        }
    }

}
