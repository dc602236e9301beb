/*
 * Swarm-missile turret setup. Initialize fixes the texture, health, range and rate-of-fire time.
 * SetTarget always picks the player. FireTowards hands exactly one missile to the projectile
 * manager per call.
 */
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace NorvoTra.Game
{
    /// <summary>
    /// This is a class defining an Enemy Missile type turret
    /// </summary>
    class GameTurretEnemySwarmMissile : GameTurret
    {
        #region Methods
        /// <summary>
        /// Health, range and rate of fire are set here rather than in a constructor, so they only
        /// hold after Initialize has run.
        /// </summary>
        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/turret");

            //Set the health of this turret
            base.Health = 10;

            //Set the attack range of this turret
            this.range = 1000.0f;

            //Set how much time passes when this turret can fire again
            this.rateOfFire.MaxTime = 2500;

        }//end of Initialize

        /// <summary>
        /// The projectile manager creates the missile from its type, starting at the turret's
        /// position and aimed at target.
        /// </summary>
        public override void FireTowards(Vector2 target)
        {
            //Fire a missile towards this target
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemySwarmMissle), this.position, target);

        }//end of FireTowards() method

        #region turret methods

        /// <summary>
        /// This will set the target to our Player singleton
        /// </summary>
        public override void SetTarget()
        {
            // The player singleton is the only target, whatever else is nearby.
            this.targetGameObject = GamePlayer.Instance;
        }//end of SetTarget() method

        #endregion
        #endregion

    }//end of GameTurretEnemySwarmMissile class
}//end of namespace NorvoTra.Game
