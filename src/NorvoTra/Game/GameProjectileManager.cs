#region Using Directives

using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using FarseerGames.FarseerPhysics;

using NorvoTra.System;

#endregion

namespace NorvoTra.Game
{
    internal class GameProjectileManager
    {
        /// <summary>
        /// Make this a singleton class.
        /// </summary>
        private static readonly GameProjectileManager instance;

        /// <summary>
        /// Physics simulator.
        /// </summary>
        private PhysicsSimulator physicsSimulator;

        /// <summary>
        /// Access to Content manager.
        /// </summary>
        private ContentManager content;

        /// <summary>
        /// List of projectiles.
        /// </summary>
        private List<GameObject> projectiles = new List<GameObject>();

        /// <summary>
        /// Projectile pool.
        /// </summary>
        private SmartPool<GameProjectileObject> projectilePool = new SmartPool<GameProjectileObject>();

        /// <summary>
        /// Random number generator.
        /// </summary>
        private Random rand = new Random();

        /// <summary>
        /// Multiplier for enemy projectiles.
        /// </summary>
        private float enemyMultiplier = 1.0f;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static GameProjectileManager()
        {
            instance = new GameProjectileManager();
        }

        /// <summary>
        /// Accessor to the singleton instance.
        /// </summary>
        public static GameProjectileManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Accessors for the random generator.
        /// </summary>
        public Random RandomGenerator
        {
            get { return rand; }
            set { rand = value; }
        }

        /// <summary>
        /// Accessor for the enemy multiplier.
        /// </summary>
        public float EnemyMultiplier
        {
            get { return enemyMultiplier; }
            set { enemyMultiplier = value; }
        }

        /// <summary>
        /// Sets the physics object to null.
        /// </summary>
        public void UnlinkAllProjectiles()
        {
            foreach (GameProjectileObject o in projectiles)
                o.Unlink();
        }

        /// <summary>
        /// Find all enemy projectiles within radius.
        /// </summary>
        /// <param name="position">Position to check from.</param>
        /// <param name="radius">Radius of the explosion.</param>
        /// <returns>Returns a list of objects within radius of target.</returns>
        public List<GameObject> FindEnemyProjectilesWithinRadiusOf(Vector2 position, float radius)
        {
            List<GameObject> retList = new List<GameObject>();

            foreach (GameObject o in projectiles)
            {
                if (o.GetType().BaseType == typeof(GameProjectileObjectEnemy) && Vector2.Distance(o.GetPosition(), position) < radius)
                    retList.Add(o);
            }

            return retList;
        }

        /// <summary>
        /// Find all player projectiles within radius.
        /// </summary>
        /// <param name="position">Position to check from.</param>
        /// <param name="radius">Radius of the explosion.</param>
        /// <returns>Returns a list of objects within radius of target.</returns>
        public List<GameObject> FindPlayerProjectilesWithinRadiusOf(Vector2 position, float radius)
        {
            List<GameObject> retList = new List<GameObject>();

            foreach (GameObject o in projectiles)
            {
                if (o.GetType().BaseType == typeof(GameProjectileObjectPlayer) && Vector2.Distance(o.GetPosition(), position) < radius)
                    retList.Add(o);
            }

            return retList;
        }

        /// <summary>
        /// Finds the nearest projectile to the given position.
        /// </summary>
        /// <param name="position">Position to search from.</param>
        /// <param name="distance">Distance to the projectile.</param>
        /// <returns>Returns the found projectile, or null of none are found.</returns>
        public GameObject FindNearestProjectile(Vector2 position, out float distance)
        {
            if (projectiles.Count == 0)
            {
                distance = 0;
                return null;
            }

            GameObject result = projectiles[0];
            float shortestDistance = Vector2.Distance(result.GetPosition(), position);

            distance = 0;

            for (int i = 1; i < projectiles.Count; i++)
            {
                Vector2 current = projectiles[i].GetPosition();
                Vector2.Distance(ref current, ref position, out distance);

                if (distance < shortestDistance)
                {
                    shortestDistance = distance;
                    result = projectiles[i];
                }
            }

            distance = shortestDistance;
            return result;
        }

        /// <summary>
        /// Finds the nearest enemy projectile to the given position.
        /// </summary>
        /// <param name="position">Position to search from.</param>
        /// <param name="distance">Distance to the projectile.</param>
        /// <returns>Returns the found projectile, or null of none are found.</returns>
        public GameObject FindNearestEnemyProjectile(Vector2 position, out float distance)
        {
            //check if there's even an enemy projectile to find
            if (projectiles.Count == 0)
            {
                distance = 0;
                return null;
            }
            GameObject result = null;
            foreach (GameObject o in projectiles)
            {
                if (o.GetType().BaseType == typeof(GameProjectileObjectEnemy))
                {
                    result = o;
                }
            }
            //if we couldn't find one, return null.
            if (result == null)
            {
                distance = 0;
                return null;
            }

            float shortestDistance = float.MaxValue;
            distance = 0;

            for (int i = 0; i < projectiles.Count; i++)
            {
                //is this a non-player projectile?
                if (projectiles[i].GetType().BaseType != typeof(GameProjectileObjectPlayer))
                {
                    Vector2 current = projectiles[i].GetPosition();
                    Vector2.Distance(ref current, ref position, out distance);

                    if (distance < shortestDistance)
                    {
                        shortestDistance = distance;
                        result = projectiles[i];
                    }
                }
            }

            distance = shortestDistance;
            return result;
        }

