/*
 * Numbers eleven animation states from 0 to 10 without gaps, so each value can serve directly as
 * an array index.
 */
using Microsoft.Xna.Framework;
using SelbeNor.ParticelSystem;
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Entity;
using SkinnedModel;

namespace SelbeNor.Main
{
    public enum AnimationType
    {
        WalkLeft = 0,
        WalkRight = 1,
        LooseRound = 2,
        WinRound = 3,
        Shoot = 4,
        PerfectHit = 5,
        Idle = 6,
        Idle2 = 7,
        Die = 8,
        ChoosePlayer = 9,
        Back = 10,
    }

}
