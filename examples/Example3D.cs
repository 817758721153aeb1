using System;
using Microsoft.Xna.Framework;
using BelvoMex;
using BelvoMex.Game3D;
using BelvoMex.Game3D.Particles;

namespace Examples
{
    /// <summary>
    /// Hosts a PlayLevel3D, seen by the level's Camera3D as it starts.
    /// </summary>
    public class Example3D : CalnoNorGame3D
    {
        public ExampleLevel3D level;

        public Example3D() : base("BelvoMex3D", false)
        {
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            level = new ExampleLevel3D(this);
            Components.Add(level);
            gameStateInfo.activeScene = level;
        }
    }

    /// <summary>
    /// Two cubes placed by Obj/El, one turned and one moving to and fro, and a particle emitter
    /// between them.
    /// </summary>
    public class ExampleLevel3D : PlayLevel3D
    {
        public ExampleLevel3D(CalnoNorGame game) : base(game, null)
        {
            Obj(game, "Models\\cube");
            El(-6, 0, 0);
            el[0].rot = new Vector3(0, 30, 0);
            El(3, 0, 0);
            // Steps of 1/8 land exactly on the targets, so the path turns there.
            el[1].addMove(0.125f, 0, 0);
            el[1].addMoveTo(4, 0, 0);
            el[1].addMove(-0.125f, 0, 0);
            el[1].addMoveTo(0, 0, 0);

            ParticleEmitter3D sparks = new ParticleEmitter3D(game, "Particles\\spr_explosion_blue", 0, 0, 100, new Random());
            sparks.additive = true;
            sparks.setClusterSize(1, 3);
            sparks.setDelay(1, 3);
            sparks.setLife(40, 60);
            sparks.setSpeed(0.05f, 0.15f);
            sparks.setDirection(135, 225);
            sparks.setScale(3, 5);
            ParticleEmitterObj(game, sparks);
            El(-1.5f, 0, 0);
        }
    }
}
