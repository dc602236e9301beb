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

namespace NorvoTra.Game
{
    /// <summary>
    /// Class that inherits from game projectile that represents the player shooting.
    /// Has custom explosion behavior and collisions.
    /// </summary>
    class GameProjectileBullet : GameProjectileObjectPlayer
    {
        #region Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        public GameProjectileBullet() : base ()
        {

        }

        /// <summary>
        /// Explode.
        /// </summary>
        public override void Explode()
        {
            NorvoTra.System.ParticleManager.Instance.AddParticleSpark(body.Position, MathHelper.ToRadians(NorvoTra.System.RandomManager.Instance.Random.Next(0, 360)), Color.Blue);
            base.Explode();
        }

        /// <summary>
        /// Custom player bullet collision that returns whether or not the collision should take effect
        /// </summary>
        /// <param name="geometry1">Game object geom</param>
        /// <param name="geometry2">Geom that it is colliding with</param>
        /// <param name="contactList">Contact points between geom 1 and geom2</param>
        /// <returns>Whether the collision should take effect</returns>
        public override bool Collide(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            if (geometry2.Tag.GetType().BaseType == typeof(GameEnemyObject) || geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                GameScoreManager.Instance.ShotHit();
                Explode();
                return true;
            }
            else if (geometry2.Tag.GetType() == typeof(GameProjectileGumDropBullet))
            {
                if (link.Active)
                {
                    return false;
                }
                
                link.CreateConnection(this, GamePlayer.Instance, true, false);
                return true;
            }

            else if (geometry2.Tag.GetType() == typeof(GamePlayer) ||
                geometry2.Tag.GetType() == typeof(GameBase) ||
                geometry2.Tag.GetType() == typeof(GameField) ||
                geometry2.Tag.GetType().BaseType == typeof(GameProjectileObjectPlayer) ||
                geometry2.Tag.GetType() == typeof(GameBeam) ||
                geometry2.Tag.GetType().BaseType == typeof(GamePowerUp))
            {
                return false;
            }
            else if(geometry2.Tag.GetType() == typeof (GameGumDrop))
            {
                if (((GameGumDrop)geometry2.Tag).IsLinked)
                {
                    return false;
                }
            }
   
            GameScoreManager.Instance.ShotMiss();
            Explode();
            return true;
        }

        /// <summary>
        /// Initializes the game projectile body, geometry and texture
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize (PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/playerbullet", physicsSimulator, content);

            damage = 30;
            speed = 1000;
        }
        #endregion
    }
}
