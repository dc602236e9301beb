/*
 * Owns the ordered list of game screens, with the last entry treated as the top, and drives them
 * once per frame as an XNA drawable component. Update reads input, then walks the screens from top
 * to bottom. The first screen in a live state receives the input, and every screen below a
 * non-popup is told it is covered. Draw then renders them from bottom to top, so upper screens
 * paint over lower ones. Shared drawing resources are loaded here once and handed to screens
 * through properties, and screens added before the graphics device exists are loaded together in
 * LoadContent.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;
using NorvoTra.Game;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains the stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// Master list in draw order: index 0 is the bottom screen and the last element is the
        /// topmost.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Per-frame working copy that Update consumes from the end, so screens added or removed
        /// during an update do not disturb the loop.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont bigFont;
        Texture2D blankTexture;

        /// <summary>
        /// AddScreen and RemoveScreen only load or unload a screen's content once this is set;
        /// before that, LoadContent loads every screen already in the list.
        /// </summary>
        bool isInitialized;

        bool traceEnabled;

        ContentManager contentManager;

        #endregion

        #region Constructor

        public ScreenManager(Game game)
            : base(game)
        {
            // With a fixed time step, a 10 millisecond target asks XNA for 100 updates per second.
            game.IsFixedTimeStep = true;
            game.TargetElapsedTime = new TimeSpan(0, 0, 0, 0, 10);
            game.IsMouseVisible = false;
        }

        #endregion

        #region Properties

        public ContentManager ContentManager
        {
            get { return contentManager; }
        }

        /// <summary>
        /// A default SpriteBatch shared by all the screens. This saves
        /// each screen having to bother creating their own local instance.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }


        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }

        /// <summary>
        /// A large font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont BigFont
        {
            get { return bigFont; }
        }


        /// <summary>
        /// If true, the manager prints out a list of all the screens
        /// each time it is updated. This can be useful for making sure
        /// everything is being added and removed at the right times.
        /// </summary>
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }


        #endregion

        #region Initialization

        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }


        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Uses the game's own content manager, so assets loaded here and through the
            // ContentManager property share its cache and lifetime.
            contentManager = Game.Content;
            
            // Load content belonging to the screen manager.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = contentManager.Load<SpriteFont>("Menu/mainFont");
            bigFont = contentManager.Load<SpriteFont>("Menu/bigFont");
            blankTexture = contentManager.Load<Texture2D>("Menu/blank");
            // The crosshair is set up here because this component's Update and Draw drive it every
            // frame.
            Reticule.Instance.Initialize(contentManager);

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();
            GameInputManager.Instance.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // Focus starts out taken when the game window is inactive, so no screen receives input
            // until the window is active again.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Only screens transitioning on or fully active can take input or cover others;
                // screens transitioning off or hidden are passed over. Example with [Gameplay,
                // PausePopup] in the list: the popup is updated first and gets the input. Being a
                // popup, it leaves covered false, so the gameplay screen is updated with focus
                // taken but not covered.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // From here on, every lower screen is updated as lacking focus.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled)
                TraceScreens();

            // update the crosshair 

            Reticule.Instance.Update(gameTime);
            AudioManager.Instance.Update(gameTime);
        }


        /// <summary>
        /// Prints a list of all the screens, for debugging.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

            Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }

        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                // Hidden screens are neither drawn nor removed; they stay in the list and are
                // still updated.
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }

            // Drawn after every screen, so the crosshair appears on top of all of them.
            NorvoTra.Game.Reticule.Instance.Draw(spriteBatch);
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen)
        {
            // The manager must be set before LoadContent, since screens reach shared resources
            // such as the sprite batch and the game's services through it.
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Added at the end, so a new screen becomes the topmost one and the first to get input
            // on the next update.
            screens.Add(screen);
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            // Removing it from the working copy too means a screen removed while another screen
            // updates is not updated later in the same frame.
            screens.Remove(screen);
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            // Covers the whole viewport with the blank texture tinted black. It opens and closes
            // its own sprite batch, so callers must call it outside their own Begin and End pair,
            // as ControlsScreen.Draw does.
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // The alpha is cast to a byte, so callers pass 0 to 255; ControlsScreen passes two
            // thirds of its TransitionAlpha, for example 170 at full opacity.
            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color(0, 0, 0, alpha));

            spriteBatch.End();
        }
        #endregion

    }
}
