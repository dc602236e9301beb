/*
 * Player bullet that drags an electric trail. Initialize builds the physics body through the base
 * class and attaches a trail emitter that follows the bullet. Explode adds a spark at the bullet's
 * position, and Destroy switches the trail off before the base cleanup runs.
 */
using System;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// This is the player projectile class
    /// </summary>
    class GameProjectileTrailBullet : GameProjectileObjectPlayer
    {
        #region Methods/Constructor/Destructor

        public override void Explode()
        {
            // The spark's angle is a random whole number of degrees from 0 to 359, converted to
            // radians.
            ParticleManager.Instance.AddParticleSpark(this.body.Position, MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360)), Color.CornflowerBlue);
            base.Explode();
        }

        public override void Destroy()
        {
            // particleEmitter is only assigned in Initialize, so Destroy depends on Initialize
            // having run. Switching the emitter off keeps the trail from lingering after the
            // bullet.
            this.particleEmitter.Active = false;

            //Make sure to call the base first to avoid access violations
            base.Destroy();

        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            //Make sure to call the base method to stablish the body and geoms
            base.Initialize(physicsSimulator, content);

            //Load its body geom and content
           base.LoadBodyGeomAndContent("Projectiles/basebullet", physicsSimulator, content);
           // The emitter gets this bullet as its host with a zero offset, so it sits on the bullet
           // each frame and deactivates itself once the bullet is inactive.
           this.particleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterTrail(this, Vector2.Zero, 250, TrailType.Electric, Color.Blue, 400));
           // 20 instead of the emitter's 250 default makes the trail spew far more often, giving a
           // dense line.
           this.particleEmitter.SpewInterval = 20;
            this.Damage = 10;
            this.speed = 250;
        }//end of Initialize

        #endregion

        #region Properties/Variables

        //Field contains the trail emitter following this bullet
        private ParticleEmitter particleEmitter;

        #endregion

    }//end of GameProjectileTrailBullet() class
}//end of NorvoTra.Game
