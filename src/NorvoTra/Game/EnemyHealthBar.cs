/*
 * Draws a short horizontal health line above an enemy, laid over a slightly larger yellow backing
 * line. Its length follows the enemy's remaining health. Initialize loads both line brushes once.
 * Draw recomputes all four endpoints from the enemy on each call, so the stored positions hold
 * state only within one Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class EnemyHealthBar
    {
        LineBrush brush = new LineBrush();
        LineBrush brushBG = new LineBrush();

        Vector2 startPosition;
        Vector2 endPosition;
        Vector2 startPositionBG;
        Vector2 endPositionBG;

        public void Initialize(ContentManager content, string texture, string textureBG, Color color, Vector2 startPosition)
        {
            brush.Load(content, texture);
            brush.Color = color;

            brushBG.Load(content, textureBG);
            brushBG.Color = Color.Yellow;

            this.startPosition = startPosition;
        }

        public void Draw(SpriteBatch spriteBatch, GameEnemyObject enemy)
        {
            Vector2 blockSize = new Vector2(100, 100);
            // Full health gives 50 pixels; for example, 250 of 500 health gives 25.
            int line = (int) (((float)enemy.Health / enemy.MaxEnemyHealth) * 50);

            startPosition = enemy.GetPosition();
            startPosition.Y -= blockSize.Y/2;

            endPosition = startPosition;
            // Integer halving drops an odd pixel: 25 becomes 12 on each side, giving a 24-pixel
            // line.
            startPosition.X -= line/2;
            endPosition.X += line/2;


            startPositionBG = startPosition;
            startPositionBG.Y -= 2;
            startPositionBG.X -= 2;

            endPositionBG = endPosition;
            endPositionBG.Y -= 2;
            endPositionBG.X += 2;

            // The backing is drawn first so the health line lands on top of it.
            brushBG.Draw(spriteBatch, startPositionBG, endPositionBG);
            brush.Draw(spriteBatch, startPosition, endPosition);
        }
    }
}
