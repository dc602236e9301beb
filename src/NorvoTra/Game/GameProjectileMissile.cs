/*
 * A player missile that homes on the nearest enemy. FireTowards launches it toward a point with a
 * random spread and speed and picks the enemy nearest the launch position. Update looks for a new
 * target whenever the current one is missing or inactive. On each updateFrequency trigger it
 * points at that target, re-aims with fresh spread and speed, and stops spinning. When lifeTime
 * triggers it explodes: every enemy within explosionRadius is pushed along the line from the
 * missile, a white burst is spawned, and the missile is destroyed. The line trail and crescent
 * emitters it owns are both turned off in Destroy.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using NorvoTra.System;
namespace NorvoTra.Game
{
    class GameProjectileMissile : GameProjectileObjectPlayer
    {
        GameObject enemyTarget;
        TimePair updateFrequency = new TimePair(750);
        TimePair lifeTime = new TimePair(5000);
        Random randomGenerator;
        ParticleEmitter particleEmitter;
        ParticleEmitter crescentEmitter;
        /// <summary>
        /// Radius passed to GetListOfEnemiesWithinRadiusOf when exploding.
        /// </summary>
        int explosionRadius = 50;
        int explosionVelocity = 200;
        int minVelocity = 200;
        int maxVelocity = 300;
        /// <summary>
        /// In degrees; Next(-15, 15) gives a spread of -15 to 14 degrees.
        /// </summary>
        int maximumInitialRotationForShot = 15;
        float angularVelocity = 30f;
        /// <summary>
        /// Kept equal to enemyTarget == null after each search, and used by Update to skip
        /// re-aiming.
        /// </summary>
        bool noEnemy = false;

        public override void Explode()
        {
            //find enemies close by. Apply force to all
            List<GameObject> enemiesAround = gameEnemyManager.GetListOfEnemiesWithinRadiusOf(body.Position, explosionRadius);
            float bearing = 0;
            for (int i = 0; i < enemiesAround.Count; i++)
            {
                // Each enemy is pushed along the bearing from the missile to that enemy, so the
                // force points away from the blast, scaled by explosionVelocity.
                bearing = (float)GetRadianBetween2Vectors(body.Position, enemiesAround[i].GetPosition());
                enemiesAround[i].ApplyForce(GetVectorFromRadian(bearing) * explosionVelocity);
            }

            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, Color.White);

            //destroy self
            Destroy();
        }

        public override void Destroy()
        {
            particleEmitter.Active = false;
            crescentEmitter.Active = false;
            base.Destroy();
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            LoadBodyGeomAndContent("Projectiles/Missile", physicsSimulator, content);
            crescentEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterExplosion(this, Vector2.Zero, 30, ExplosionType.CrescentSmall, 500));
            particleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterLine(this, Vector2.Zero, 1, new Color(40, 25, 235, 150), 0));
            damage = 20;
            // Restarts the lifetime countdown whenever the missile is initialized.
            lifeTime.Reset();
        }

        public override void FireTowards(Vector2 target)
        {
            randomGenerator = RandomManager.Instance.Random;
            float bearing = (float)GetRadianBetween2Vectors(body.Position, target);
            body.Rotation = bearing;
            // Starts the missile 20 bearing vectors along the line of fire, further out than the
            // disk's single step.
            body.Position += GetVectorFromRadian(bearing) * 20;

            // get directional vector
            Vector2 vectorBearing = GetVectorFromRadian(bearing);
            // add fudge 
            vectorBearing = RotateVectorByRadian(vectorBearing, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));
            //set speed
            vectorBearing *= randomGenerator.Next(minVelocity, maxVelocity);
            body.LinearVelocity = vectorBearing;
            body.AngularVelocity = angularVelocity;
            // The nearest enemy is found from the launch position, not from the point fired at.
            enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
            noEnemy = enemyTarget == null;
        }

        public override void Update(GameTime gameTime)
        {

            updateFrequency.Update(gameTime);
            lifeTime.Update(gameTime);
            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }

            // Searches again each frame while there is no target or the target is inactive.
            // Without this, the missile would keep steering at a removed enemy.
            if (enemyTarget == null || !enemyTarget.Active)
            {
                enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
                noEnemy = enemyTarget == null;
            }

            // noEnemy is set together with enemyTarget, so this also keeps a null target from
            // being read below.
            if (updateFrequency.IsTriggered(true) &&
                !noEnemy)
            {
                particleEmitter.IsSpewing = true;
                crescentEmitter.IsSpewing = true;
                
                float bearing = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());
                // The missile turns to face its target when it re-aims.
                body.Rotation = bearing ;
                // get directional vector
                Vector2 vectorBearing = GetVectorFromRadian(bearing);

                vectorBearing = RotateVectorByRadian(vectorBearing, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));
                //set speed
                vectorBearing *= randomGenerator.Next(minVelocity, maxVelocity);
                body.LinearVelocity = vectorBearing;
                // Stops the spin given at launch, so a homing missile flies without turning.
                body.AngularVelocity = 0;
            }

            
        }
    }
}
