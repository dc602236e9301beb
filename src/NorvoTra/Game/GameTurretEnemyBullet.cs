/*
 * Sets up an enemy turret with range 800 and 10 health. It always targets the player and fires
 * anti-player projectiles from its own position toward the target point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;

namespace NorvoTra.Game
{
    class GameTurretEnemyBullet : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/turretBullet");
            range = 800;
            Health = 10;
       }

        public override void FireTowards(Vector2 target)
        {
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyAntiPlayer),
                position, target);
        }

        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }
    }
}
