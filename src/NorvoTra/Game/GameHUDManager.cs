/*
 * Singleton that builds and drives the in-game heads-up display. Initialize has to run after the
 * level, base, player, localization text and enemy list are ready, because it reads their win
 * condition, health maxima, strings and enemy count. It lays out anchor points from the
 * back-buffer size and sets up the health bars, gauge, chatter and a fixed pool of enemy finders.
 * Update refreshes the bars, objective and score text, ages popups and assigns finders to active
 * enemies. DrawInGameSpace and Draw then render what Update prepared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameHUDManager
    {
        #region Declaration Section

        /// <summary>
        /// Created once when the type initializes; every caller shares it through Instance.
        /// </summary>
        static readonly GameHUDManager instance = new GameHUDManager();

        InformationBar baseHealth = new InformationBar();

        InformationBar playerHealth = new InformationBar();

        EnemyHealthBar enemyHealth = new EnemyHealthBar();

        Gauge gumDropGauge = new Gauge();

        /// <summary>
        /// Fixed pool filled in Initialize; Update binds these finders to active enemies by index
        /// instead of creating new ones.
        /// </summary>
        List<GameObjectFinder> gameObjectFinders = new List<GameObjectFinder>();

        GameObjectFinder baseFinder = new GameObjectFinder();

        int screenWidth = 0;

        TimePair objectiveInTheMiddleTime = new TimePair(10000);

        bool isObjectiveInTheMiddle = true;

        Vector2 lowerLeft;
        Vector2 belowLowerLeft;
        Vector2 lowerRight;
        Vector2 belowLowerRight;
        Vector2 lowerMiddle;
        Vector2 belowLowerMiddle;
        Vector2 upperMiddle;
        Vector2 belowUpperMiddle;
        Vector2 upperLeft;
        Vector2 middle;
        Vector2 belowMiddle1;
        Vector2 belowMiddle2;
        Vector2 belowMiddle3;
        Vector2 belowUpperLeft;
        Vector2 belowUpperRight;
        Vector2 belowBelowUpperLeft;
        Vector2 rightUpperLeft;
        Vector2 belowRightUpperLeft;
        Vector2 aboveLowerLeft;

        Vector2 resolution;

        LocalizationManager localizationManager = LocalizationManager.Instance;

        /// <summary>
        /// Floating text popups; Update removes each one once its time is over.
        /// </summary>
        List<TextPopUp> scores = new List<TextPopUp>();
        GameChatterManager chatterManager = GameChatterManager.Instance;

        ContentManager content;
        #endregion

        #region Properties
        public static GameHUDManager Instance
        {
            get { return GameHUDManager.instance; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the content manager saved by Initialize, so popups can only be added after
        /// Initialize has run.
        /// </summary>
        public void AddTextPopUp(Vector2 position, string text, Color color, int time, float scale)
        {
            TextPopUp score = new TextPopUp();
            score.Initialize(content, position, text, color, time, scale);
            scores.Add(score);
        }

        public void Initialize(ContentManager content)
        {
            this.content = content;


            resolution = new Vector2(ResolutionManager.Instance.GraphicsDevice.PresentationParameters.BackBufferWidth, ResolutionManager.Instance.GraphicsDevice.PresentationParameters.BackBufferHeight);
            scores.Clear();

            // Layout uses only the top 90% of the height. Example at 1280x720: the height becomes
            // 648, so lowerLeft is (340, 528) and middle is (640, 324).
            resolution.Y *= .9f;

            lowerLeft = new Vector2(resolution.X / 2 - 300, resolution.Y - 120);
            belowLowerLeft = lowerLeft;
            belowLowerLeft.Y += 110f;

            aboveLowerLeft = lowerLeft;
            aboveLowerLeft.X = resolution.X / 2;
            aboveLowerLeft.Y -= 15f;

            lowerRight = new Vector2(resolution.X / 2 + 60, resolution.Y - 20);
            belowLowerRight = lowerRight;
            belowLowerRight.Y += 25f;

            lowerMiddle = new Vector2(resolution.X / 2, resolution.Y - 10);
            belowLowerMiddle = lowerMiddle;
            belowLowerMiddle.Y += 40f;

            upperLeft = new Vector2(100, 100);
            belowUpperLeft = upperLeft;
            belowBelowUpperLeft = upperLeft;
            belowUpperLeft.Y += 50f;
            belowUpperLeft.X -= 40;

            upperMiddle = new Vector2(resolution.X / 2 + 50, 50);
            belowUpperMiddle = upperMiddle;
            belowUpperMiddle.Y += 110;

            rightUpperLeft = upperLeft;
            rightUpperLeft.X += 60;
            rightUpperLeft.Y -= 30;

            belowRightUpperLeft = upperLeft;
            belowRightUpperLeft.X += 60;
            belowRightUpperLeft.Y += 20;

            // The base bar sits at belowMiddle2 and the ship bar 30 pixels lower at belowMiddle3;
            // at 1280x720 these are (590, 454) and (590, 484).
            middle = new Vector2(resolution.X / 2, resolution.Y / 2);
            belowMiddle1 = middle;
            belowMiddle2 = middle;
            belowMiddle3 = middle;
            belowMiddle2.X -= 50;
            belowMiddle3.X -= 50;
            belowMiddle1.Y += 90f;
            belowMiddle2.Y += 130;
            belowMiddle3.Y += 160;

            baseHealth.Initialize(content, "HUD/baseGenericBar", GameBase.Instance.MaxHealth, localizationManager.Text["hudBase"], belowMiddle2, "HUD/baseLife");
            playerHealth.Initialize(content, "HUD/baseGenericBar", GamePlayer.Instance.MaxHealth, localizationManager.Text["hudShip"], belowMiddle3, "HUD/shipLife");

            enemyHealth.Initialize(content, "hud/enemyHealth", "hud/enemyHealthBG", new Color(255, 0, 0, 150), Vector2.Zero);

            baseFinder.Initialize(content, Color.Blue);

            gumDropGauge.Initialize(middle);
            gumDropGauge.LoadContent(content);
            gumDropGauge.Value = 0;
            // The gauge keeps a range of 1000 unless the win condition supplies one below.
            gumDropGauge.MaxValue = 1000;

            // Win conditions are read as words separated by spaces. For 'Collect 50' or 'Survive
            // 120', the second word becomes the gauge maximum, 50 or 120, and int.Parse throws if
            // that word is not a number. For 'Destroy All', the maximum is the enemy count at the
            // moment Initialize runs.
            if (GameLevelManager.Instance.MapDetails.WinCondition.Contains("Collect") || GameLevelManager.Instance.MapDetails.WinCondition.Contains("Survive"))
            {
                string[] split = GameLevelManager.Instance.MapDetails.WinCondition.Split(' ');
                if (split.Length > 1)
                {
                    gumDropGauge.MaxValue = int.Parse(split[1]);
                }
                
            }
            else if(GameLevelManager.Instance.MapDetails.WinCondition.Contains("Destroy All"))
            {
                gumDropGauge.MaxValue = GameEnemyManager.Instance.EnemyList.Count;
            }

            objectiveInTheMiddleTime.Active = true;
            objectiveInTheMiddleTime.Reset();
            isObjectiveInTheMiddle = true;

            chatterManager.Initialize(content, lowerLeft);
            // The pool is cleared and refilled with 20 red finders on every Initialize, so
            // re-initializing does not grow it.
            gameObjectFinders.Clear();
            for (int i = 0; i < 20; i++)
            {
                GameObjectFinder finder = new GameObjectFinder();
                finder.Initialize(content, Color.Red);
                gameObjectFinders.Add(finder);
            }
        }

        /// <summary>
        /// Draws the popups, a health bar for each enemy that is both active and deployed, the base
        /// finder and every pooled finder.
        /// </summary>
        public void DrawInGameSpace(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < scores.Count; i++)
            {
                scores[i].Draw(spriteBatch);
            }

            foreach (GameEnemyObject enemyObject in GameEnemyManager.Instance.EnemyList)
            {
                if (enemyObject.Active && enemyObject.IsDeployed)
                {
                    enemyHealth.Draw(spriteBatch, enemyObject);
                }
            }

            baseFinder.Draw(spriteBatch);

            foreach (GameObjectFinder finder in gameObjectFinders)
            {
                finder.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Draws only the base and ship health bars, using the values set by the latest Update.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            baseHealth.Draw(spriteBatch);
            playerHealth.Draw(spriteBatch);
        }


        /// <summary>
        /// Rebuilds the objective text every frame from the level's win condition and shows it
        /// below the middle until the player has won. Example: 'Collect 50' with 12 debris reads
        /// 'Collect 38', 'Survive 120' after 45 seconds reads 'Survive 75', and 'Destroy All' with
        /// 7 enemies listed reads 'Destroy 7'. A condition that matches none of these leaves the
        /// message empty.
        /// </summary>
        private void UpdateObjectives()
        {
            string message = "";
            string[] split = GameLevelManager.Instance.MapDetails.WinCondition.Split(' ');

            if (GameLevelManager.Instance.MapDetails.WinCondition.Contains("Collect") && split.Length > 1)
            {
                int left = int.Parse(split[1]);
                // Replace swaps every occurrence of the number's text in the condition, not only
                // the second word.
                message =  GameLevelManager.Instance.MapDetails.WinCondition.Replace(split[1], (left - GamePlayer.Instance.GetDebrisCount()).ToString());
            }
            else if (GameLevelManager.Instance.MapDetails.WinCondition.Contains("Survive") && split.Length > 1)
            {
                int left = int.Parse(split[1]);
                message = GameLevelManager.Instance.MapDetails.WinCondition.Replace(split[1], (left - (int)GamePlayer.Instance.TotalTimePlayed.TotalSeconds).ToString());
            }
            else if (GameLevelManager.Instance.MapDetails.WinCondition.Contains("Destroy All"))
            {
                message = GameLevelManager.Instance.MapDetails.WinCondition;
                message = message.Replace("All", GameEnemyManager.Instance.EnemyList.Count.ToString());
            }

            if (!GameLevelManager.Instance.PlayerWon)
            {
                FontManager.Instance.DisplayGameText(message, belowMiddle1, 1f, Justification.Center, new Color(255, 255, 255, 200));
            }
        }

        public void Update(GameTime gameTime)
        {
            screenWidth = ResolutionManager.Instance.ScreenWidth / 2;

            // Passing null keeps each bar's label from Initialize.
            baseHealth.Update(gameTime, GameBase.Instance.Health, null);
            playerHealth.Update(gameTime, GamePlayer.Instance.Health, null);
            UpdateObjectives();

            FontManager.Instance.DisplayGameText(localizationManager.Text["hudScore"] + GameScoreManager.Instance.Score.ToString(), lowerMiddle,
                     1, Justification.Center,
                     new Color(255, 255, 255, 255));

            FontManager.Instance.DisplayGameText("Base Orders: " + GameBase.Instance.BaseOrders.ToString(), aboveLowerLeft,
                     1, Justification.Center,
                     new Color(255, 255, 255, 200));

            if (GameLevelManager.Instance.PlayerWon)
            {
                FontManager.Instance.DisplayGameText("Objective Complete: Return to the Base", middle, Justification.Center);
            }

            // Stepping i back after RemoveAt stops the loop from skipping the popup that moves
            // into the removed slot.
            for (int i = 0; i < scores.Count; i++)
            {
                scores[i].Update(gameTime);
                if (scores[i].TimeOver)
                {
                    scores.RemoveAt(i);
                    i--;
                }
            }

            baseFinder.Update(gameTime, GameBase.Instance);
            // Active enemies are matched to pooled finders in list order, up to the pool size of
            // 20, so any enemy past the twentieth gets no finder. While the player is inactive or
            // after the base reports a win, no finder is updated this frame.
            int count = 0;
            foreach (GameObject gameObject in GameEnemyManager.Instance.GetListOfActiveEnemies())
            {
                if (count >= gameObjectFinders.Count || !GamePlayer.Instance.Active || GameBase.Instance.PlayerWon)
                {
                    break;
                }

                gameObjectFinders[count].Update(gameTime, gameObject);
                count++;
            }

        }
        #endregion
    }
}
