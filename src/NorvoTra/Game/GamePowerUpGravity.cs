/*
 * A gravity power-up: while linked, it pulls every enemy within its reach towards itself, so the
 * player can tow enemies about. The pull acts on each call of PowerUpOverTime, and each trigger
 * of the tick timer costs 5 objectValue.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GamePowerUpGravity : GamePowerUp
    {
        /// <summary>
        /// How far the pull reaches
        /// </summary>
        private float pullRadius = 300;

        /// <summary>
        /// Force applied to each enemy within reach
        /// </summary>
        private float pullForce = 500;

        #region Over Time
        public override void PowerUpOverTime()
        {
            foreach (GameObject enemy in gameEnemyManager.GetListOfEnemiesWithinRadiusOf(body.Position, pullRadius))
            {
                float bearing = (float)GetRadianBetween2Vectors(enemy.GetPosition(), body.Position);
                enemy.ApplyForce(GetVectorFromRadian(bearing) * pullForce);
            }

            // Each powerUpTicks trigger costs 5 points of objectValue, so 100 lasts 20 ticks.
            if (powerUpTicks.IsTriggered(true))
            {
                objectValue -= 5;
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Initialize this GamePowerUpGravity.
        /// </summary>
        /// <param name="physicsSimulator">Physics simulator to which this "physical" object will be added.</param>
        public override void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            base.Initialize(physicsSimulator, content);
            box = content.Load<Texture2D>("level/powerUpPurple");
            CreateBodyandGeomWith2DTextureGeom(physicsSimulator, 0.5f);
            powerUpMessage = "Gravity";
            Health = 100;
            body.RotationalDragCoefficient = 1.0f;
            geom.CollisionResponseEnabled = true;
            geom.Tag = this;
            geom.OnCollision += Collide;
        }
        #endregion
    }
}
