/*
 * Provides the shared behaviour of list-style menu screens: a vertical column of entries, a title,
 * and selection by keyboard, controller or mouse. Subclasses fill menuEntries and hook handlers to
 * them. Each frame, HandleInput moves selectedEntry, first by mouse hover and then by up/down.
 * Update forwards the selection to every entry and switches the reticule to its menu look. Draw
 * stacks the entries down the screen centre and draws the title with a drop shadow. The content
 * manager is created in LoadContent and released in UnloadContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using NorvoTra.Game;
using NorvoTra.System;

namespace GameStateManagement {
    public abstract class MenuScreen : GameScreen {
		#region Fields

		/// <summary>
		/// Draw order and navigation order both follow list order, so the first entry added is the
		/// top one.
		/// </summary>
		protected List<MenuEntry> menuEntries = new List<MenuEntry>();
		/// <summary>
		/// Index into menuEntries, or -1 after a keyboard-mode Update; isMenuCollision treats any
		/// negative index as no hit.
		/// </summary>
		protected int selectedEntry = 0;
		protected string menuTitle;
		protected float titleScale = 1f;
		protected ContentManager content;
		protected SpriteBatch spriteBatch;
		protected SpriteFont font;
		protected SpriteFont bigFont;
		protected Vector2 position;
		protected float transitionOffset;
		protected Vector2 titlePosition;
		protected Vector2 titleOrigin;
		protected Color titleColor;

		#endregion


		#region Properties

		public IList<MenuEntry> MenuEntries {
			get { return menuEntries; }
		}
		#endregion


		#region Initialization

		public MenuScreen(string menuTitle, bool playMusic) {
			this.menuTitle = menuTitle;

			TransitionOnTime = TimeSpan.FromSeconds(0.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
			if (playMusic) {
				AudioManager.Instance.PlayWMA("Sound/Music/menu_theme", true);
			}
		}

		/// <summary>
		/// Creates the content manager only once, so reloading a screen reuses the same manager.
		/// </summary>
		public override void LoadContent() {
			if (content == null) {
				content = new ContentManager(ScreenManager.Game.Services, "Content");
			}
		}

        /// <summary>
        /// Requires LoadContent to have run first, since content is only created there.
        /// </summary>
        public override void UnloadContent() {
            content.Unload();
        }

		#endregion


		#region Handle MouseOver 
		/// <summary>
		/// Builds a rectangle centred on the entry's Position with the entry's Dimensions and tests
		/// the current mouse point against it. For example, position (400,250) and dimensions
		/// (200,40) give a rectangle covering x 300..500 and y 230..270. It always returns false
		/// under controller input, so hovering never steals the selection from a gamepad.
		/// </summary>
		protected bool isMenuCollision(int entryIndex) {
			if (GameInputManager.Instance.InputType == InputType.Controller || entryIndex < 0) return false;
			Rectangle menuRectangle = new Rectangle((int)menuEntries[entryIndex].Position.X - (int)menuEntries[entryIndex].Dimensions.X / 2,
													(int)menuEntries[entryIndex].Position.Y - (int)menuEntries[entryIndex].Dimensions.Y / 2,
													(int)(menuEntries[entryIndex].Dimensions.X), (int)(menuEntries[entryIndex].Dimensions.Y));

			return menuRectangle.Contains(new Point(GameInputManager.Instance.Input.CurrentMouseState.X, GameInputManager.Instance.Input.CurrentMouseState.Y));
		}
		#endregion


		#region Update and Draw

		public override void HandleInput(InputState input) {
			// Mouse hover runs before the up/down keys, so a key press in the same frame moves on
			// from the hovered entry. If rectangles overlap, the last matching entry wins.
			for (int i = 0; i < menuEntries.Count; i++) {
				if (isMenuCollision(i)) {
					selectedEntry = i;
				}
			}

			if (input.MenuUp) {
				selectedEntry--;

				// Navigation wraps: going up from the first entry selects the last, and going down
				// from the last selects the first.
				if (selectedEntry < 0) {
					selectedEntry = menuEntries.Count - 1;
				}
			}

			if (input.MenuDown) {
				selectedEntry++;

				if (selectedEntry >= menuEntries.Count) {
					selectedEntry = 0;
				}
			}

			// Only one of select, mouse select or cancel acts per frame, in that order of
			// precedence.
			if (input.MenuSelect) {
				OnSelectEntry(selectedEntry);
			} else if (input.MenuSelectMouse) {
				// A mouse click selects only while the cursor is over the selected entry, so
				// clicking empty space does nothing.
				if (isMenuCollision(selectedEntry))
					OnSelectEntry(selectedEntry);
			} else if (input.MenuCancel) {
				OnCancel();
			}
		}

		protected virtual void OnSelectEntry(int entryIndex) {
			if (entryIndex < 0) return;
			menuEntries[entryIndex].OnSelectEntry();
		}

		protected virtual void OnCancel() {
			ExitScreen();
		}

		protected void OnCancel(object sender, EventArgs e) {
		}

		protected void DrawText(SpriteFont fontType, string text, Vector2 position, Color color,
								float rotation, Vector2 origin, float scale) {
			// Draws a black copy offset by 2 pixels with the screen's TransitionAlpha as a shadow,
			// then the coloured text on top. The shadow therefore fades in step with the screen
			// transition.
			spriteBatch.DrawString(fontType, text, new Vector2(position.X + 2, position.Y + 2), new Color(0, 0, 0, (int)TransitionAlpha),
								   rotation, origin, scale, SpriteEffects.None, 0);

			spriteBatch.DrawString(fontType, text, position, color, rotation, origin, scale, SpriteEffects.None, 0);
		}

		protected void DrawText(SpriteFont fontType, string text, Vector2 position, Color color) {
			DrawText(fontType, text, position, color, 0, Vector2.Zero, 1);
		}

		protected void DrawText(string text, Vector2 position, Color color,
								float rotation, Vector2 origin, float scale) {
			spriteBatch.DrawString(font, text, new Vector2(position.X + 2, position.Y + 2), new Color(0, 0, 0, (int)TransitionAlpha),
								   rotation, origin, scale, SpriteEffects.None, 0);

			spriteBatch.DrawString(font, text, position, color, rotation, origin, scale, SpriteEffects.None, 0);
		}

		public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
			base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
			// Titles slide up as the screen transitions off, and down as it comes on.
			transitionOffset = (float)Math.Pow(TransitionPosition, 2);
			Reticule.Instance.SwitchReticule(ReticuleType.Menu);

			for (int i = 0; i < menuEntries.Count; i++) {
				// An entry is drawn as selected only while this screen is active, so a covered
				// menu shows no highlight.
				bool isSelected = IsActive && (i == selectedEntry);

				menuEntries[i].Update(this, isSelected, gameTime);
			}

			// Under keyboard input the selection is cleared after the entries have updated. The
			// next HandleInput can then re-select an entry only by mouse hover or the up/down
			// keys.
			if (GameInputManager.Instance.InputType == InputType.Keyboard) {
				selectedEntry = -1;
			}

			Reticule.Instance.Update(gameTime);
		}

		public override void Draw(GameTime gameTime) {
			spriteBatch = ScreenManager.SpriteBatch;
			font = ScreenManager.Font;
			bigFont = ScreenManager.BigFont;

			// Entries start horizontally centred at y = 250. Each next entry is placed its own
			// height plus 10 pixels below the previous one.
			position = new Vector2(ResolutionManager.Instance.ScreenWidth / 2, 250);

			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

			for (int i = 0; i < menuEntries.Count; i++) {
				MenuEntry menuEntry = menuEntries[i];

				bool isSelected = IsActive && (i == selectedEntry);

				menuEntry.Draw(this, position, isSelected, gameTime);

				position.Y += menuEntry.GetHeight(this) + 10;
			}

			// The title is centred using the width of the big font it is drawn with, placed at
			// y = 50, and raised by transitionOffset times 100 pixels.
			Vector2 size = bigFont.MeasureString(menuTitle);
			titlePosition = new Vector2((ResolutionManager.Instance.ScreenWidth / 2) - (size.X / 2), 50);
			titleColor = new Color(255, 255, 255, (int)TransitionAlpha);

			// Draw the menu title
			titlePosition.Y -= transitionOffset * 100;
			DrawText(bigFont, menuTitle, titlePosition, titleColor, 0,
					 Vector2.Zero, titleScale);

			spriteBatch.End();
		}
		#endregion
	}
}
