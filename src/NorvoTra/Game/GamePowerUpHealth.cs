/*
 * A power-up that heals the player and the base together in small steps while either is below
 * maximum, costing objectValue per step.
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
    class GamePowerUpHealth : GamePowerUp
    {
        public override void PowerUpOverTime()
        {
            // The test passes if either one is hurt, so while only the base is below maximum the
            // player is still given 3 health each tick, and the reverse.
            if (GameBase.Instance.Health < GameBase.Instance.MaxHealth || GamePlayer.Instance.Health < GamePlayer.Instance.MaxHealth)
            {
                if (powerUpTicks.IsTriggered(true))
                {
                    GamePlayer.Instance.Health += 3;
                    GameBase.Instance.Health += 3;
                    // Each step costs 5 objectValue for 3 health; for example, 100 objectValue
                    // pays for 20 steps.
                    objectValue -= 5;
                }
            }
        }

        #region Initialization
        /// <summary>
        /// Initialize this GamePowerUpHealth.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator to which this "physical" object will be added.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpHealth");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Health";
            Health = 100;
            body.RotationalDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            // A tick length of 500 makes healing slower than the Blaster's 200 and faster than the
            // mine's 2000.
            powerUpTicks.MaxTime = 500;
            geom.OnCollision += Collide;
        }
        #endregion
    }
}
