/*
 * Sets up the game. It sets the content root, loads English text and audio, and creates the
 * graphics manager in fullscreen 720p. It then initializes input, starts the screen manager with a
 * menu background under the splash screen, registers it as a component, and initializes player
 * profiles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;
using NorvoTra.System;
using NorvoTra.Game;

namespace NorvoTra
{
    public class GameStart : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public GameStart()
        {
            // Must be set before the localization and audio loads below, which read through
            // Content.
            Content.RootDirectory = "Content";
            LocalizationManager.Instance.Load("Language/English", Content);
            AudioManager.Instance.Initialize(Content);

            graphics = new GraphicsDeviceManager(this);
            ResolutionManager.Instance.Initialize(graphics, ScreenMode.tv720p);
            graphics.IsFullScreen = true;        
            
            GameInputManager.Instance.Initialize();
            screenManager = new ScreenManager(this);

            // The background is added before the splash screen, so the splash draws over it.
            screenManager.AddScreen(new BackgroundScreen("Menu/background", true));
            screenManager.AddScreen(new SplashScreen());

            // Adding the screen manager to Components lets the game loop update and draw it, and
            // through it every screen.
            Components.Add(screenManager);

            PlayerProfileManager.Instance.Inititialize();
        }
    }
}
