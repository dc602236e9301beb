/*
 * The enemy missile turret's shot: a missile that flies at the base and turns towards it again
 * every 500 ms. Once a gum-drop bullet reverses it, it hunts the nearest enemy instead and its
 * trail takes the reversed colour. It explodes when it hits something or after five seconds.
 */
using FarseerGames.FarseerPhysics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Represents the enemy missile that homes on the base
    /// </summary>
    class GameProjectileEnemyMissile : GameProjectileObjectEnemy
    {
        #region Variables

        /// <summary>
        /// Used to decide whether the missile will turn to position
        /// </summary>
        private TimePair updateFrequency = new TimePair(500);

        /// <summary>
        /// Used to count how long the missile should exist
        /// </summary>
        private TimePair lifeTime = new TimePair(5000);

        /// <summary>
        /// Target to turn to
        /// </summary>
        private GameObject enemyTarget;

        /// <summary>
        /// Represents a path of particles that follow the missile, changes with alignment
        /// </summary>
        private ParticleEmitter particleEmitter;

        #endregion

        #region Methods

        /// <summary>
        /// Explode. The missile does custom particle effects.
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
            speed = 250;
        }

        /// <summary>
        /// Fires missile towards targeted position
        /// </summary>
        /// <param name="target">Position to target</param>
        public override void FireTowards(Vector2 target)
        {
            base.FireTowards(target);
            lifeTime.Reset();
            enemyTarget = GameBase.Instance;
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

            if (turnCoat && enemyTarget == GameBase.Instance)
            {
                particleEmitter.Color = textureColor;
                enemyTarget = null;
            }

            if (enemyTarget == null || !enemyTarget.Active)
            {
                if (turnCoat)
                {
                    enemyTarget = GameEnemyManager.Instance.FindNearestEnemy(body.Position);
                }
                else
                {
                    enemyTarget = GameBase.Instance;
                }
            }

            if (updateFrequency.IsTriggered(true) && enemyTarget != null)
            {
                float radian = (float)GetRadianBetween2Vectors(body.Position, enemyTarget.GetPosition());

                body.Rotation = radian;
                body.LinearVelocity = GetVectorFromRadian(radian) * speed;
            }
        }
        #endregion
    }
}
