/*
 * The base's swarm missile, the player-side mirror of GameProjectileEnemySwarmMissle: it leaves
 * the missile turret with a random spin and speed, then every 750 ms turns towards the nearest
 * enemy with a little random error. It explodes when it hits something or after five seconds.
 */
using System;

using FarseerGames.FarseerPhysics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Represents the base's swarm missle class that homes on enemies
    /// </summary>
    class GameProjectileSwarmMissle : GameProjectileObjectPlayer
    {
        #region Variables

        /// <summary>
        /// Used to decide whether the missile will turn to position
        /// </summary>
        private TimePair updateFrequency = new TimePair(750);

        /// <summary>
        /// Used to count how long the missile should exist
        /// </summary>
        private TimePair lifeTime = new TimePair(5000);

        /// <summary>
        /// Enemy target to turn to
        /// </summary>
        private GameObject enemyTarget;

        /// <summary>
        /// Represents a path of particles that follow the missile
        /// </summary>
        private ParticleEmitter particleEmitter;

        /// <summary>
        /// Random generator for applying force
        /// </summary>
        private Random randomGenerator;

        /// <summary>
        /// Lowest speed of the missile
        /// </summary>
        private int minVelocity = 100;

        /// <summary>
        /// Highest speed of the missile
        /// </summary>
        private int maxVelocity = 200;

        /// <summary>
        /// How much to randomly rotate
        /// </summary>
        private int maximumInitialRotationForShot = 15;

        /// <summary>
        /// Angular velocity of missile when shot
        /// </summary>
        private float angularVelocity = 30.0f;

        #endregion

        #region Methods

        /// <summary>
        /// Explode. Swarm missile does custom particle effects.
        /// </summary>
        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, Color.White);
            Destroy();
        }

        /// <summary>
        /// Deactivates the missile's particle emitter and destroys the missile
        /// </summary>
        public override void Destroy()
        {
            particleEmitter.Active = false;
            base.Destroy();
        }

        /// <summary>
        /// Initializes the game projectile body, geometry and texture
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/missile", physicsSimulator, content);

            particleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterLine(this, Vector2.Zero, 1, new Color(40, 25, 235, 150), 500));
            particleEmitter.SpewInterval = 10;
            damage = 20;
        }

        /// <summary>
        /// Fires missile towards targeted position
        /// </summary>
        /// <param name="target">Position to target</param>
        public override void FireTowards(Vector2 target)
        {
            randomGenerator = RandomManager.Instance.Random;
            lifeTime.Reset();

            float radian = (float)GetRadianBetween2Vectors(body.Position, target);

            body.Rotation = radian;
            body.Position = body.Position + (GetVectorFromRadian(radian) * 20);

            Launch(radian);
            body.AngularVelocity = angularVelocity;

            enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
        }

        /// <summary>
        /// Updates the missle
        /// </summary>
        /// <param name="gameTime">Reference to the game's game time object</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            updateFrequency.Update(gameTime);
            lifeTime.Update(gameTime);

            if (lifeTime.IsTriggered(true))
            {
                Explode();
                return;
            }

            if (enemyTarget == null || !enemyTarget.Active)
            {
                enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
            }

            if (updateFrequency.IsTriggered(true) && enemyTarget != null)
            {
                particleEmitter.IsSpewing = true;

                float radian = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());

                body.Rotation = radian;
                Launch(radian);
                body.AngularVelocity = 0;
            }
        }

        /// <summary>
        /// Sends the missile along a bearing, turned by a random error and at a random speed
        /// </summary>
        /// <param name="radian">Bearing in radians</param>
        private void Launch(float radian)
        {
            Vector2 force = GetVectorFromRadian(radian);

            force = RotateVectorByRadian(force, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));

            body.LinearVelocity = force * randomGenerator.Next(minVelocity, maxVelocity);
        }
        #endregion
    }
}
