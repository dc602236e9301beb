/*
 * Shotgun turret that fires three scattered pellets at the player per shot, with a range of 800, a
 * rate-of-fire time of 350 and 10 health. FireTowards turns each pellet by a random angle and
 * converts that angle back into an aim point for the projectile manager.
 */
using System;
using NorvoTra.System;

using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace NorvoTra.Game
{
    /// <summary>
    /// This is a class defining an Enemy Shotgun type turret
    /// </summary>
    class GameTurretEnemyShotgun : GameTurret
    {
        #region Methods/Constructor/Disconstructor

        public override void Initialize(FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator, Microsoft.Xna.Framework.Content.ContentManager content)
        {
            this.content = content;

            box = content.Load<Texture2D>("turret/turretBullet");

            //Set the range of this turret
            this.range = 800.0f;

            this.targetingError = 90;

            //Set the rate of fire
            this.rateOfFire.MaxTime = 350;

            base.Health = 10;
        }//end of Initialize

        public override void FireTowards(Vector2 target)
        {
            // Each pellet is turned off the line to the target by its own roll.
            for (int index = 0; index < 3; index++)
            {
                //Grab the rotation
                this.shotRotation = (float)GetRadianBetween2Vectors(this.position, target);

                // Random.Next excludes its upper bound, so the turn is a whole number of degrees
                // from -45 to 44.
                this.shotRotation += MathHelper.ToRadians(RandomManager.Instance.Random.Next(-45, 45));
                
                // The pellet's aim point is 100 times the direction vector away from the turret. For
                // example, a base angle of 0 with a roll of 30 sends the pellet along 30 degrees.
                Vector2 pelletTarget = this.position + (this.GetVectorFromRadian(this.shotRotation) * 100.0f);
                
                
                //Fire a shotgun projectile towards this target
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyShotgun), this.position, pelletTarget);
            }
            

        }//end of FireTowards() method

        #region Turret method

        /// <summary>
        /// Sets the target as the Player singleton
        /// </summary>
        public override void SetTarget()
        {
            this.targetGameObject = GamePlayer.Instance;
        }//end of SetTarget() method

        #endregion

        #endregion

        #region Properties/Variables

        /// <summary>
        /// Holds only the angle of the pellet being built, and each FireTowards call recomputes it.
        /// </summary>
        float shotRotation;

        #endregion
    }//end of GameTurretEnemyShotgun class
}//end of namespace NorvoTra.Game
