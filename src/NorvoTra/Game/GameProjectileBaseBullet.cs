/*
 * The base's bullet: the default shot of every turret, the flak turret's answer to enemy shots and
 * the Blaster power-up's shot. It is a player-side projectile, so the shared player collision
 * rules apply (it damages enemies, explodes on enemy shots and passes through the player's own
 * things). It throws a spark when it explodes.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Player side projectile fired by the base turrets and the Blaster power up
    /// </summary>
    class GameProjectileBaseBullet : GameProjectileObjectPlayer
    {
        #region Methods

        /// <summary>
        /// Explode.
        /// </summary>
        public override void Explode()
        {
            ParticleManager.Instance.AddParticleSpark(body.Position, MathHelper.ToRadians(RandomManager.Instance.Random.Next(0, 360)), Color.CornflowerBlue);
            base.Explode();
        }

        /// <summary>
        /// Initializes the game projectile body, geometry and texture
        /// </summary>
        /// <param name="physicsSimulator">Reference to the physics simulator</param>
        /// <param name="content">Reference to the content manager</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);

            LoadBodyGeomAndContent("Projectiles/basebullet", physicsSimulator, content);

            damage = 10;
            speed = 500;
        }
        #endregion
    }
}
