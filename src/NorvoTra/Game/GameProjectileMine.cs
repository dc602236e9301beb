using System.Collections.Generic;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

using NorvoTra.Framework;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Mine use to slowly blow up enemies
    /// </summary>
    class GameProjectileMine : GameProjectileObjectPlayer
    {
        //variables that drive explosion
        int explosionRadius = 50;
        int explosionVelocity = 2000;

        /// <summary>
        /// Create default explosion effect for the mne
        /// </summary>
        public override void Explode()
        {
            //grab enemies around
            List<GameObject> enemiesAround = gameEnemyManager.GetListOfEnemiesWithinRadiusOf(body.Position, explosionRadius);

            //apply explosion to all enemies
            float radiansBetweenObjects=0;

            //loop through all found enemies
            for(int i=0;i<enemiesAround.Count;i++)
            {
                //get angle
                radiansBetweenObjects=(float)GetRadianBetween2Vectors(body.Position,enemiesAround[i].GetPosition());
                enemiesAround[i].ApplyForce(GetVectorFromRadian(radiansBetweenObjects)*explosionVelocity);

                //create collisison to destroy them
                enemiesAround[i].Collide(null,geom,null);
            }
            ParticleManager.Instance.AddParticleExplosion(body.Position, ExplosionType.Missile, 600, Color.White);
            //destroy object
            Destroy();

        }
		
        /// <summary>
        /// Overloads initialize method for game object
        /// </summary>
        /// <param name="physicsSimulator">Physics Simulator</param>
        /// <param name="content">Content Manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
		{
            //call base initialize
			base.Initialize (physicsSimulator, content);

            //initalzie body and geom
			base.LoadBodyGeomAndContent("Projectiles/playerMine", physicsSimulator, content);
			//set speed to zero
			speed=0;
            //set damage of bullet
            Damage = 30;
		}

        /// <summary>
        /// Update that moves projectile along its path
        /// </summary>
        /// <param name="gameTime">Current game time</param>
		public override void Update(GameTime gameTime)
		{
			//move forward
			body.AngularVelocity=-.4f;
		}
	}
}
