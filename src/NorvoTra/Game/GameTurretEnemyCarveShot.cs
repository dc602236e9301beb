/*
 * A turret that fires curving shots at the home base. Its constructor takes a CarveDirection and a
 * time offset, which every projectile it fires receives through setDirection. Initialize sets the
 * texture, 10 health, a range of 1000 and a fire interval of 2500.
 */
#region Using Statements
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using NorvoTra.System;
#endregion
namespace NorvoTra.Game
{
    class GameTurretEnemyCarveShot : GameTurret
    {
        CarveDirection direction;
        int timeOffset;
        public GameTurretEnemyCarveShot(CarveDirection direction, int timeOffset)
        {
            this.timeOffset = timeOffset;
            this.direction = direction;
        }

        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/turret");
            Health = 10;
            range = 1000;
            rateOfFire.MaxTime = 2500;
        }

        public override void FireTowards(Vector2 target)
        {
            // The cast relies on AddProjectile returning an object of the requested type.
            GameProjectileEnemyCarveShot projectile = (GameProjectileEnemyCarveShot)GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyCarveShot), position, target);
            projectile.setDirection(direction, timeOffset);
        }

        public override void SetTarget()
        {
            targetGameObject = GameBase.Instance;
        }
    }
}
