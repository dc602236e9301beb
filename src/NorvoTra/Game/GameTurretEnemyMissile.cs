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

namespace NorvoTra.Game
{
    /// <summary>
    /// Turret class for the enemy missile firing turret
    /// </summary>
    class GameTurretEnemyMissile : GameTurret
    {
        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fireOffset">How much over time to offset from 0</param>
        public GameTurretEnemyMissile(int fireOffset)
        {
            rateOfFire.CurrentTime += fireOffset;
        }

        /// <summary>
        /// Initializes the turret
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize (PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/antiBaseTurret");
            Health = 10;
            range = 1000f;
            turretTurnSpeed = 0.2f;
        }

        /// <summary>
        /// Fires towards the specified position
        /// </summary>
        /// <param name="target">The position to target</param>
        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyMissile), position, target);
        }

        /// <summary>
        /// Sets the target
        /// </summary>
        public override void SetTarget()
        {
            targetGameObject = GameBase.Instance;
        }
        #endregion
    }
}
