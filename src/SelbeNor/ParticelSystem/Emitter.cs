/*
 * Groups an emitter's position, rotation, lifetime and spawn timing with its CoronaParticelSystem
 * list; copies of this struct share that same list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SelbeNor.ParticelSystem
{
    public struct Emitter
    {
        public Vector3 vStartPosition;
        public Vector3 vOrigin;
        public float fLifeTime;
        public float fSpawnTime;
        public List<CoronaParticelSystem> lParticelList;
        public Vector3 vRotation;
        public float fRotation;
        public float WorldPos;
    }

}
