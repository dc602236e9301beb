/*
 * An enemy disk projectile. When fired, it flies toward the target with a random spread and speed,
 * then homes on GameBase.Instance, re-aiming with fresh randomness each time updateFrequency
 * triggers. It spins under a constant angular impulse and trails an electric particle emitter, and
 * explodes into a tinted burst when lifeTime triggers. If turnCoat is set, the trail takes the
 * texture colour and homing stops, so the disk keeps its last velocity. Initialize creates the
 * body and emitter, and FireTowards sets the random source that Update uses, so both must come
 * before Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;
namespace NorvoTra.Game
{
    class GameProjectileEnemyDisk : GameProjectileObjectEnemy
    {
        GameObject enemyTarget;
        TimePair updateFrequency = new TimePair(1000);
        TimePair lifeTime = new TimePair(15000);
        Random randomGenerator;
        ParticleEmitter particleEmitter;
        int minVelocity = 200;
        int maxVelocity = 300;
        /// <summary>
        /// In degrees. Random.Next(-30, 30) yields -30 to 29, which is converted to radians before
        /// rotating the aim.
        /// </summary>
        int firingRadianFudge = 30;
        
        float angularVelocity = 30f;

        public override void Explode()
        {
            // The explosion keeps the projectile's texture colour, at alpha 150.
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));

            //destroy self
            Destroy();
        }

        public override void Destroy()
        {
            // Turns off the trail before the base destroy, so no particles keep spawning from a
            // dead projectile.
            particleEmitter.Active = false;
            base.Destroy();
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/enemyDisk", physicsSimulator, content);
            // The trail emitter is attached to this projectile and kept so Update can recolour it
            // and Destroy can turn it off.
            particleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterTrail(this, Vector2.Zero, 150, TrailType.Electric, Color.Crimson, 300));
            damage = 15;
        }

        public override void FireTowards(Vector2 target)
        {
            randomGenerator = RandomManager.Instance.Random;
            float bearing = (float)GetRadianBetween2Vectors(body.Position, target);
            body.Rotation = bearing;
            // Moves the start point one bearing vector along the line of fire.
            body.Position += GetVectorFromRadian(bearing);

            // get directional vector
            Vector2 vectorBearing = GetVectorFromRadian(bearing);
            // add fudge 
            vectorBearing = RotateVectorByRadian(vectorBearing, MathHelper.ToRadians(randomGenerator.Next(-firingRadianFudge, firingRadianFudge)));
            //set speed
            vectorBearing *= randomGenerator.Next(minVelocity, maxVelocity);
            // Example: a bearing of 0, a fudge of +10 degrees and a speed of 250 give the bearing
            // vector rotated 10 degrees and scaled by 250. The speed comes from Next(200, 300), so
            // it ranges from 200 to 299.
            body.LinearVelocity = vectorBearing;
            body.AngularVelocity = angularVelocity;
            // Whatever point was passed in, the disk homes on GameBase.Instance from now on.
            enemyTarget = GameBase.Instance;
        }

        public override void Update(GameTime gameTime)
        {
            
            updateFrequency.Update(gameTime);
            lifeTime.Update(gameTime);
            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }

            if (turnCoat)
            {
                particleEmitter.Color = textureColor;
                // Clearing the target turns off the homing branch below for the rest of the
                // projectile's life.
                enemyTarget = null;
            }

            // Applied on every update, so the disk keeps spinning.
            body.ApplyAngularImpulse(0.5f);
            // Re-aims only when the timer triggers and a target is set. It reuses randomGenerator,
            // which FireTowards assigns.
            if (updateFrequency.IsTriggered(true) &&
                enemyTarget != null)
            {
                particleEmitter.IsSpewing = true;
               
                float bearing = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());
                // get directional vector
                Vector2 vectorBearing = GetVectorFromRadian(bearing);
                vectorBearing = RotateVectorByRadian(vectorBearing, MathHelper.ToRadians(randomGenerator.Next(-firingRadianFudge, firingRadianFudge)));
                //set speed
                vectorBearing *= randomGenerator.Next(minVelocity, maxVelocity);
                body.LinearVelocity = vectorBearing;
            }
        }
    }
}
