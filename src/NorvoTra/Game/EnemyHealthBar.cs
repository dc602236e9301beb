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
        Vector2 startPosition2;
        Vector2 endPosition2;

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
            int line = (int) (((float)enemy.Health / (float)enemy.MaxEnemyHealth) * 50);

            startPosition = enemy.GetPosition();
            startPosition.Y -= blockSize.Y/2;

            endPosition = startPosition;
            startPosition.X -= line/2;
            endPosition.X += line/2;


            startPosition2 = startPosition;
            startPosition2.Y -= 2;
            startPosition2.X -= 2;

            endPosition2 = endPosition;
            endPosition2.Y -= 2;
            endPosition2.X += 2;

            brushBG.Draw(spriteBatch, startPosition2, endPosition2);
            brush.Draw(spriteBatch, startPosition, endPosition);
        }
    }
}
