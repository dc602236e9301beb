using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;

using GameLoader;
using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Runs a level: loads its map details and sets the level up (walls, base, player, enemy
    /// waves, music, backgrounds), keeps the level time, deploys each enemy when its time comes
    /// and tells when the player has met the map's objective or has lost the ship or the base.
    /// </summary>
    class GameLevelManager
    {
        #region Declarations

        static readonly GameLevelManager instance = new GameLevelManager();

        PhysicsSimulator physicsSimulator;
        ContentManager content;
        GraphicsDevice graphicsDevice;

        MapDetailLoader mapDetails;

        // level time in milliseconds
        int currentTime;
        bool playerWon;
        bool playerLost;

        // level settings
        int borderWidth = 50;
        int powerUpReleaseCount = 50;
        const string calmMusic = "Sound/Music/level_calm";
        const string actionMusic = "Sound/Music/level_action";
        const string hecticMusic = "Sound/Music/level_hectic";

        // backgrounds
        Texture2D background;
        Rectangle backgroundArea;
        List<CelestialBody> celestialBodies = new List<CelestialBody>();

        #endregion

        #region Properties

        public static GameLevelManager Instance { get { return instance; } }

        public MapDetailLoader MapDetails { get { return mapDetails; } }

        /// <summary>
        /// Time played in the level, in milliseconds.
        /// </summary>
        public int CurrentTime { get { return currentTime; } }

        /// <summary>
        /// The objective is met; the level is won once the player docks and the base warps out.
        /// </summary>
        public bool PlayerWon { get { return playerWon; } }

        /// <summary>
        /// The ship or the base was destroyed.
        /// </summary>
        public bool PlayerLost { get { return playerLost; } }

        #endregion

        #region Initialize

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content, GraphicsDevice graphicsDevice)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            this.graphicsDevice = graphicsDevice;
        }

        /// <summary>
        /// Loads the map details and starts the level. Runs after the other managers are
        /// initialized and before the HUD, which reads the map details and the enemy list.
        /// </summary>
        public void LoadLevel(string levelAsset)
        {
            mapDetails = content.Load<MapDetailLoader>(levelAsset);

            // reset the level
            currentTime = 0;
            playerWon = false;
            playerLost = false;
            GameScoreManager.Instance.Reset();

            // clear what the last level left behind
            GameEnemyManager.Instance.ClearEnemies();
            GameProjectileManager.Instance.ClearProjectiles();
            GameGumDropManager.Instance.ClearGumDrops();
            ParticleManager.Instance.ClearParticles();
            ParticleManager.Instance.ClearEmmiters();

            // walls around the level, which is centred on the origin
            GameBorder.Instance.InitializeGameBorder((int)mapDetails.LevelSize.X, (int)mapDetails.LevelSize.Y, borderWidth, Vector2.Zero);
            GameBorder.Instance.Load(physicsSimulator, content);

            // the base warps in and then launches the player; a level left before its end
            // leaves the base deployed, which would stop the warp in
            GameBase.Instance.IsDeployed = false;
            GameBase.Instance.PowerUpReleaseCount = powerUpReleaseCount;
            GameBase.Instance.EnableBase();
            AddBaseTurrets();
            GamePlayer.Instance.EnablePlayer();

            // enemy waves and harvestable gum drops
            new GameEnemyLoaderProcedural().LoadEnemies(content, mapDetails);

            LoadBackgrounds();

            GameMusicStateManager.Instance.SetMusic(calmMusic, actionMusic, hecticMusic);
        }

        /// <summary>
        /// Mounts the base's turrets: the debris beam and the link turret at the front, between
        /// the grinders, a laser and a missile turret on either side and the flak turret at the back.
        /// </summary>
        void AddBaseTurrets()
        {
            GameTurretManager turretManager = GameTurretManager.Instance;
            GameBase homeBase = GameBase.Instance;

            homeBase.TurretList.Clear();
            homeBase.TurretList.Add(turretManager.AddTurret(new GameTurretBaseDebrisBeam(), homeBase, new Vector2(0, 70)));
            homeBase.TurretList.Add(turretManager.AddTurret(new GameTurretBaseLink(), homeBase, new Vector2(0, 30)));
            homeBase.TurretList.Add(turretManager.AddTurret(new GameTurretBaseLaser(), homeBase, new Vector2(-35, -20)));
            homeBase.TurretList.Add(turretManager.AddTurret(new GameTurretBaseMissile(), homeBase, new Vector2(35, -20)));
            homeBase.TurretList.Add(turretManager.AddTurret(new GameTurretBaseFlak(), homeBase, new Vector2(0, -55)));
        }

        /// <summary>
        /// The main background covers the level and a screen around it; a planet and a nebula
        /// sit in the far parallax layer.
        /// </summary>
        void LoadBackgrounds()
        {
            background = content.Load<Texture2D>("level/background");

            int width = (int)mapDetails.LevelSize.X + graphicsDevice.Viewport.Width * 2;
            int height = (int)mapDetails.LevelSize.Y + graphicsDevice.Viewport.Height * 2;
            backgroundArea = new Rectangle(-width / 2, -height / 2, width, height);

            celestialBodies.Clear();

            CelestialBody planet = new CelestialBody();
            planet.Initialize(content, "level/planet", mapDetails.LevelSize * -0.25f, "Planet");
            celestialBodies.Add(planet);

            CelestialBody nebula = new CelestialBody();
            nebula.Initialize(content, "level/nebula", mapDetails.LevelSize * 0.25f, "Nebula");
            celestialBodies.Add(nebula);
        }

        #endregion

        #region Update

        public void Update(GameTime gameTime)
        {
            currentTime += gameTime.ElapsedGameTime.Milliseconds;

            DeployEnemies();

            if (!playerWon && IsObjectiveMet())
            {
                playerWon = true;
            }

            if (!GamePlayer.Instance.Active || !GameBase.Instance.Active)
            {
                playerLost = true;
            }

            GameChatterManager.Instance.Update(gameTime);
        }

        /// <summary>
        /// Warps in every enemy whose deploy time has come.
        /// </summary>
        void DeployEnemies()
        {
            foreach (GameEnemyObject enemy in GameEnemyManager.Instance.EnemyList)
            {
                if (!enemy.IsDeploying && enemy.DeployTime <= currentTime)
                {
                    enemy.Deploy();
                }
            }
        }

        /// <summary>
        /// The map's win condition: "Collect N ..." gum drops in the base, "Survive N ..." seconds
        /// or "Destroy All ..." enemies. A condition without its count is never met.
        /// </summary>
        bool IsObjectiveMet()
        {
            string winCondition = mapDetails.WinCondition;
            string[] split = winCondition.Split(' ');

            if (winCondition.Contains("Collect"))
            {
                return split.Length > 1 && GamePlayer.Instance.GetDebrisCount() >= int.Parse(split[1]);
            }
            else if (winCondition.Contains("Survive"))
            {
                return split.Length > 1 && GamePlayer.Instance.TotalTimePlayed.TotalSeconds >= int.Parse(split[1]);
            }
            else if (winCondition.Contains("Destroy All"))
            {
                return GameEnemyManager.Instance.AreAllEnemiesDead;
            }

            return false;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Main background (non parallax batch).
        /// </summary>
        public void DrawMainBG(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, backgroundArea, Color.White);
        }

        /// <summary>
        /// Far parallax layer.
        /// </summary>
        public void DrawCelestialBodies(SpriteBatch spriteBatch)
        {
            foreach (CelestialBody celestialBody in celestialBodies)
            {
                celestialBody.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Upper background, moving with the play field: the level's walls.
        /// </summary>
        public void DrawUpperBG(SpriteBatch spriteBatch)
        {
            GameBorder.Instance.Draw(spriteBatch);
        }

        #endregion
    }
}
