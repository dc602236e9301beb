using System;
using System.Linq;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Represents the swarm missle class that inherits from game projectile
    /// </summary>
    class GameProjectileEnemySwarmMissle : GameProjectileObjectEnemy
    {
        #region Variables

        /// <summary>
        /// Used to decide whether the missile will turn to position
        /// </summary>
        private NorvoTra.System.TimePair updateFrequency = new NorvoTra.System.TimePair(750);

        /// <summary>
        /// Used to count how long the missile should existi
        /// </summary>
        private TimePair lifeTime = new TimePair(5000);

        /// <summary>
        /// Enemy target to turn to 
        /// </summary>
        private GameObject enemyTarget;

        /// <summary>
        /// Represents a path of particles that follow the missile, changes with alignment
        /// </summary>
        private ParticleEmitter particleEmitter;

        /// <summary>
        /// Random generator for applying force
        /// </summary>
        private Random randomGenerator;

        /// <summary>
        /// How much to change the force in the orientation direction
        /// </summary>
        private int minVelocity = 100;

        /// <summary>
        /// How much to change the force in the orientation direction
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

        /// <summary>
        /// Used to determine whether the missile should just not exist
        /// </summary>
        private bool noEnemy;
        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public GameProjectileEnemySwarmMissle() : base()
        {

        }

        /// <summary>
        /// Explode. Swarm missile does custom particle effects.
        /// </summary>
        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));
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

            particleEmitter = ParticleManager.Instance.AddParticleEmitter(new ParticleEmitterLine(this, Vector2.Zero, 1, new Color(255, 5, 5, 220), 500));
            particleEmitter.SpewInterval = 10;
            damage = 5;
            lifeTime.Reset();
            noEnemy = false;
        }

        /// <summary>
        /// Fires missile towards targed position
        /// </summary>
        /// <param name="target">Position to target</param>
        public override void FireTowards(Vector2 target)
        {
            randomGenerator = RandomManager.Instance.Random;

            float radian = (float)GetRadianBetween2Vectors(body.Position, target);

            body.Rotation = radian;
            body.Position = body.Position + (GetVectorFromRadian(radian) * 20);

            Vector2 force = GetVectorFromRadian(radian);

            force = RotateVectorByRadian(force, MathHelper.ToRadians(randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));

            force = force * randomGenerator.Next(minVelocity, maxVelocity);

            body.LinearVelocity = force;
            body.AngularVelocity = angularVelocity;

            enemyTarget = GamePlayer.Instance;
        }

        /// <summary>
        /// Updates the missle
        /// </summary>
        /// <param name="gameTime">Reference to the game's game time object</param>
        public override void Update(GameTime gameTime)
        {
            updateFrequency.Update(gameTime);
            lifeTime.Update(gameTime);

            if (lifeTime.IsTriggered(true))
            {
                Explode();
            }

            if (turnCoat && enemyTarget == GamePlayer.Instance)
            {
                particleEmitter.Color = textureColor;
                enemyTarget = null;
            }

            if (enemyTarget == null || enemyTarget.Active == false)
            {
                if (turnCoat)
                {
                    enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
                }
                else
                {
                    enemyTarget = GamePlayer.Instance;
                }

                noEnemy = enemyTarget == null;
            }

            if (updateFrequency.IsTriggered(true) && noEnemy == false)
            {
                particleEmitter.IsSpewing = true;

                float radian = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());

                body.Rotation = radian;

                Vector2 force = GetVectorFromRadian(radian);

                force = RotateVectorByRadian(force, MathHelper.ToRadians (randomGenerator.Next(-maximumInitialRotationForShot, maximumInitialRotationForShot)));

                force = force *  randomGenerator.Next(minVelocity, maxVelocity);

                body.LinearVelocity = force;
                body.AngularVelocity = 0;
            }
        }
        #endregion
    }
}
