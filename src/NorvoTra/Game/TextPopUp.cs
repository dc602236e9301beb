/*
 * Shows a text label that shrinks to nothing over a set time. Initialize sets the text, color,
 * starting scale and duration and loads the font. Update advances the timer, Draw scales the text
 * by the time left, and the owner polls TimeOver to know when to drop the label.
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
#endregion
namespace NorvoTra.Game
{
    class TextPopUp
    {
        TimePair textTime = new TimePair(500);
        Vector2 position;
        string text;
        Vector2 tempPosition;
        Color color = Color.White;
        SpriteFont gameFont;
        float scale = 2f;
        TimePair TextTime
        {
            get { return textTime; }
        }
        public bool TimeOver
        {
            get { return textTime.IsTriggered(true); }
        }
        public void Initialize(ContentManager content, Vector2 position,string text ,Color color,int time,float scale)
        {
            this.position = position;
            this.text=text;
            this.color = color;
            this.scale = scale;
            textTime.MaxTime = time;
            gameFont = content.Load<SpriteFont>("Menu/bigFont");
        }

        public void Update(GameTime gameTime)
        {
            textTime.Update(gameTime);
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            // Scale falls linearly with elapsed time: a scale of 2 with a max time of 500 is 1 at
            // 250 and 0 at 500.
            spriteBatch.DrawString(gameFont,text,position,color,0,Vector2.Zero,scale-(scale* textTime.CurrentTime/textTime.MaxTime),SpriteEffects.None,0);
        }
    }

}
