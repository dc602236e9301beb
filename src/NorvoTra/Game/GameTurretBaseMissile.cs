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
    /// Turret class for Base turret that fires missiles
    /// </summary>
    class GameTurretBaseMissile : GameTurret
    {
        #region Methods
        /// <summary>
        /// Initializes the turret (assigns content, sets texture, health, and range)
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/turret");
            Health = 10;
            range = 1000f;
            rateOfFire.MaxTime = 1000;
        }

        /// <summary>
        /// Fires towards the specified position
        /// </summary>
        /// <param name="target">Position to target</param>
        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileSwarmMissle), position, target);
        }

        /// <summary>
        /// Sets the target
        /// </summary>
        public override void SetTarget()
        {
            targetGameObject = GameEnemyManager.Instance.FindNearestEnemy(host.GetPosition());
        }

        #endregion
    }
}
