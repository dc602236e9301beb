/*
 * A small enemy projectile that sets its own size, art, damage and speed on top of the base enemy
 * projectile, and adds a spark when it explodes.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameProjectileEnemyAntiPlayer : GameProjectileObjectEnemy
    {
        /// <summary>
        /// Initialize this GameProjectileEnemyAntiPlayer.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator to which this "physical" object will be added.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            radius = 5;

            // Load content belonging to GameProjectileEnemyAntiPlayer.
            LoadBodyGeomAndContent("Projectiles/enemyantiplayer", physicsSimulator, content);
            // Damage and speed are assigned after the base setup, so any values the base set are
            // replaced.
            Damage = 5;
            speed = 250;
        }


        /// <summary>
        /// Add explosion ParticleEmitter. 
        /// </summary>
        public override void Explode()
        {
            // The spark points in a random whole-degree direction from 0 to 359, converted to
            // radians, and takes the projectile's texture colour at alpha 150.
            ParticleManager.Instance.AddParticleSpark(body.Position, MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360)), new Color(this.textureColor.R, this.textureColor.G, this.textureColor.B, (byte)150));


            base.Explode();
        }
    }
}
