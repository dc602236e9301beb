/*
 * Holds an objective gauge's current and maximum values and its screen position, and loads the bar
 * texture into a LineBrush through LoadContent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Objective progress gauge: holds Value and MaxValue, its screen position and the bar
    /// texture it loads.
    /// </summary>
    class Gauge
    {
        #region Declaration Section

        /// <summary>
        /// Made with the parameterless constructor, so Load sets its thickness to the bar texture's
        /// height.
        /// </summary>
        LineBrush brush = new LineBrush();
        Vector2 position;
        int value;
        int maxValue;

        #endregion

        #region Properties

        /// <summary>
        /// Neither setter checks Value against MaxValue or against zero.
        /// </summary>
        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        #endregion

        #region Methods

        public void Initialize(Vector2 position)
        {
            this.position = position;
        }

        public void LoadContent(ContentManager content)
        {
            brush.Load(content, "HUD/baseGenericBar");
        }

        #endregion
    }
}
