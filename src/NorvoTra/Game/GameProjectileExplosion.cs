using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

using NorvoTra.Framework;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Explosion Bullet Obejct
    /// </summary>
    class GameProjectileExplosion : GameProjectileObjectPlayer
    {
        /// <summary>
        /// Creates a collection of damaging projectiles
        /// </summary>
        public override void Explode()
        {
            GameProjectileManager projectileManager = GameProjectileManager.Instance;

            //create roation particles
            Vector2 targetPosition;
            //go around 5 times
            for (int i = 0; i < 5; i++)
            {
                 //find target position using radians
                targetPosition = body.Position + GetVectorFromRadian(MathHelper.ToRadians(i * (360/5))) * 100;

                 //create projectile
                projectileManager.AddProjectile(typeof(GameProjectileTrailBullet), body.Position, targetPosition);

            }

            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, Color.CornflowerBlue);

            Destroy();
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            //call base initialize for projectile
            base.Initialize(physicsSimulator, content);

            //initalzie body and geom
            LoadBodyGeomAndContent("Projectiles/bazooka", physicsSimulator, content);

            speed = 300;

            //set damage of bullet
            damage = 30;
            ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterExplosion(this, Vector2.Zero, 30, ExplosionType.Crescent, 500));
        }
	}
}
