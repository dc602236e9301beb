/*
 * Full-screen menu backdrop that stretches one texture over the viewport and can run a Pachinko
 * animation on top. LoadContent uses a ContentManager supplied through Content or builds its own,
 * loads the texture named at construction, and initializes the pachinko only when the flag is set.
 * Update and both Draw overloads check the same flag. The standard Draw fades by tinting the
 * texture toward black with TransitionAlpha, while the overload takes an alpha from its caller so
 * another screen can draw this background translucently over its own.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.System;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    public class BackgroundScreen : GameScreen
    {
        #region Fields

        //content manager for the background screen
        ContentManager content;

        //texture for the background screen
        Texture2D backgroundTexture;

        private string bgPath;

        /// <summary>
        /// Always constructed, but initialized, updated and drawn only when isPachinko is true.
        /// </summary>
        private Pachinko pachinko = new Pachinko();
        private bool isPachinko;

        #endregion

        /// <summary>
        /// Set this before LoadContent to share an existing manager. UnloadContent then unloads
        /// that shared manager as well.
        /// </summary>
        public ContentManager Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen(string path,bool isPachinko)
        {
            // Half-second transitions on and off drive TransitionAlpha, which the standard Draw
            // uses for its fade.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            bgPath = path;
            this.isPachinko = isPachinko;
        }//end of BackgroundScren declaration

        #endregion

        #region Methods

        /// <summary>
        /// Loads graphics content for this screen. The background texture is quite
        /// large, so we use our own local ContentManager to load it. This allows us
        /// to unload before going from the menus into the game itself, wheras if we
        /// used the regular ScreenManager.Content, the texture would remain loaded
        /// and take up RAM that we do not want to burden our game with.
        /// </summary>
        public override void LoadContent()
        {
            // A manager supplied through Content is kept. Otherwise a private one is created from
            // the game's services, rooted at the Content folder.
            if (content == null)
            {
                this.content = new ContentManager(ScreenManager.Game.Services, "Content");

            }//end of if condition determing if teh content manager is null

            //Load the background texture
            this.backgroundTexture = this.content.Load<Texture2D>(this.bgPath);

            //set pachinko if applicable
            if (this.isPachinko)
            {
                 // The pachinko receives the same manager as the background texture.
                 this.pachinko.Initialize(this.content);
            }//end of if condition determining if this pachinko
        }//end of LoadContent() method

        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this manager, including another screen's assets
            // when the manager was shared through Content.
            this.content.Unload();

        }//end of UnloadContent(0 method

        #region GameScreen

        /// <summary>
        /// Updates the background.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            //update pachinko
            if (this.isPachinko)
            {
                // The pachinko advances even while another screen has focus. The base call below
                // passes false for coveredByOtherScreen, so the screen is never treated as covered
                // by the menus stacked above it.
                this.pachinko.Update(gameTime);
            }//end of if ondition determing if this is a pachinko

            //call the base update
            base.Update(gameTime, otherScreenHasFocus, false);

        }//end of Update()

        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            //get spritebatch reference
            SpriteBatch spritebatch = this.ScreenManager.SpriteBatch;
            // The rectangle spans the whole viewport, so the texture is stretched to fit whatever
            // its own size.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            //rectangle for texture
            Rectangle backgroundRectangle = new Rectangle(0,0,
                                                            viewport.Width,
                                                            viewport.Height);

            //set transitional alpha for animation
            byte fade = TransitionAlpha;
            
            //Start the sprite batch
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            //render the background texture
            spritebatch.Draw(this.backgroundTexture, backgroundRectangle, new Color(fade, fade, fade));

            //only update pachinko if avaliable
            if (this.isPachinko)
            {
                //update the pachinko
                this.pachinko.Draw(spritebatch, fade);
            }//end of if condition determining if this is a pachinko

            //end the sprite batch
            spritebatch.End();
        }

        /// <summary>
        /// Draws the background screen, but allows for optional transitional alpha value;
        /// </summary>
        public void Draw(GameTime gameTime, byte transitionAlpha)
        {
            //get spritebatch reference
            SpriteBatch spritebatch = this.ScreenManager.SpriteBatch;
            // Here the fade goes into the alpha channel instead. An alpha of 128 draws the texture
            // about half see-through over what is already on screen, where the standard Draw would
            // draw it opaque at half brightness.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            //rectangle for texture
            Rectangle backgroundRectangle = new Rectangle(0, 0,
                                                            viewport.Width,
                                                            viewport.Height);

            //Start the sprite batch
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            //render the background texture
            spritebatch.Draw(this.backgroundTexture, backgroundRectangle, new Color(255, 255, 255, (int)transitionAlpha));

            //only update pachinko if avaliable
            if (this.isPachinko)
            {
                //update the pachinko
                this.pachinko.Draw(spritebatch, transitionAlpha);
            }//end of if condition determining if this is a pachinko

            //end the sprite batch
            spritebatch.End();

        }//end of Draw() method

        #endregion

        #endregion
    }
}
