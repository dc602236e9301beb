/*
 * Singleton that owns every gum drop and power-up in play. Initialize stores the physics simulator
 * and content manager, registers the three drop values and fills a pool of 100 gum drops, and it
 * must run before anything is added. AddGumDropExplosion breaks a value into randomly sized drops
 * fetched from the pool, while power-ups are created fresh through AddPowerUp or AddRandomPowerUp.
 * Each Update advances live objects and removes inactive ones, returning gum drops to the pool,
 * and Draw renders both lists. The query methods search the live lists by distance or link state,
 * and two of them return shared lists that are reused on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using NorvoTra.System;

namespace NorvoTra.Game
{
    class GameGumDropManager
    {
        /// <summary>
        /// Created once by the static constructor and exposed through Instance.
        /// </summary>
        static readonly GameGumDropManager instance;
        List<GameGumDrop> gumDropList = new List<GameGumDrop>();
        List<GamePowerUp> powerUpList = new List<GamePowerUp>();

        /// <summary>
        /// Holds the numeric values of Small, Medium and Large in that order; AddGumDropExplosion
        /// treats index 0 as the smallest.
        /// </summary>
        List<int> gumDropValues = new List<int>();
        /// <summary>
        /// Recycles GameGumDrop objects: AddGumDrop fetches from it and Update inserts finished
        /// drops back.
        /// </summary>
        Pool<GameGumDrop> gumDropPool = new Pool<GameGumDrop>();

        /// <summary>
        /// Returned by GetListOfLinkedPowerUps and refilled on every call.
        /// </summary>
        List<GamePowerUp> linkedPowerUp = new List<GamePowerUp>();
        /// <summary>
        /// Returned by GetListOfGumDropsWithinRadiusOf and cleared on its next call, so callers
        /// must copy it if they need it afterwards.
        /// </summary>
        List<GameObject> tempGumDropList = new List<GameObject>();

        PhysicsSimulator physicsSimulator;
        ContentManager content;

        Random rand = new Random();

        static GameGumDropManager()
        {
            instance = new GameGumDropManager();
        }

        public static GameGumDropManager Instance
        {
            get { return instance; }
        }

        public List<int> GumDropValues
        {
            get { return gumDropValues; }
        }

        public List<GameGumDrop> GumDropList
        {
            get { return gumDropList; }
            set { gumDropList = value; }
        }

        /// <summary>
        /// Adds a random powerup object.
        /// </summary>
        /// <param name="position">Position of the power up.</param>
        /// <returns>The entity PowerUp.</returns>
        public GamePowerUp AddRandomPowerUp(Vector2 position)
        {
            GamePowerUp powerUp = null;
            // Next(0, 6) yields 0 to 5 and each value has a case, so powerUp is never null when
            // its velocity is set below.
            switch (RandomManager.Instance.Random.Next(0,6))
            {
                case 0:
                    powerUp = AddPowerUp(position, new GamePowerUpMissile());
                    ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Sphere, 1000, Color.Green);
                    break;
                case 1:
                    powerUp = AddPowerUp(position, new GamePowerUpGravity());
                    ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Sphere, 1000, Color.Purple);
                    break;
                case 2:
                    powerUp = AddPowerUp(position, new GamePowerUpAttack());
                    ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Sphere, 1000, Color.Red);
                    break;
                case 3:
                    powerUp = AddPowerUp(position, new GamePowerUpHealth());
                    ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Sphere, 1000, Color.Red);
                    break;
                case 4:
                    powerUp = AddPowerUp(position, new GamePowerUpLaser());
                    ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Sphere, 1000, Color.Yellow);
                    break;
                case 5:
                    powerUp = AddPowerUp(position, new GamePowerUpMine());
                    ParticleManager.Instance.AddParticleExplosion(position, ExplosionType.Sphere, 1000, Color.Red);
                    break;
            }
            // Each velocity component is a whole number from -70 to 69, because the upper bound of
            // Next is exclusive.
            powerUp.SetLinearVelocity(new Vector2(RandomManager.Instance.Random.Next(-70, 70), RandomManager.Instance.Random.Next(-70, 70)));

            return powerUp;
        }

        public void UnlinkAllGumDrops()
        {
            // Unlinks power-ups as well as gum drops.
            foreach (GameGumDrop gameGumDrop in gumDropList)
            {
                gameGumDrop.Unlink();
            }
            foreach (GamePowerUp gamePowerUp in powerUpList)
            {
                gamePowerUp.Unlink();
            }
        }

        /// <summary>
        /// Adds a powerups object.
        /// </summary>
        /// <param name="position">Position of the power up.</param>
        /// <param name="powerUp">The power up to add.</param>
        /// <returns>The entity PowerUp.</returns>
        public GamePowerUp AddPowerUp(Vector2 position, GamePowerUp powerUp)
        {
            // Initialize uses the stored simulator and content, so this manager's Initialize must
            // have run beforehand.
            powerUp.Initialize(physicsSimulator, content);
            powerUp.SetPosition(position);
            powerUpList.Add(powerUp);
            return powerUp;
        }

        /// <summary>
        /// Adds a gum drop object.
        /// </summary>
        /// <param name="position">Position of the gum drop.</param>
        /// <returns>The entity GameGumDrop.</returns>
        public GameGumDrop AddGumDrop(Vector2 position, GumDropType debrisType)
        {
            // Pooled drops are re-initialized with the requested type each time, so a reused drop
            // takes on its new type.
            GameGumDrop gameGumDrop = gumDropPool.Fetch();
            gameGumDrop.Initialize(physicsSimulator, content, debrisType);
            gameGumDrop.SetPosition(position);
            gumDropList.Add(gameGumDrop);
            return gameGumDrop;
        }

        /// <summary>
        /// Splits a value into gum drops spawned at a position.
        /// </summary>
        /// <param name="position">Position of the gum drops.</param>
        public void AddGumDropExplosion(Vector2 position, int value)
        {
            // Spawning continues while at least the Small value remains; any remainder below it
            // produces no drop.
            int lowestValue = (int)GumDropType.Small;
            int gumDropRandom = 0;
            //dirty lame ass way of splitting the value down into 3 different object
            //will result in some leftover spawn objects but that don't bother anyone right?
            while (value >= lowestValue)
            {
                // Picks one of the registered values at random. When the pick exceeds the
                // remainder nothing spawns and the loop draws again, so it ends only once the
                // remainder falls below Small. Small always fits, so each pass has a chance to
                // reduce the value.
                gumDropRandom = RandomManager.Instance.Random.Next(0, gumDropValues.Count);

                // When exactly the Small value remains, index 0 is used directly instead of
                // waiting for a random pick of Small.
                if(value == lowestValue)//just incase our value remain is equal to the lowest value then we should try to create it :P
                {
                    GameGumDrop gameGumDrop = AddGumDrop(position, (GumDropType)gumDropValues[0]);
                    gameGumDrop.RandomDirection(rand);
                    value -= gumDropValues[0];
                }
                else if (value >= gumDropValues[gumDropRandom])//if our value is greater than our random drop then take it off our value and use it else loop round again and try another value
                {
                    GameGumDrop gameGumDrop = AddGumDrop(position, (GumDropType)gumDropValues[gumDropRandom]);
                    gameGumDrop.RandomDirection(rand);
                    value -= gumDropValues[gumDropRandom];
                }
                
            }
        }

        public void ClearGumDropsWithinRadiusOf(Vector2 position, float radius)
        {
            for (int i = 0; i < gumDropList.Count; i++)
            {
                if (Vector2.Distance(position, gumDropList[i].GetPosition()) <= radius)
                {
                    gumDropList[i].CleanDestroy();
                    // Removing at i and stepping i back keeps the next drop from being skipped.
                    // Drops removed here are destroyed and not returned to the pool.
                    gumDropList.RemoveAt(i);
                    i--;
                }
            }
        }
        public List<GameObject> GetListOfGumDropsWithinRadiusOf(Vector2 position, float radius)
        {
            tempGumDropList.Clear();
            foreach (GameGumDrop gameGumDrop in gumDropList)
            {
                if (Vector2.Distance(position, gameGumDrop.GetPosition()) <= radius)
                {
                    tempGumDropList.Add(gameGumDrop);
                }
            }
            return tempGumDropList;
        }

        public List<GamePowerUp> GetListOfLinkedPowerUps()
        {
            linkedPowerUp.Clear();
            foreach (GamePowerUp gamePowerUp in powerUpList)
            {
                if (gamePowerUp.IsLinked)
                {
                    linkedPowerUp.Add(gamePowerUp);
                }
            }
            return linkedPowerUp;
        }

        /// <summary>
        /// Returns the closest non linked gum drop otherwise returns null
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public GameGumDrop FindNearestHarvestableGumDropThatIsNotLinked(Vector2 position)
        {
            // Returns null when the list is empty or every drop is linked. Ties keep the earlier
            // drop, because only a strictly smaller distance replaces the current one.
            if (gumDropList.Count == 0)
            {
                return null;
            }
            else
            {
                // Placeholder only: the first unlinked drop always beats float.MaxValue and
                // replaces it, and the value is returned only when such a drop was found.
                GameGumDrop nearestGumDrop = gumDropList[0];
                float tempDistance = 0.0f;
                float minDistance = float.MaxValue;
                bool foundUnlinked = false;

                for (int i = 0; i < gumDropList.Count; i++)
                {
                    if (!gumDropList[i].IsLinked)
                    {
                        foundUnlinked = true;
                        tempDistance = Vector2.Distance(gumDropList[i].GetPosition(), position);
                        if (tempDistance < minDistance)
                        {
                            minDistance = tempDistance;
                            nearestGumDrop = gumDropList[i];
                        }
                    }
                }
                if (foundUnlinked)
                {
                    return nearestGumDrop;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the closest gum drop, returns null if list is empty
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public GameGumDrop FindNearestHarvestableGumDrop(Vector2 position)
        {
            // Returns null only for an empty list; linked drops count too, and ties keep the
            // earlier drop.
            if (gumDropList.Count == 0)
            {
                return null;
            }
            else
            {
                GameGumDrop nearestGumDrop = gumDropList[0];
                float tempDistance = 0.0f;
                float minDistance = float.MaxValue;

                for (int i = 0; i < gumDropList.Count; i++)
                {
                    tempDistance = Vector2.Distance(gumDropList[i].GetPosition(), position);
                    if (tempDistance < minDistance)
                    {
                        minDistance = tempDistance;
                        nearestGumDrop = gumDropList[i];
                    }
                }
                return nearestGumDrop;
            }
        }

        /// <summary>
        /// Initializes our entity.
        /// </summary>
        /// <param name="physicsSimulator">The physics simulor from the game.</param>
        /// <param name="content">Our content manager, used to load textures and such like.</param>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            // Empties both live lists without destroying their objects; ClearGumDrops is the path
            // that disposes drops.
            gumDropList.Clear();
            powerUpList.Clear();
            gumDropValues.Add((int)GumDropType.Small);
            gumDropValues.Add((int)GumDropType.Medium);
            gumDropValues.Add((int)GumDropType.Large);

            // A fresh pool of 100 drops replaces the previous one on every Initialize.
            gumDropPool = new Pool<GameGumDrop>();
            for (int i = 0; i < 100; i++)
            {
                gumDropPool.Insert(new GameGumDrop());
            }
        }

        /// <summary>
        /// Draws all our gum drops and power ups.
        /// </summary>
        /// <param name="spriteBatch">Our sprite batch.</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (GameGumDrop gameGumDrop in gumDropList)
            {
                // Gum drops are drawn before power-ups.
                gameGumDrop.Draw(spriteBatch);
            }
            foreach (GamePowerUp gamePowerUp in powerUpList)
            {
                gamePowerUp.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Updates our gum drop and power up lists and removes inactive ones.
        /// </summary>
        /// <param name="gameTime">Game time.</param>
        public void Update(GameTime gameTime)
        {
            // After RemoveAt, i is stepped back so no element is skipped.
            for (int i = 0; i < gumDropList.Count; i++)
            {
                if (!gumDropList[i].Active)
                {
                    // A drop that went inactive without being harvested is destroyed, and a
                    // harvested one runs Collected instead; either way the object then goes back
                    // to the pool.
                    if (!gumDropList[i].IsHarvested)
                    {
                        gumDropList[i].Destroy();
                    }
                    else
                    {
                        gumDropList[i].Collected();
                    }
                    gumDropPool.Insert(gumDropList[i]);
                    gumDropList.RemoveAt(i);
                    i--;
                }
                else
                {
                    gumDropList[i].Update(gameTime);
                }
            }

            for (int i = 0; i < powerUpList.Count; i++)
            {
                // Inactive power-ups are destroyed and discarded, not pooled.
                if (!powerUpList[i].Active)
                {
                    powerUpList[i].Destroy();
                    powerUpList.RemoveAt(i);
                    i--;
                }
                else
                {
                    powerUpList[i].Update(gameTime);
                }
            }

            // Shows the live gum drop count through debug text on every update.
            FontManager.Instance.DisplayDebugText("Debris Count: " + gumDropList.Count);
        }

        /// <summary>
        /// Clears all our gum drops.
        /// </summary>
        public void ClearGumDrops()
        {
            // Drops cleared here are disposed through CleanDestroy and not returned to the pool;
            // power-ups are left untouched.
            foreach (GameGumDrop gameGumDrop in gumDropList)
            {
                gameGumDrop.CleanDestroy();
            }
            gumDropList.Clear();
        }
    }
}
