using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

using NorvoTra.System;

using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorvoTra.Game
{
    /// <summary>
    /// Represents the mine that the enemy drops
    /// </summary>
    class GameProjectileEnemyMine : GameProjectileObjectEnemy
    {
        /// <summary>
        /// Initializes the mine (loads texture, sets damage)
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize (PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/enemymine", physicsSimulator, content);

            Damage = 15;
            speed = 0;
        }

        /// <summary>
        /// Makes the mine explode
        /// </summary>
        public override void Explode()
        {
            ParticleManager.Instance.AddParticleExplosion(body.Position, NorvoTra.System.ExplosionType.Missile, 600, new Color(textureColor.R, textureColor.G, textureColor.B, (byte)150));
            base.Explode();
        }

        /// <summary>
        /// Updates the mine
        /// </summary>
        /// <param name="gameTime">Reference to the game's game time object</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            body.Rotation += 0.01f;       
        }
    }
}
