/*
 * Runs one level of play. LoadContent builds a zero-gravity physics simulator and hands it, with
 * this screen's content manager, to the shared singleton managers before loading the level named
 * by levelDetails. Update advances every manager and the simulator while the screen is active, or
 * after the level has ended. It then checks once for a loss or a win and pushes the follow-up
 * screen. Draw renders back to front in several sprite batches, each with its own camera transform
 * and blend state, and finishes with the screen-space HUD. LoadContent must run before Update or
 * Draw, since the simulator, input and batch fields are null until then.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;

using NorvoTra.System;
using NorvoTra.Game;

namespace GameStateManagement
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Managers
        // Game Settings
        bool isGamePlayActive = true;
        /// <summary>
        /// Also acts as a one-shot latch: once true, the loss and win checks in Update cannot fire
        /// again, and no code here sets it back to false.
        /// </summary>
        bool continueGamePlay;  // allow player to watch victory lap before transition fires

        // Managers
        GameEnemyManager enemyManager = GameEnemyManager.Instance;
        /// <summary>
        /// These are read through static Instance properties, so every GameplayScreen works with
        /// the same manager objects; LoadContent re-initializes them with the new simulator and
        /// content manager.
        /// </summary>
        GameProjectileManager projectileManager = GameProjectileManager.Instance;
        FontManager fontManager = FontManager.Instance;
        ParticleManager particleManager = ParticleManager.Instance;
        GameGumDropManager debrisManager = GameGumDropManager.Instance;
        GameTurretManager turretManager = GameTurretManager.Instance;
        GameHUDManager hudManager = GameHUDManager.Instance;
        GameLevelManager gameLevel = GameLevelManager.Instance;
        Camera camera = Camera.Instance;
        #endregion

        #region Internal Objects

        GraphicsDevice graphics;
        ContentManager content;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Created fresh in each LoadContent; every body the managers create lives in this one
        /// simulator, so they can collide with each other.
        /// </summary>
        PhysicsSimulator physicsSimulator;

        // Game
        GamePlayer player;
        GameInputManager input;
        GameBase homeBase;

        // Screens
        string levelDetails;

        // Bloom
        BloomPostprocess.BloomComponent bloomComponent = new BloomPostprocess.BloomComponent();
        #endregion

        #region Initialize

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            // Both constructors use the same two-second transitions and differ only in the level
            // asset path; this one defaults to "Maps/Level1".
            this.TransitionOnTime = TimeSpan.FromSeconds(2.0);
            this.TransitionOffTime = TimeSpan.FromSeconds(2.0);

            levelDetails = "Maps/Level1";
        }

        public GameplayScreen(string levelDetails)
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(2.0);
            this.TransitionOffTime = TimeSpan.FromSeconds(2.0);

            this.levelDetails = levelDetails;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            #region Initialize managers and pass refrenence to each other

            // Created only once per screen, and UnloadContent unloads everything loaded through
            // it, including the assets the managers load via the reference passed to them.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services);
                content.RootDirectory = "Content";
            }

            // The quit confirmation in the pause menu sets this back to false before returning to
            // the main menu.
            Reticule.Instance.IsVisible = true;

            graphics = ScreenManager.GraphicsDevice;
            spriteBatch = ScreenManager.SpriteBatch;

            // Vector2.Zero is the gravity vector, so bodies move only under the forces the game
            // applies.
            physicsSimulator = new PhysicsSimulator(Vector2.Zero);

            input = GameInputManager.Instance;
            player = GamePlayer.Instance;
            homeBase = GameBase.Instance;

            // Every manager receives the same simulator and content manager; the camera gets only
            // the graphics device.
            turretManager.Initialize(physicsSimulator, content);
            player.Initialize(physicsSimulator, content);
            homeBase.Initialize(physicsSimulator, content);
            gameLevel.Initialize(physicsSimulator, content, graphics);
            fontManager.Initialize(content);
            particleManager.Initialize(physicsSimulator, content);
            enemyManager.Initialize(physicsSimulator, content);
            projectileManager.Initialize(physicsSimulator, content);
            debrisManager.Initialize(physicsSimulator, content);
            camera.Initialize(graphics);

            // Bloom component
            bloomComponent.LoadContent(content,graphics);


            #endregion

            // Replaces the ScreenManager's batch taken above with one this screen creates, which
            // is the batch UnloadContent disposes.
            spriteBatch = new SpriteBatch(graphics);

            // Runs after every manager has been initialized with this screen's simulator and
            // content.
            gameLevel.LoadLevel(levelDetails);
            hudManager.Initialize(content);

            // Tells the game loop to ignore the time spent loading, so the first Update does not
            // get one very large elapsed time.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            spriteBatch.Dispose();
            this.content.Unload();
        }

        #endregion

        #region Update and Draw
        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base call updates the transition state that IsActive depends on, so it must come
            // before the IsActive test below.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Called every frame; each call goes through ContentManager.Load, which returns the
            // cached texture after the first load.
            Reticule.Instance.SwitchReticule(ReticuleType.Targetting);

            // When a pause menu or another screen takes focus, IsActive turns false and the world
            // freezes. After a win or loss, continueGamePlay keeps it running under the result
            // screen.
            if (IsActive || continueGamePlay)
            {
                fontManager.Update();
                player.Update(gameTime);
                homeBase.Update(gameTime);
                projectileManager.Update(gameTime);
                enemyManager.Update(gameTime);
                debrisManager.Update(gameTime);
                // Converts the frame's millisecond component into seconds for the simulator: a 16
                // ms frame steps physics by 0.016.
                physicsSimulator.Update((gameTime.ElapsedGameTime.Milliseconds * 0.001f));
                gameLevel.Update(gameTime);
                particleManager.Update(gameTime);
                turretManager.Update(gameTime);
                hudManager.Update(gameTime);

                camera.Update(gameTime);

                // Stops after DisableGamePlay, so the music state is frozen once the level is won
                // or lost.
                if (isGamePlayActive) GameMusicStateManager.Instance.Update(gameTime);
            }

            // The loss is tested first, so if both a loss and a win are reported in the same
            // frame, the game-over screen is shown.
            if (GameLevelManager.Instance.PlayerLost && !continueGamePlay)
            {
                continueGamePlay = true;
                DisableGamePlay();
                // Pushed on top of this screen; because continueGamePlay is now true, the world
                // keeps updating underneath it.
                ScreenManager.AddScreen(new GameOverScreen());
            }
            else if (GameBase.Instance.PlayerWon && !continueGamePlay)
            {
                continueGamePlay = true;
                // Enemies and the player are frozen before the score is saved, so the score cannot
                // change while the result screen is open.
                DisableGamePlay();

                // save results
                if (PlayerProfileManager.Instance.SaveHighScore(
                    levelDetails, 
                    PlayerProfileManager.Instance.GamerName, 
                    GameScoreManager.Instance.Score, false) > 0)
                {
                    // A positive return from SaveHighScore leads to the in-game high-score table;
                    // zero or less leads to the plain level-complete screen.
                    ScreenManager.AddScreen(new HighScoreScreenInGame(GameLevelManager.Instance.MapDetails.Name, levelDetails));
                }
                else
                    ScreenManager.AddScreen(new GameLevelCompleteScreen(levelDetails));
            }

        }

        /// <summary>
        /// Stops enemy movement and fire, turret fire and player controls, and turns off the music
        /// state. Physics, particles, projectiles and the camera keep updating.
        /// </summary>
        void DisableGamePlay()
        {
            enemyManager.EnemiesCanFire(false);
            enemyManager.EnemiesCanMove(false);
            turretManager.TurretsCanFire(false);
            player.DisableControls();
            isGamePlayActive = false;
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Rejects a null input state before reading PauseGame.
            if (input == null)
                throw new ArgumentNullException("input");

            if (input.PauseGame)
            {
                // The pause menu takes focus, so IsActive turns false and Update stops advancing
                // the world until the menu closes.
                this.ScreenManager.AddScreen(new PauseMenuScreen());
            }
        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            #region Ordering
            ///////Ordering from back to fore/////////
            // main bg( non parallax)
            // far parallax
            // Upper BG
            // lower BG (AlwaysOntop) drawSky
            // enemies
            // main base/Turrets
            // player
            // turret projectiles 
            // player projectiles (always ontop)
            // particles 
            // debris
            // clouds
            // A -Always on top ( bloom, currently using batch 2)        
            // B - HUD
            #endregion
            #region Draw
            ///////////////////////////////////////////////////////////////////////////////////////
            // BG and sky
            ///////////////////////////////////////////////////////////////////////////////////////
            graphics.Clear(Color.Black);

            // Main Background
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, camera.MoreDelayedTransform);
            // Each batch uses Immediate mode, so sprites appear in call order. The batches run
            // from the backmost layer forward.
            gameLevel.DrawMainBG(spriteBatch);       // non parallax background
            spriteBatch.End();

            // Far Parallax
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, null, camera.DelayedTransform);
            // The celestial bodies use the DelayedTransform and the main background uses the
            // MoreDelayedTransform; both differ from the Transform used by the nearer layers,
            // which gives the parallax effect.
            gameLevel.DrawCelestialBodies(spriteBatch);
            spriteBatch.End();

            // Upper Background
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, null, camera.Transform);
            gameLevel.DrawUpperBG(spriteBatch);
            spriteBatch.End();

            // always on top
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, camera.Transform);
            // World objects share one alpha-blended batch in the camera's main transform; later
            // calls here draw over earlier ones, so the player covers the base and the enemies.
            gameLevel.DrawUpperBG(spriteBatch);
            enemyManager.Draw(spriteBatch);
            homeBase.Draw(spriteBatch);
            turretManager.Draw(spriteBatch);
            player.Draw(spriteBatch);
            debrisManager.Draw(spriteBatch);            
            spriteBatch.End();

            // Additive batch
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, null, camera.Transform);
            // Additive blending brightens whatever is already drawn, so projectiles, particles,
            // turret effects and in-world HUD markers appear as glows over the objects.
            projectileManager.Draw(spriteBatch);
            particleManager.Draw(spriteBatch);
            turretManager.DrawAdditive(spriteBatch);
            hudManager.DrawInGameSpace(spriteBatch);
            spriteBatch.End();

            // HUD
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            // No transform is given here, so the HUD and text are placed in screen coordinates and
            // do not move with the camera.
            hudManager.Draw(spriteBatch);
            fontManager.Draw(spriteBatch);
              
            spriteBatch.End();

            base.Draw(gameTime);
    
            #endregion
        }
        #endregion
    }
}
