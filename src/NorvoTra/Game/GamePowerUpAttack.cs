/*
 * A power-up that periodically shoots at the nearest enemy, spending one unit of its objectValue
 * per shot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace NorvoTra.Game
{
    class GamePowerUpAttack : GamePowerUp
    {
        GameEnemyObject enemy;
        GameProjectileObject projectile;
        public override void PowerUpOverTime()
        {
            // Each trigger of the tick timer, set to 200 in Initialize, is one chance to fire;
            // with no enemy present, nothing is fired and objectValue is left unchanged.
            if (powerUpTicks.IsTriggered(true))
            {
                enemy = GameEnemyManager.Instance.FindNearestEnemy(body.Position);

                if (enemy != null)
                {
                    // The bullet starts at the power-up's own position and heads for the enemy's
                    // current position.
                    projectile = GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileBaseBullet), body.Position, enemy.GetPosition());
                    // A midnight-blue circular trail is attached to the new bullet, so it follows
                    // that projectile rather than the power-up.
                    NorvoTra.System.ParticleManager.Instance.AddParticleEmitter(new NorvoTra.System.ParticleEmitterTrail(projectile, Vector2.Zero, 20, NorvoTra.System.TrailType.Circular, Color.MidnightBlue, 150));

                    objectValue--;
                }
            }
        }

        #region Initialization
        /// <summary>
        /// Initialize this GamePowerUpAttack.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator to which this "physical" object will be added.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator,content);
            box = content.Load<Texture2D>("level/powerUpRed");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Blaster";
            powerUpTicks.MaxTime = 200;
            Health = 100;
            body.RotationalDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += Collide;
        }
        #endregion
    }
}
