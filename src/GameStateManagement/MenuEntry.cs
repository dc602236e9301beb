using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;

namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    public class MenuEntry
    {
        #region Fields

        Vector2 dimensions = Vector2.Zero;

        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;

        /// <summary>
        /// Allow for text to be displayed or not
        /// </summary>
        bool displayText = true;

        /// <summary>
        /// Adjusting menuentry scale
        /// </summary>
        float scale = 1f;


        /// <summary>
        /// Fade amount between the selected and deselected appearance
        /// </summary>
        private float selectionFade;

        #endregion

        #region Properties

        Color textColor = Color.White;

      
        /// <summary>
        /// Color of shadow applied to text
        /// </summary>
        Color shadowColor = Color.Black;
        public Color ShadowColor
        {
            get { return shadowColor; }
            set { shadowColor = value; }
        }

        /// <summary>
        /// Color of the menu item text
        /// </summary>
        public Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }



        /// <summary>
        /// The data that can be associated with a screen
        /// </summary>
        private string data;


        /// <summary>
        /// The vector2 position of the item
        /// </summary>
        private Vector2 position;

        /// <summary>
        /// Allows for X, Y position of the menu item to be set manually in the screen
        /// </summary>
        private Boolean manualPosition = false;

        /// <summary>
        /// Allows you to set additional position information
        /// </summary>
        private Vector2 addedPosition;

        /// <summary>
        /// Additional text we want to display in a menu, normally used for selecting options
        /// </summary>
        private string additionalText;

        /// <summary>
        /// Returns if he manual position flag
        /// </summary>
        public Boolean ManualPosition
        {
            get { return manualPosition; }
            set { manualPosition = value; }
        }
        
        Texture2D buttonTexture = null;
        



        /// <summary>
        /// Allows for text items to be displayed or not, this is important as most menu items 
        /// can have an associated image; in this case, we don't want to display the text
        /// </summary>
        public bool DisplayText
        {
            get { return displayText; }
            set { displayText = value; }
        }

        /// <summary>
        /// Allow for application of additional text, normally used to display menu options
        /// </summary>
        public string AdditionalText
        {
            get { return additionalText; }
            set { additionalText = value; }
        }

        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Gets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Gets or sets the dimensions of the current item
        /// </summary>
        public Vector2 Dimensions
        {
            get { return dimensions; }
            set { dimensions = value; }
        }


        /// <summary>
        /// Gets or sets the adjusted scale of the menu item
        /// </summary>
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }



        #endregion

        #region Events


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<EventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry()
        {
            if (Selected != null)
                Selected(this, EventArgs.Empty);

            AudioManager.Instance.Play("menu_select");
        }


        /// <summary>
        /// Allows for the loading of custom button BG content
        /// </summary>
        public void LoadButtonBG(Microsoft.Xna.Framework.Content.ContentManager content, string buttonImagePath)
        {
            buttonTexture = content.Load<Texture2D>(buttonImagePath);
        }



        #endregion

        #region Initialization

        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text, string additionalText)
        {
            this.text = text;
            this.additionalText = additionalText;
        }


        #endregion


        #region Data


        /// <summary>
        /// Returns the data 
        /// </summary>
        public string Data
        {
            get { return data; }
            set { data = value; }
        }

        #endregion



        #region Update and Draw

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(GameScreen screen, bool isSelected,
                                                   GameTime gameTime)
        {
            // there is no such thing as a selected item on Windows Phone, so we always
            // force isSelected to be false
#if WINDOWS_PHONE
            isSelected = false;
#endif

            // When the menu selection changes, entries gradually fade between
            // their selected and deselected appearance, rather than instantly
            // popping to the new state.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
            {
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
                addedPosition.X = Math.Min(addedPosition.X + (fadeSpeed * 10), 5.0f);
            }
            else
            {
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
                addedPosition.X = Math.Max(addedPosition.X - (fadeSpeed * 10), 0.0f);
            }
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(GameScreen screen, Vector2 positionPassedIn, bool isSelected,
                                 GameTime gameTime)
        {

            #region position, color handling
            // Draw the selected entry in white, otherwise gray.
            if (manualPosition == false)
            {
                position = positionPassedIn;
            }

            dimensions = screen.ScreenManager.Font.MeasureString(Text);

            if (buttonTexture != null)
            {
                dimensions.X = buttonTexture.Width;
                dimensions.Y = buttonTexture.Height;
            }


            Color color = isSelected ? Color.White : Color.Gray;
            #endregion


            // Modify the alpha to fade out during transitions.
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);
            var fadedShadowColor = new Color(shadowColor.R, shadowColor.G, shadowColor.B, screen.TransitionAlpha);

            // Draw text, centered on the middle of each line.
            ScreenManager screenManager = screen.ScreenManager;
            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;


            if (buttonTexture != null)
            {
                if (!buttonTexture.IsDisposed) // skip the button background once its texture has been disposed
                {
                    spriteBatch.Draw(buttonTexture, position + addedPosition, null, color, 0,
                new Vector2(buttonTexture.Width / 2, buttonTexture.Height / 2), 1f, SpriteEffects.None, 0);
                }
            }

            Vector2 newPosition = position + addedPosition;
            newPosition.X -= font.MeasureString(text).X / 2;
            newPosition.Y -= font.MeasureString(text).Y / 2;


            if (displayText)
            {
                // Draw text shadow so that it's legible over light things
                spriteBatch.DrawString(font, text, new Vector2(newPosition.X + 2, newPosition.Y + 2), fadedShadowColor, 0, Vector2.Zero, scale, SpriteEffects.None, 0);

                // Now draw the text itself over top of the shadow
                spriteBatch.DrawString(font, text, newPosition, new Color(textColor.R, textColor.G, textColor.B, screen.TransitionAlpha), 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            }




        }

        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // Does this item have a custom button image? If so, get its height for sizing
            if (buttonTexture == null)
            {
                return screen.ScreenManager.Font.LineSpacing;
            }
            else
            {
                return buttonTexture.Height;
            }
        }


        #endregion
    }


    #region MenuEntryLevel Class


    /// <summary>
    /// Menu entry override base class; allows for the saving
    /// of game states, mostly highscore-related
    /// </summary>
    public class MenuEntryLevel : MenuEntry
    {

        /// <summary>
        /// Overridded menuentry class that allows for associated level
        /// information
        /// </summary>
        /// <param name="text"></param>
        public MenuEntryLevel(string text)
            : base(text)
        {
        }
    }

    #endregion




}
