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

namespace NorvoTra.Game
{
    /// <summary>
    /// Turret class for the base turret that fires link bullets
    /// at enemies and gum drops
    /// </summary>
    class GameTurretBaseLink : GameTurret
    {
        #region Methods
        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize (PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/repulsarturret");
            Health = 10;
            range = 200f;
            rateOfFire.MaxTime = 1500;
        }

        /// <summary>
        /// Points towards the specified position
        /// </summary>
        /// <param name="target">The position to target</param>
        public override void PointTowards(Vector2 target)
        {
            rotation = GameBase.Instance.GetRotation();
        }

        /// <summary>
        /// Fires towards the specified position
        /// </summary>
        /// <param name="target">The position to target</param>
        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBaseGumDropBullet), position, target);
        }

        /// <summary>
        /// Sets the target
        /// </summary>
        public override void SetTarget()
        {
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(position);

            if (targetGameObject == null || ((GameEnemyObject)targetGameObject).IsLinked)
            {
                targetGameObject = GameGumDropManager.Instance.FindNearestHarvestableGumDropThatIsNotLinked(position);
            }
        }

        #endregion
    }
}
