/*
 * A turret that lays mines at the player. Initialize sets its texture, a fire interval of 2000 and
 * a range of 800. SetTarget always picks the player, and FireTowards spawns a
 * GameProjectileEnemyMine at the turret's position, aimed at the target.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;
using FarseerGames.FarseerPhysics;
#endregion
namespace NorvoTra.Game
{
    class GameTurretEnemyMine : GameTurret
    {
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.content = content;
            box = content.Load<Texture2D>("turret/flowerturret");
            rateOfFire.MaxTime = 2000;
            range = 800;
        }
        public override void FireTowards(Vector2 target)
        {
            // The projectile type is passed so that the projectile manager creates a mine.
            GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileEnemyMine), position, target);
        }
        public override void SetTarget()
        {
            targetGameObject = GamePlayer.Instance;
        }

    }
}
