/*
 * Runs a two-phase switch between screens. The static Load asks every current screen to exit and
 * pushes a loading screen. Draw notices once the loading screen is fully on and alone in the
 * manager, and sets a flag. The next Update then adds the requested screens, removes the loading
 * screen and, when requested, adds a LaunchScreen on top. Doing the check in Draw and the action
 * in Update ensures one frame without the old screens has been drawn before the load starts.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// The loading screen coordinates transitions between the menu system and the
    /// game itself. Normally one screen will transition off at the same time as
    /// the next screen is transitioning on, but for larger transitions that can
    /// take a longer time to load their data, we want the menu system to be entirely
    /// gone before we start loading the game. This is done as follows:
    /// 
    /// - Tell all the existing screens to transition off.
    /// - Activate a loading screen, which will transition on at the same time.
    /// - The loading screen watches the state of the previous screens.
    /// - When it sees they have finished transitioning off, it activates the real
    ///   next screen, which may take a long time to load its data. The loading
    ///   screen will be the only thing displayed while this load is taking place.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        /// <summary>
        /// When true, Draw shows the Loading caption for the whole wait.
        /// </summary>
        bool loadingIsSlow;
        /// <summary>
        /// Set by Draw and read by Update; once true, the next Update performs the load.
        /// </summary>
        bool otherScreensAreGone;

        GameScreen[] screensToLoad;

        /// <summary>
        /// Static, so it holds the choice from the most recent Load call rather than one value per
        /// loading screen.
        /// </summary>
        static bool showControls = false;

        ContentManager content;

        /// <summary>
        /// The constructor is private: loading screens should
        /// be activated via the static Load method instead.
        /// </summary>
        private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                              GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            // Two seconds to transition on; the load cannot start before then, because Draw only
            // sets the flag once the state is Active.
            TransitionOnTime = TimeSpan.FromSeconds(2);
        }

        public override void LoadContent()
        {
            // The null check keeps a second LoadContent call from replacing the existing manager.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
        }

        /// <summary>
        /// Activates the loading screen.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow, bool showGameControls,
                                        params GameScreen[] screensToLoad)
        {
            // Tell all the current screens to transition off.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            // Create and activate the loading screen.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                            loadingIsSlow,
                                                            screensToLoad);
            
            screenManager.AddScreen(loadingScreen);
            showControls = showGameControls;
        }

        #region Update and Draw

        /// <summary>
        /// Updates the loading screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Hidden on every update while loading, since the screen manager still updates and
            // draws the crosshair each frame.
            NorvoTra.Game.Reticule.Instance.IsVisible = false;

            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                foreach (GameScreen screen in screensToLoad)
                {
                    // Null entries are skipped, so callers can pass optional screens without
                    // filtering them first.
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen);
                    }
                }

                // Removing itself during its own Update works because the manager has already
                // taken it off this frame's working list.
                ScreenManager.RemoveScreen(this);
                if (showControls)
                {
                    // Added last, so it sits above the loaded screens and receives input first.
                    ScreenManager.AddScreen(new LaunchScreen());
                }
            }
        }

        /// <summary>
        /// Draws the loading screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw
            // method, rather than in Update, because it isn't enough just for the
            // screens to be gone: in order for the transition to look good we must
            // have actually drawn a frame without them before we perform the load.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                // For example, after Load(manager, true, false, gameplay) the menus finish exiting
                // and the list holds only this screen. The flag is set here, and the gameplay
                // screen is added on the next update.
                otherScreensAreGone = true;
            }

            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            if (loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.BigFont;
                
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
                Vector2 position = viewportSize / 2;

                // The text's top-left corner sits at the viewport centre. A black copy offset 2
                // pixels right and down is drawn first, so the white copy sits on a shadow.
                Vector2 textPosition = position;
                textPosition.X += 2;
                textPosition.Y += 2;

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
                spriteBatch.DrawString(font, "Loading", textPosition, Color.Black);
                spriteBatch.DrawString(font, "Loading", position, Color.White);
                spriteBatch.End();
            }
        }

        #endregion
    }
}
