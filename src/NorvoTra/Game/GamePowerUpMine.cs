/*
 * A power-up that lays a mine at its own position on each tick, at 10 objectValue per mine.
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
    class GamePowerUpMine : GamePowerUp
    {
        public override void PowerUpOverTime()
        {
            if (powerUpTicks.IsTriggered(true))
            {
                // Each mine appears where the power-up is at that tick, so a moving power-up
                // spreads its mines along its path.
                GameProjectileManager.Instance.AddProjectile(typeof(GameProjectileMine), body.Position, Vector2.Zero);
                // Ten per mine, so 100 objectValue pays for 10 mines.
                objectValue-=10;
            }
        }

        #region Initialization
        /// <summary>
        /// Initialize this GamePowerUpMine.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator to which this "physical" object will be added.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpTeal");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Mine Trap";
            Health = 100;
            body.RotationalDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += Collide;
            // With 2000 as the tick length, this is the slowest of the power-ups here.
            powerUpTicks.MaxTime = 2000;
        }
        #endregion
    }
}