        /// <summary>
        /// Finds the nearest player projectile to the given position.
        /// </summary>
        /// <param name="position">Position to search from.</param>
        /// <param name="distance">Distance to the projectile.</param>
        /// <returns>Returns the found projectile, or null of none are found.</returns>
        public GameObject FindNearestPlayerProjectile(Vector2 position, out float distance)
        {
            //check if there's even a player projectile to find
            if (projectiles.Count == 0)
            {
                distance = 0;
                return null;
            }
            GameObject result = null;
            foreach (GameObject o in projectiles)
            {
                if (o.GetType().BaseType == typeof(GameProjectileObjectPlayer))
                {
                    result = o;
                }
            }
            //if we couldn't find one, return null.
            if (result == null)
            {
                distance = 0;
                return null;
            }

            float shortestDistance = float.MaxValue;
            distance = 0;

            for (int i = 0; i < projectiles.Count; i++)
            {
                //is this a non-enemy projectile?
                if (projectiles[i].GetType().BaseType != typeof(GameProjectileObjectEnemy))
                {
                    Vector2 current = projectiles[i].GetPosition();
                    Vector2.Distance(ref current, ref position, out distance);

                    if (distance < shortestDistance)
                    {
                        shortestDistance = distance;
                        result = projectiles[i];
                    }
                }
            }

            distance = shortestDistance;
            return result;
        }

        /// <summary>
        /// Accessor to the projectile list.
        /// </summary>
        public List<GameObject> ProjectileList
        {
            get { return projectiles; }
            set { projectiles = value; }
        }

        /// <summary>
        /// Adds a projectile at the position and with a target.
        /// </summary>
        /// <param name="projectileType">The projectile type to create.</param>
        /// <param name="position">Where the projectile is created.</param>
        /// <param name="target">Where the projectile goes.</param>
        /// <returns>Returns the created game object.</returns>
        public GameProjectileObject AddProjectile(Type projectileType, Vector2 position, Vector2 target)
        {
            GameProjectileObject p = projectilePool.Fetch(projectileType);

            p.Initialize(physicsSimulator, content);
            p.SetPosition(position);
            p.FireTowards(target);

            projectiles.Add(p);

            if (p.GetType().BaseType == typeof(GameProjectileObjectEnemy))
            {
                p.SetProjectileMultiplier(enemyMultiplier);
            }

            return p;
        }

        /// <summary>
        /// Preloads the pool.
        /// </summary>
        /// <param name="projectile">The projectile to load.</param>
        private void PreLoadPool(GameProjectileObject projectile)
        {
            projectile.Initialize(physicsSimulator, content);
            projectile.Destroy();

            projectilePool.Insert(projectile);
        }

        /// <summary>
        /// Loads content.
        /// </summary>
        /// <param name="physicsSimulator">The physics simulator.</param>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;

            // Pre-load projectiles.
            projectilePool.Clear();
            for (int i = 0; i < 30; i++)
            {
                PreLoadPool(new GameProjectileEnemyAntiPlayer());
                PreLoadPool(new GameProjectileEnemyBullet());
            }
            
        }

        /// <summary>
        /// Draw our projectiles.
        /// </summary>
        /// <param name="spriteBatch">Our spritebatch.</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (GameObject o in projectiles)
                o.Draw(spriteBatch);
        }

        /// <summary>
        /// Updates all projectiles.
        /// </summary>
        /// <param name="gameTime">Our gametime.</param>
        public void Update(GameTime gameTime)
        {
            //update and check for destruction
            for (int i = 0; i < projectiles.Count; i++)
            {
                if (!projectiles[i].Active)
                {
                    projectilePool.Insert((GameProjectileObject)projectiles[i]);
                    projectiles.RemoveAt(i);
                    i--;
                    continue;
                }

                projectiles[i].Update(gameTime);
            }

            FontManager.Instance.DisplayDebugText("Projectile Count: " + projectiles.Count);
            FontManager.Instance.DisplayDebugText("Projectile Pool Count: " + projectilePool.Count);
        }

        /// <summary>
        /// Clears all projectiles from the game.
        /// </summary>
        public void ClearProjectiles()
        {
            foreach (GameProjectileObject o in projectiles)
            {
                o.Destroy();
            }

            projectiles.Clear();
        }
    }
}
