/*
 * Enemy turret that blooms: each shot sends eight GameProjectileEnemyOrbs out in a ring, like the
 * petals of a flower, turned with the turret. It fires when the player comes within range.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    /// <summary>
    /// Turret class for the enemy turret that fires orbs in a ring
    /// </summary>
    class GameTurretEnemyFlowerBullet : GameTurret
    {
        #region Variables

        /// <summary>
        /// Number of orbs in one ring
        /// </summary>
        private int petals = 8;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the turret
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/flowerturret");
            Health = 10;
            range = 600f;
            rateOfFire.MaxTime = 3000;
        }

        /// <summary>
        /// Fires a ring of orbs, the first one towards the specified position
        /// </summary>
        /// <param name="target">The position to target</param>
        public override void FireTowards(Vector2 target)
        {
            float aim = (float)GetRadianBetween2Vectors(position, target);

            for (int i = 0; i < petals; i++)
            {
                float angle = aim + MathHelper.TwoPi * i / petals;
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyOrb), position, position + GetVectorFromRadian(angle) * 100);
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
