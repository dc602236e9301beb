/*
 * A gravity power-up: while linked, it carries an attraction GameField that pulls everything
 * around it (enemies, their shots, gum drops) towards its centre, but not the player who tows it.
 * Each tick of use costs 5 objectValue. Update switches the field off whenever the power-up is not
 * linked, and Destroy switches it off for good.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GamePowerUpGravity : GamePowerUp
    {
        private GameField field = new GameField();

        #region Over Time
        public override void PowerUpOverTime()
        {
            field.Active = true;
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

            field.Initialize(physicsSimulator, content, Color.Purple, 1000, 400, FieldType.Attraction);
            field.IgnoreObject = GamePlayer.Instance;
        }
        #endregion

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (!isLinked)
            {
                field.Active = false;
            }
            field.Update(gameTime, body.Position);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            field.Draw(spriteBatch);
            base.Draw(spriteBatch);
        }

        public override void Destroy()
        {
            base.Destroy();
            field.Active = false;
        }
    }
}
