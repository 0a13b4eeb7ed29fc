/*
 * Wraps one gladiator's skinned-model animation: an AnimationPlayer, its named clips and a set of
 * flags that record which clip is meant to be playing. LoadAnimation must run first; it pulls the
 * shared skinning data from the IGlobalVariable game service, builds the player, looks up every
 * clip by name and starts idle. StartAnimation switches clips on request, each request guarded by
 * the flags, while AnimationUpdate advances the player every frame and returns timed clips (shoot,
 * walks, perfect hit) to idle near their end. Because this is a struct, copies keep separate flags
 * but share the same AnimationPlayer object.
 */
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace SelbeNor.Main
{
    public struct PlayerAnimation
    {
        // deklaration
        AnimationPlayer animationPlayer;
        /// <summary>
        /// All clips stay null until LoadAnimation; StartAnimation checks only the player for null,
        /// so clips and player are filled together there.
        /// </summary>
        AnimationClip acIdlePlayer, acWalkLeftPlayer, acWalkRightPlayer, acShootPlayer, acPerfectHitPlayer, acDiePlayer, acWinningPlayer, acLooseRound;


        // bools
        bool bAnimationRunning,bAnimationIdleRunning, bAnimationWalkLeftRunning, bAnimationWalkRightRunning, bAnimationShootRunning, bAnimationPerfectHitRunning, bAnimationDieRunning, bAnimationWinningRunning, bAnimationLooseRoundRunning;
        /// <summary>
        /// Looked up lazily on the first LoadAnimation call and then reused for later loads on the
        /// same struct value.
        /// </summary>
        SelbeNor.Interace.IGlobalVariable iGlobalVariable;

        // constructor
        public PlayerAnimation(ref Microsoft.Xna.Framework.Game game)
        {
            // A struct constructor has to assign every field before it returns, which is why each
            // flag and clip is set explicitly here.
            this.iGlobalVariable = null;
            this.bAnimationRunning = false;
            this.bAnimationIdleRunning = false;
            this.bAnimationWalkLeftRunning = false;
            this.bAnimationWalkRightRunning = false;
            this.bAnimationShootRunning = false;
            this.bAnimationPerfectHitRunning = false;
            this.bAnimationDieRunning = false;
            this.bAnimationWinningRunning = false;
            this.bAnimationLooseRoundRunning = false;

            this.acIdlePlayer = null;
            this.acWalkLeftPlayer = null;
            this.acWalkRightPlayer = null;
            this.acShootPlayer = null;
            this.acPerfectHitPlayer = null;
            this.acDiePlayer = null;
            this.acWinningPlayer = null;
            this.acLooseRound = null;

            // A null player marks the not-yet-loaded state; StartAnimation ignores every request
            // while it is null.
            this.animationPlayer = null;
            
        }
        /// <summary>
        /// Exposes the player so callers can read its current pose; returns null before
        /// LoadAnimation.
        /// </summary>
        public AnimationPlayer ANIMATIONPLAYER
        {
            get
            {
                return this.animationPlayer;
            }
        }

        /// <summary>
        /// Loads the Player animation by its skinning data and sets the standard player animation to animation idle
        /// </summary>
        /// <param name="model"> Model the skinning data comes from</param>
        /// <param name="sPlayer">Player identifier, 0 = Player 1, 1 = Player 2</param>
        /// <param name="game">Actual Game which extends the Microsoft.Xna.Framework.game interface</param>
        public void LoadAnimation(Model model, short sPlayer,ref Microsoft.Xna.Framework.Game game)
        {
            // If the service is not registered, GetService yields null and the call below fails;
            // if another type is registered, the cast throws.
            if (iGlobalVariable == null)
            {
                iGlobalVariable = (SelbeNor.Interace.IGlobalVariable)game.Services.GetService(typeof(SelbeNor.Interace.IGlobalVariable));
    
            }
            
            SkinningData sd;
                // Every player gets the same gladiator skinning data; only the idle clip differs
                // per player below.
                iGlobalVariable.getGladiatorSkinningData(out sd);

            // the animation clips links to these skinningdata in the gladiator model model

            // create animation player, get the assigned skinningdata from the global variable service - to asign it to an AnimationPlayer
            this.animationPlayer = new AnimationPlayer(sd);

            // Only 0 selects "idle"; any other value, for example 1 or 7, selects "idle2". A clip
            // name missing from the dictionary makes its lookup fail.
            if (sPlayer == 0)
                acIdlePlayer = sd.AnimationClips["idle"];
            else 
                acIdlePlayer = sd.AnimationClips["idle2"];

            acWalkLeftPlayer = sd.AnimationClips["run_left"];
            acWalkRightPlayer = sd.AnimationClips["run_right"];
            acShootPlayer = sd.AnimationClips["shoot"];
            acPerfectHitPlayer = sd.AnimationClips["perfect_hit"];
            acDiePlayer = sd.AnimationClips["die"];
            acWinningPlayer = sd.AnimationClips["win_round"];
            acLooseRound = sd.AnimationClips["lose_round"];

            // Starting idle together with setting its flags keeps the flags in step with the clip
            // that is actually playing.
            animationPlayer.StartClip(acIdlePlayer);
            this.bAnimationRunning = true;
            this.bAnimationIdleRunning = true;

        }


        /// <summary>
        /// animation update function
        /// </summary>
        /// <param name="gameTime">time in ms for stopping the animations</param>
        public void AnimationUpdate(Microsoft.Xna.Framework.GameTime gameTime)
        {

                // Advances the clip before any early return, so die, win and lose clips still move
                // even though nothing below can end them.
                this.animationPlayer.Update(gameTime.ElapsedGameTime,true,Microsoft.Xna.Framework.Matrix.Identity);

                // dying, losing or winning should not be interrupted
                if (bAnimationDieRunning == true || bAnimationLooseRoundRunning == true || bAnimationWinningRunning == true)
                    return;

                // if shoot anim is playing, we entering a animation which is stelled into the idle animation
                if (bAnimationShootRunning == true)
                {
                    // Ends the clip once t + t/10 exceeds the duration, i.e. after about 91% of
                    // it. For a 1000 ms clip: at 900 ms, 900 + 90 = 990 keeps playing; at 910 ms,
                    // 910 + 91 = 1001 switches to idle. The idle flag is not set here, so a later
                    // Idle request still passes its guard and restarts idle.
                    if (this.animationPlayer.CurrentTime.TotalMilliseconds + animationPlayer.CurrentTime.TotalMilliseconds / 10 > this.animationPlayer.CurrentClip.Duration.TotalMilliseconds)
                    {
                        bAnimationShootRunning = false;
                        animationPlayer.StartClip(acIdlePlayer);
                        return;
                    }
                }
                else if (bAnimationWalkLeftRunning == true)
                {
                    // Walk clips use the same 91% cut-off and only play once per request; a held
                    // walk input must request the clip again after it drops back to idle.
                    if (this.animationPlayer.CurrentTime.TotalMilliseconds + animationPlayer.CurrentTime.TotalMilliseconds / 10 > this.animationPlayer.CurrentClip.Duration.TotalMilliseconds)
                    {
                        bAnimationWalkLeftRunning = false;
                        animationPlayer.StartClip(acIdlePlayer);
                        return;
                    }

                }
                else if (bAnimationWalkRightRunning == true)
                {
                    // Checked only when neither shoot nor the left walk is flagged, because the
                    // branches are exclusive and shoot is tested first.
                    if (this.animationPlayer.CurrentTime.TotalMilliseconds + animationPlayer.CurrentTime.TotalMilliseconds / 10 > this.animationPlayer.CurrentClip.Duration.TotalMilliseconds)
                    {
                        bAnimationWalkRightRunning = false;
                        animationPlayer.StartClip(acIdlePlayer);
                        return;
                    }

                }
                else if (bAnimationPerfectHitRunning == true)
                {
                    // A perfect hit returns to idle like a shot, unless a shot flag is also set,
                    // in which case only the shot is timed.
                    if (animationPlayer.CurrentTime.TotalMilliseconds + animationPlayer.CurrentTime.TotalMilliseconds / 10 > animationPlayer.CurrentClip.Duration.TotalMilliseconds)
                    {
                        bAnimationPerfectHitRunning = false;
                        animationPlayer.StartClip(acIdlePlayer);
                        return;
                    }
                }
        }
        

        /// <summary>
        /// Start a certain animation
        /// </summary>
        /// <param name="sAnimationType">Specigies animation to Start</param>
        public void StartAnimation(AnimationType sAnimationType)
        {
            // Requests made before LoadAnimation are dropped without error.
            if (animationPlayer != null)
            {
                if (sAnimationType == AnimationType.WalkLeft)
                {
                    // A walk cannot cut a shot or perfect hit short, and repeating the same walk
                    // request does not restart the clip from its beginning.
                    if (bAnimationWalkLeftRunning == false && bAnimationShootRunning == false && bAnimationPerfectHitRunning == false)
                    {
                        bAnimationIdleRunning = false;
                        bAnimationWalkLeftRunning = true;
                        bAnimationWalkRightRunning = false;
                        animationPlayer.StartClip(acWalkLeftPlayer);

                    }
                }
                else if (sAnimationType == AnimationType.WalkRight)
                {
                    if (bAnimationWalkRightRunning == false && bAnimationShootRunning == false && bAnimationPerfectHitRunning == false)
                    {
                        bAnimationIdleRunning = false;
                        bAnimationWalkLeftRunning = false;
                        bAnimationWalkRightRunning = true;
                        animationPlayer.StartClip(acWalkRightPlayer);

                    }

                }
                else if (sAnimationType == AnimationType.Idle)
                {
                    // Idle is blocked only by a shot; it does not clear the perfect-hit or die
                    // flags, so those keep AnimationUpdate's handling active.
                    if (bAnimationIdleRunning == false && bAnimationShootRunning == false)
                    {
                        
                        bAnimationIdleRunning = true;
                        bAnimationWalkLeftRunning = false;
                        bAnimationWalkRightRunning = false;
                        bAnimationLooseRoundRunning = false;
                        bAnimationWinningRunning = false;
                        animationPlayer.StartClip(acIdlePlayer);

                    }
                }
                else if (sAnimationType == AnimationType.Shoot)
                {
                    // A shot may interrupt die, win or lose and clears their flags, which lets
                    // AnimationUpdate time it and return to idle afterwards.
                    if (bAnimationShootRunning == false)
                    {
                        bAnimationShootRunning = true;
                        bAnimationLooseRoundRunning = false;
                        bAnimationWinningRunning = false;
                        bAnimationDieRunning = false;
                        animationPlayer.StartClip(acShootPlayer);
                    }

                }

                else if (sAnimationType == AnimationType.PerfectHit)
                {
                    // Same pattern as the shot: it overrides end-of-round and death clips, but a
                    // second request while one is running is ignored.
                    if (bAnimationPerfectHitRunning == false)
                    {
                        bAnimationPerfectHitRunning = true;
                        bAnimationLooseRoundRunning = false;
                        bAnimationWinningRunning = false;
                        bAnimationDieRunning = false;
                        animationPlayer.StartClip(acPerfectHitPlayer);
                    }

                }
                else if (sAnimationType == AnimationType.Die)
                {
                    // Only its own flag changes; with it set, AnimationUpdate returns early, so
                    // the die clip stays until a shot, perfect hit or Back clears it.
                    if (bAnimationDieRunning == false)
                    {
                        bAnimationDieRunning = true;
                        animationPlayer.StartClip(acDiePlayer);
                    }

                }
                else if (sAnimationType == AnimationType.LooseRound)
                {
                    if (bAnimationLooseRoundRunning == false)
                    {
                        // With both walk flags set, a walk request does not restart a walk clip
                        // while this flag is set; an idle request ends the clip.
                        bAnimationIdleRunning = false;
                        bAnimationWalkLeftRunning = true;
                        bAnimationWalkRightRunning = true;
                        bAnimationLooseRoundRunning = true;
                        animationPlayer.StartClip(acLooseRound);
                    }

                }
                else if (sAnimationType == AnimationType.WinRound)
                {
                    // Mirrors the lose-round case: both walk flags set block walk requests until
                    // Idle or ChoosePlayer clears them.
                    if (bAnimationWinningRunning == false)
                    {
                        bAnimationIdleRunning = false;
                        bAnimationWalkLeftRunning = true;
                        bAnimationWalkRightRunning = true;
                        bAnimationWinningRunning = true;
                        animationPlayer.StartClip(acWinningPlayer);
                    }
                }
                else if (sAnimationType == AnimationType.ChoosePlayer)
                {
                    // Always restarts idle, whatever the flags, for example on the selection
                    // screen, and ends a win or lose clip with the walk flags it set.
                    animationPlayer.StartClip(acIdlePlayer);
                    bAnimationWinningRunning = false;
                    bAnimationLooseRoundRunning = false;
                    bAnimationWalkLeftRunning = false;
                    bAnimationWalkRightRunning = false;
                }
                else if (sAnimationType == AnimationType.Back)
                {
                    // Clears every flag without starting a clip, so the current clip keeps
                    // playing, AnimationUpdate no longer returns it to idle, and the next request
                    // of any type passes its guard.
                    bAnimationRunning = false;
                    bAnimationIdleRunning = false;
                    bAnimationWalkLeftRunning = false;
                    bAnimationWalkRightRunning = false;
                    bAnimationShootRunning = false;
                    bAnimationPerfectHitRunning = false;
                    bAnimationDieRunning = false;
                    bAnimationWinningRunning = false;
                    bAnimationLooseRoundRunning = false;
                }

            }
        }

    }
}
