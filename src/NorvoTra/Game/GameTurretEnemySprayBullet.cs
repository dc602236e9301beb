/*
 * Enemy turret that sprays a fan of enemy bullets at the player. Like GameTurretEnemyMissile, its
 * constructor moves the fire timer forward by a fire offset, and Initialize leaves the timer alone,
 * so turrets on one ship fire out of step. Each shot is five GameProjectileEnemyBullets spread ten
 * degrees apart around the turret's aim.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    /// <summary>
    /// Turret class for the enemy bullet spraying turret
    /// </summary>
    class GameTurretEnemySprayBullet : GameTurret
    {
        #region Variables

        /// <summary>
        /// Number of bullets in one spray
        /// </summary>
        private int bulletsPerSpray = 5;

        /// <summary>
        /// Angle between two bullets of a spray, in degrees
        /// </summary>
        private float sprayAngle = 10f;

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fireOffset">How much over time to offset from 0</param>
        public GameTurretEnemySprayBullet(int fireOffset)
        {
            rateOfFire.CurrentTime += fireOffset;
        }

        /// <summary>
        /// Initializes the turret
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/turretBullet");
            Health = 10;
            range = 800f;
        }

        /// <summary>
        /// Fires a fan of bullets centred on the specified position
        /// </summary>
        /// <param name="target">The position to target</param>
        public override void FireTowards(Vector2 target)
        {
            float aim = (float)GetRadianBetween2Vectors(position, target);
            float firstAngle = aim - MathHelper.ToRadians(sprayAngle * (bulletsPerSpray - 1) / 2);

            for (int i = 0; i < bulletsPerSpray; i++)
            {
                float angle = firstAngle + MathHelper.ToRadians(sprayAngle * i);
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyBullet), position, position + GetVectorFromRadian(angle) * 100);
            }
        }

        /// <summary>
        /// Sets the target
        /// </summary>
        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
        #endregion
    }
}
