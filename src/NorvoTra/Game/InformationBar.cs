/*
 * Draws a labelled, coloured bar whose length tracks a value against a fixed maximum. Initialize
 * loads the bar brush, background and icon and places them relative to the start position. Each
 * Update recomputes the fill ratio, chooses the colour and pulse time from it, steps a brightness
 * value and sets the end point. Draw then passes that brightness and end point to the brush.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class InformationBar
    {
        LineBrush brush = new LineBrush();
        float maxValue;
        float ratio;

        Vector2 startPosition;
        Vector2 endPosition;
        Vector2 textPosition;

        /// <summary>
        /// The band that the ratio falls in sets this timer's MaxTime to 5, 3 or 1, and each
        /// trigger steps the brightness once.
        /// </summary>
        TimePair pulseTime = new TimePair(5);
        /// <summary>
        /// Brightness passed to the brush; it moves by colorStep, whose sign is reversed whenever
        /// the value equals 150 or 255.
        /// </summary>
        byte colorVal = 150;
        int colorStep = 1;
        string text;

        HudItem hudBG = new HudItem();
        HudItem hudIcon = new HudItem();

        #region Methods

        public void Initialize(ContentManager content, string texture, int maxValue, string text, Vector2 startPosition, string hudPath)
        {
            brush.Load(content, texture);
            brush.Color = Color.Green;
            this.startPosition = startPosition;
            this.maxValue = maxValue;
            this.text = text;

            hudBG.Initialize(content, "HUD/hudBG");
            hudBG.Position = startPosition;
            hudBG.Position.Y -= 9f;
            hudBG.Position.X -= 7;

            hudIcon.Initialize(content, hudPath);
            hudIcon.Position = startPosition;
            hudIcon.Position.X += 5;
            hudIcon.Position.Y -= 1;

            textPosition = startPosition;
            textPosition.X += 50;
            textPosition.Y -= 5;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            hudBG.Draw(spriteBatch, new Color(255, 255, 255, 150));
            brush.Draw(spriteBatch, startPosition, endPosition, colorVal);
            hudIcon.Draw(spriteBatch);
            FontManager.Instance.DisplayGameText(text, textPosition,
                     1, Justification.Center,
                     new Color(255, 255, 255, 200));
        }

        public void Update(GameTime gameTime, float value, string text)
        {
            pulseTime.Update(gameTime);

            if (text != null)
            {
                this.text = text;
            }

            // Bands: above 0.7 up to 1 is green, above 0.4 up to 0.7 is yellow, and 0 to 0.4 is
            // red. A ratio outside 0 to 1 matches no band and keeps the previous colour and pulse
            // time. Example: 350 of 1000 gives 0.35, which is red.
            ratio = value / maxValue;
            if (ratio <= 1 && ratio > .7f)
            {
                pulseTime.MaxTime = 5;
                brush.Color = Color.Green;
            }
            else if (ratio <= .7f && ratio > .4f)
            {
                pulseTime.MaxTime = 3;
                brush.Color = Color.Yellow;
            }
            else if (ratio <= .4f && ratio >= 0)
            {
                pulseTime.MaxTime = 1;
                brush.Color = Color.Red;
            }

            if (pulseTime.IsTriggered(true))
            {
                colorVal += (byte)colorStep;
            }

            if (colorVal == 255 || colorVal == 150)
            {
                colorStep *= -1;
            }

            // A full bar is 100 units long, so a ratio of 0.35 ends 35 units to the right of the
            // start.
            endPosition = startPosition;
            endPosition.X += (ratio * 100);
        }
        #endregion
    }
}
