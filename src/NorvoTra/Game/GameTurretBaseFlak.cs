/*
 * A base turret that shoots down enemy projectiles. SetTarget picks the nearest enemy projectile
 * to the host; FireTowards spawns a base bullet from the turret toward the given point. Initialize
 * sets texture, fire rate, 500 range and health.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameTurretBaseFlak : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/turret");

            rateOfFire.MaxTime = 300;
            range = 500;

            Health = 10;
        }

        public override void FireTowards(Vector2 target)
        {
            // The projectile manager creates the bullet; this turret keeps no reference to it.
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBaseBullet), position, target);
        }

        public override void SetTarget()
        {
            float distance = 0;
            // The out distance is required by the call signature but not used here.
            targetGameObject = gameProjectileManager.FindNearestEnemyProjectile(host.GetPosition(), out distance);
        }
    }
}
