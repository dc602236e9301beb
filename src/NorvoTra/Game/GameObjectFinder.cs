/*
 * Shows an arrow near the player that points toward a distant target. Update places the arrow 70
 * units from the player along the direction to the target and sets a one-frame flag. Draw renders
 * the arrow once and clears the flag, so Update must run before Draw each frame to keep it
 * visible.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.Game
{
    class GameObjectFinder
    {
        Texture2D box;
        Vector2 position;
        float rotation;
        Color color;
        bool drawArrow = false;

        public void Initialize(ContentManager content, Color color)
        {
            box = content.Load<Texture2D>("HUD/arrowToBase");
            this.color = color;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (GamePlayer.Instance.Active && drawArrow)
            {
                spriteBatch.Draw(box, position, null, color, rotation, new Vector2(box.Width/2, box.Height/2), 1, SpriteEffects.None, 0);
                drawArrow = false;
            }
           
        }

        public void Update(GameTime gameTime, GameObject target)
        {
            if (target == null)
                return;

            position = GamePlayer.Instance.GetPosition();
            //object to target is closer than 500 then leave
            if (Vector2.Distance(position, target.GetPosition()) < 500)
                return;

            // Atan2 of the offset gives the heading in radians, which also rotates the sprite
            // about its center.
            rotation =  (float) Math.Atan2(target.GetPosition().Y - position.Y, target.GetPosition().X - position.X);

            Vector2 direction = new Vector2((float)Math.Cos(rotation), (float)Math.Sin(rotation));

            position = position + direction * 70;

            drawArrow = true;
        }
    }
}
