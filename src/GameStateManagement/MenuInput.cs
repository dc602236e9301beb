/*
 * A single-line text entry field driven by GameInputManager. While Active, Update appends typed
 * characters, handles Backspace and blinks a cursor, and Draw renders the text with the cursor
 * after it. Accepted reports an Enter press, and OnSelectEntry raises Done and plays the selection
 * sound.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
namespace GameStateManagement
{
    public class MenuInput
    {
        string text = "player";
        /// <summary>
        /// Maximum kept length of the text; Update shows how it is enforced.
        /// </summary>
        private int limit = 10;

        /// <summary>
        /// Gets the text of this Menu
        /// </summary>
        public string Text
        {
            get { return text; }
        }

        bool active;

        /// <summary>
        /// Gets or sets whether this Menu is active or not.
        /// </summary>
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        bool selected;
        /// <summary>
        /// Gets or sets whether or not this Menu has been selected.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        Vector2 position;

        /// <summary>
        /// Gets or sets the position of the Menu.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public int Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        /// <summary>
        /// Cursor blink timer; each time it reports a trigger, the cursor toggles between shown and
        /// hidden.
        /// </summary>
        NorvoTra.System.TimePair blinkTime = new NorvoTra.System.TimePair(500);
        bool blink = false;
        
        public event EventHandler<EventArgs> Done;

        protected internal virtual void OnSelectEntry()
        {
            if (Done != null)
                Done(this, EventArgs.Empty);

            // The sound plays after the Done handlers have run.
            NorvoTra.System.AudioManager.Instance.Play("menu_select");
        }

        public virtual void Update(GameTime gameTime)
        {
            if (active)
            {
                // Typed input is appended only while the text is at most Limit characters long;
                // beyond that, one character is cut per update. With Limit 10 and ten characters,
                // typing one more gives eleven, and the next update trims it back to ten.
                if ( text.Length <= limit)
                {
                    text += GameInputManager.Instance.GetKeyboardInput();
                }
                else
                {
                    text = text.Remove(text.Length - 1);
                }
                // Comparing the current and previous keyboard states deletes one character per
                // press, rather than one per update while the key is held.
                if (GameInputManager.Instance.Input.CurrentKeyboardState.IsKeyDown(Keys.Back) && GameInputManager.Instance.Input.LastKeyboardState.IsKeyUp(Keys.Back))
                {
                    // The length check stops Remove from failing on an empty string.
                    if (text.Length > 0)
                        text = text.Remove(text.Length - 1);
                }

                blinkTime.Update(gameTime);

                if (blinkTime.IsTriggered(true))
                {
                    if (blink == true)
                    {
                        blink = false;
                    }
                    else
                    {
                        blink = true;
                    }
                }
            }
        }

        public bool Accepted()
        {
            // Same press-edge test as Backspace, so one Enter press is accepted only in the frame
            // it goes down.
            if (GameInputManager.Instance.Input.CurrentKeyboardState.IsKeyDown(Keys.Enter) && GameInputManager.Instance.Input.LastKeyboardState.IsKeyUp(Keys.Enter))
                return true;
            else
                return false;
        }
                        
        public virtual void Draw(SpriteBatch spriteBatch,SpriteFont font, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, text, position, color);
            if (blink)
            {
                // The cursor is placed at the measured width of the text, directly after its last
                // character.
                position.X += font.MeasureString(text).X;
                spriteBatch.DrawString(font,"I", position, color);
            }
        }
    }
}
