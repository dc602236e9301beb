/*
 * Owns every enemy in the level and schedules, updates, queries and clears them. AddEnemy
 * initializes each enemy with the simulator and content stored by Initialize, so Initialize must
 * come first. Update removes enemies that went inactive and counts them as killed, fully updates
 * deployed ones and runs warp-in on deploying ones. Most queries consider only deployed enemies,
 * and the GetListOf methods all hand back one reused list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using NorvoTra.System;

namespace NorvoTra.Game
{
    public class GameEnemyManager
    {
        #region Declarations

        //used for singlton
        static readonly GameEnemyManager instance = new GameEnemyManager();

        private List<GameEnemyObject> enemies = new List<GameEnemyObject>();
        /// <summary>
        /// Shared result buffer: every GetListOf call clears and refills this same list, so a list
        /// returned earlier changes on the next such call.
        /// </summary>
        private List<GameObject> listOfEnemies = new List<GameObject>();

        Random rand = new Random();

        private PhysicsSimulator physicsSimulator;
        private ContentManager content;
        private bool isAIEnabled = true;
        /// <summary>
        /// Passed to each enemy as it is added; changing it later leaves enemies already in the
        /// list as they are.
        /// </summary>
        private float enemyMultiplier = 1;
        /// <summary>
        /// Counts enemies removed for being inactive in Update; Initialize resets it, ClearEnemies
        /// does not.
        /// </summary>
        private int enemiesKilled = 0;
        #endregion
        #region Getters/Setters
        public static GameEnemyManager Instance { get { return instance; } }

        public float EnemyMultiplier
        {
            get { return enemyMultiplier; }
            set { enemyMultiplier = value; }
        }

        public int EnemiesKilled { get { return enemiesKilled; } }
        public bool IsAIEnabled { get { return isAIEnabled; } set { isAIEnabled = value; } }
        public List<GameEnemyObject> EnemyList { get { return enemies; } set { enemies = value; } }

        public bool AreAllEnemiesDead
        {
            get
            {
                // Tests Active rather than IsDeployed, so enemies still waiting to deploy count as
                // alive; an empty list reports true.
                foreach (GameEnemyObject enemy in enemies)
                    if (enemy.Active)
                        return false;

                return true;
            }
        }

        /// <summary>
        /// Picks from the whole list whether deployed or not; rand.Next excludes its upper bound,
        /// so the index stays in range.
        /// </summary>
        public GameObject GetRandomEnemy()
        {
            if (enemies.Count == 0)
                return null;

            return enemies[rand.Next(0, enemies.Count)];
        }

        public List<GameObject> GetListOfEnemiesWithinRadiusOf(Vector2 position, float radius)
        {
            listOfEnemies.Clear();

            float distance = 0;
            for (int iEnemy = 0; iEnemy < enemies.Count; iEnemy++)
            {
                if (enemies[iEnemy].IsDeployed)
                {
                    distance = Vector2.Distance(enemies[iEnemy].GetPosition(), position);
                    if (distance <= radius)
                    {
                        listOfEnemies.Add(enemies[iEnemy]);
                    }
                }
            }
            return listOfEnemies;
        }
        public List<GameObject> GetListOfActiveEnemies()
        {
            listOfEnemies.Clear();

            for (int iEnemy = 0; iEnemy < enemies.Count; iEnemy++)
            {
                if (enemies[iEnemy].IsDeployed)
                {
                    listOfEnemies.Add(enemies[iEnemy]);
                }
            }
            return listOfEnemies;
        }
        public GameEnemyObject GetLinkedEnemy()
        {
            for (int iEnemy = 0; iEnemy < enemies.Count; iEnemy++)
            {
                if (enemies[iEnemy].IsDeployed && enemies[iEnemy].IsLinked)
                {
                    return enemies[iEnemy];
                }
            }
            return null;
        }
        public List<GameObject> GetListOfLinkedEnemies()
        {
            listOfEnemies.Clear();

            for (int iEnemy = 0; iEnemy < enemies.Count; iEnemy++)
            {
                if (enemies[iEnemy].IsDeployed && enemies[iEnemy].IsLinked)
                {
                    listOfEnemies.Add(enemies[iEnemy]);
                }
            }
            return listOfEnemies;
        }
        public int GetCountOfActiveEnemies()
        {
            int count = 0 ;
            for (int iEnemy = 0; iEnemy < enemies.Count; iEnemy++)
            {
                if (enemies[iEnemy].IsDeployed)
                {
                    count++;
                }
            }
            return count;
        }
        public void MoveUpEnemyDeployments(int currentTime)
        {
            // Pulls the next pending group forward. The first undeployed enemy in list order fixes
            // a DeployTime, and every undeployed enemy with that time is set to currentTime.
            // Example: pending times 30000, 30000, 60000 with currentTime 12000 become 12000,
            // 12000, 60000. While the picked time is 0 the next undeployed enemy picks again, so
            // zero times ahead of the first nonzero group move too.
            int lastTimeValue = 0;
            for (int iEnemy = 0; iEnemy < enemies.Count; iEnemy++)
            {
                if (!enemies[iEnemy].IsDeployed)
                {
                    if (lastTimeValue == 0)
                    {
                        lastTimeValue = enemies[iEnemy].DeployTime;
                    }

                    if (enemies[iEnemy].DeployTime == lastTimeValue)
                        enemies[iEnemy].DeployTime = currentTime;

                }
            }
        }

        public void UnlinkAllEnemies()
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.Unlink();
            }
        }

        

        public GameEnemyObject FindNearestEnemy(Vector2 position)
        {            
            if (enemies.Count == 0)
                return null;

            // enemies[0] is only a placeholder; hasEnemy decides whether any deployed enemy was
            // seen, so an all-undeployed list returns null.
            GameEnemyObject target = enemies[0];
            float distance = 0;
            float nearest = float.MaxValue;
            bool hasEnemy = false;

            for (int i = 0; i < enemies.Count; ++i)
            {
                if (enemies[i].IsDeployed)
                {
                    hasEnemy = true;
                    distance = Vector2.Distance(enemies[i].GetPosition(),
                        position);
                    if (distance < nearest)
                    {
                        nearest = distance;
                        target = enemies[i];
                    }
                }
            }
            if (hasEnemy)
            {
                
                return target;
            }
            return null;
        }

        public GameEnemyObject FindNearestEnemy(Vector2 position, 
            GameEnemyObject ignoreThisObject, out float distance)
        {
            // Same search as the one-argument overload, but skips ignoreThisObject and reports the
            // winning distance. distance is 0 for an empty list and float.MaxValue when no other
            // deployed enemy exists; passing null ignores nothing.
            if (enemies.Count == 0)
            {
                distance = 0;
                return null;
            }
            GameEnemyObject target = enemies[0];
            distance = 0;

            bool hasEnemy = false;
            float nearest = float.MaxValue;

            for (int i = 0; i < enemies.Count; ++i)
            {
                if (enemies[i].IsDeployed)
                {
                    distance = Vector2.Distance(enemies[i].GetPosition(),
                        position);
                    if (distance < nearest && ignoreThisObject != enemies[i])
                    {
                        hasEnemy = true;
                        nearest = distance;
                        target = enemies[i];
                    }
                }
            }
            // The loop overwrites distance for every deployed enemy, so it is set here to the
            // nearest value found.
            distance = nearest;
            if (hasEnemy)
            {                
                return target;
            }
            return null;
        }
        #endregion

        #region Methods
        public void AddEnemy(GameEnemyObject enemy, Vector2 position, 
            int deployTime)
        {
            // DeployTime is set before Initialize and the multiplier after it, since enemy types
            // such as the coward set their health inside Initialize.
            enemy.DeployTime = deployTime;
            enemy.Initialize(physicsSimulator, content);
            enemy.SetPosition(position);
            enemy.SetEnemyHealthMultiplier(enemyMultiplier);
            enemies.Add(enemy);
        }
        #endregion

        #region Initialize
        public void Initialize(PhysicsSimulator physicsSimulator, 
            ContentManager content)
        {
            // Only stores the simulator and content for AddEnemy and resets the kill count;
            // enemies already in the list stay.
            this.physicsSimulator = physicsSimulator;
            this.content = content;

            enemiesKilled = 0;              
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                // Enemies still waiting to deploy are not drawn.
                if (enemy.IsDeployed || enemy.IsDeploying)
                    enemy.Draw(spriteBatch);
            }
        }
        
        #endregion Initialize

        #region Update
        public void Update(GameTime gameTime)
        {
            // With AI off nothing happens, including removal of inactive enemies and the debug
            // counts.
            if (!isAIEnabled)
                return;

            // Deployed enemies get full updates and deploying ones only their warp-in; enemies not
            // yet deploying are skipped.
            for (int iEnemy = 0; iEnemy < enemies.Count; iEnemy++)
            {
                if (!enemies[iEnemy].Active)
                {
                    enemies.RemoveAt(iEnemy);
                    // Decrementing after RemoveAt makes the loop re-examine the enemy that slid
                    // into this index.
                    iEnemy--;
                    enemiesKilled++;
                }
                else if (enemies[iEnemy].IsDeployed)
                    enemies[iEnemy].Update(gameTime);
                else if (enemies[iEnemy].IsDeploying && !enemies[iEnemy].IsDeployed)
                    enemies[iEnemy].WarpInUpdate(gameTime);
            }
            FontManager.Instance.DisplayDebugText("Total Enemy Count: " + 
                enemies.Count);
            FontManager.Instance.DisplayDebugText("Active Enemy Count: " +
    GetCountOfActiveEnemies());
        }
        #endregion Update

        #region GameClear
        public void ClearEnemies()
        {
            // Each enemy is torn down before the list is emptied; enemiesKilled is left as it was.
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.CleanDestroy();
            }
            enemies.Clear();
        }
        #endregion 

        #region GameStateToggles

        public void EnemiesCanFire(bool canFire)
        {
            // Applies to every enemy in the list, including ones not yet deployed.
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.CanFire = canFire;
            }
        }

        public void EnemiesCanMove(bool canMove)
        {
            foreach (GameEnemyObject enemy in enemies)
            {
                enemy.CanMove = canMove;
            }
        }
        #endregion 
    }
}
