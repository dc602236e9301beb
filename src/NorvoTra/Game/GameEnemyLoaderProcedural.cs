/*
 * Builds a level's enemy roster and gum drop pickups from value budgets in the map details.
 * LoadEnemies loads the allowed unit list and spends each wave's value on randomly chosen units.
 * It then scatters gum drops from their own budget and hands every generated enemy to the enemy
 * manager with a jittered spawn time. Positions are random within the level size, treated as
 * centered on the origin.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameLoader;
using NorvoTra.System;

namespace NorvoTra.Game
{
    public class ProceduralLevel
    {
        public MapDetailLoader MapDetails;
        public List<GameEnemyProceduralLoader> AllowedUnits;
    }
 
    class GameEnemyLoaderProcedural
    {
        private void AddEnemies(List<GameEnemyLoader> enemies)
        {
            GameEnemyManager gEM = GameEnemyManager.Instance;
            int timePrepad = 1000;
            int randTimeMin = 2500;
            int randTimeMax = 3000;
            int spawnTime = 0;

            for (int i = 0; i < enemies.Count; i++)
            {
                // TimeToSpawn is scaled by 1000 and jittered by 2500 to 2999. A TimeToSpawn of 10
                // gives 12500 to 12999.
                spawnTime = (enemies[i].TimeToSpawn * timePrepad) + RandomManager.Instance.Random.Next(randTimeMin, randTimeMax);

                // The type is resolved by name inside NorvoTra.Game and needs a parameterless
                // constructor. An unknown name makes Type.GetType return null, and CreateInstance
                // then throws.
                GameEnemyObject enemy = (GameEnemyObject)Activator.CreateInstance(Type.GetType("NorvoTra.Game." + enemies[i].EnemyType));
                gEM.AddEnemy(enemy, enemies[i].Position, spawnTime);
            }
        }

        public void LoadEnemies(ContentManager content, MapDetailLoader mapDetails)
        {
            //Load it
            ProceduralLevel proceduralLevel = LoadProceduralLevelParameters(content, mapDetails);

            //Create the enemies
            List<GameEnemyLoader> enemies = CreateEnemies(proceduralLevel);

            AddGumDropHarvestable(proceduralLevel);

             //Add the enemies
            AddEnemies(enemies);


        }

        private List<GameEnemyLoader> CreateEnemies(ProceduralLevel pL)
        {
            List<GameEnemyLoader> enemyList = new List<GameEnemyLoader>();
            int totalWaveValue = pL.MapDetails.WaveValue;
            int lowestValue = GetLowestValue(pL.AllowedUnits);
            int rndUnit = 0;

            //Will generate Waves based on the amount of waves
            for (int j = 0; j < pL.MapDetails.WaveSpawnLimit; j++)
            {
                //Each wave will have it's total value increased by the WaveValueAcceleration
                totalWaveValue = pL.MapDetails.WaveValue + (j * pL.MapDetails.WaveValueAcceleration);
           

                // A random pick that costs more than what remains is simply retried, and the loop
                // stops once the remainder is below the cheapest unit. For example, WaveValue 100
                // and WaveValueAcceleration 20 give wave 2 a budget of 140; with a cheapest unit
                // of 30, spending stops once 29 or less is left.
                while (totalWaveValue > 0 && totalWaveValue >= lowestValue)
                {
                    //pick one at random
                    rndUnit = RandomManager.Instance.Random.Next(0, pL.AllowedUnits.Count);
    
                    //continue loop until we have spent all the value
                    if (pL.AllowedUnits[rndUnit].EnemyValue <= totalWaveValue)
                    {
                        //now create that unit
                        GameEnemyLoader enemyWave = new GameEnemyLoader();
                        enemyWave.EnemyType = pL.AllowedUnits[rndUnit].EnemyType;
                        // Every unit in wave j shares the same base time; AddEnemies adds the
                        // per-unit jitter.
                        enemyWave.TimeToSpawn = pL.MapDetails.WaveSpawnRate * (j);
                        enemyWave.Position = GetRandomPosition(pL.MapDetails.LevelSize);

                        enemyList.Add(enemyWave);
                        totalWaveValue -= pL.AllowedUnits[rndUnit].EnemyValue;
                    }
                }
            }

            return enemyList;
        }

        private Vector2 GetRandomPosition(Vector2 mapSize)
        {
            Vector2 position = new Vector2();
            //figure out where to put it and ensure that it lives within the boundary
            position.X = RandomManager.Instance.Random.Next((int)(-mapSize.X/2) + 100, (int) (mapSize.X /2) - 100);
            position.Y = RandomManager.Instance.Random.Next((int)(-mapSize.Y/2) + 100, (int) (mapSize.Y /2) -100) ;
            return position;
        }

        /// <summary>
        /// This will do a parse of the enemies and determine what is the lowest value item that can be created
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private int GetLowestValue(List<GameEnemyProceduralLoader> list)
        {
            // Seeding from the first entry means an empty list throws here.
            int lowest = list[0].EnemyValue;

            for (int i = 0; i < list.Count; i++)
            {
                if (lowest > list[i].EnemyValue)
                {
                    lowest = list[i].EnemyValue;
                }
            }
            return lowest;
        }

        private ProceduralLevel LoadProceduralLevelParameters(ContentManager content, MapDetailLoader mapDetails)
        {
            ProceduralLevel pL = new ProceduralLevel();
            pL.MapDetails = mapDetails;
            // AllowedUnitsXml names a content asset that deserializes to the spawnable types and
            // their values.
            pL.AllowedUnits = content.Load<List<GameEnemyProceduralLoader>>(mapDetails.AllowedUnitsXml);
            return pL;
        }

        private void AddGumDropHarvestable(ProceduralLevel pL)
        {
            int totalGumDropValue = pL.MapDetails.GumDropValue;
            int gumDropPickRnd = 0;

            // Index 0 of GumDropValues is never picked. The loop runs while the budget covers
            // GumDropValues[1], and each chosen value is cast straight to GumDropType. A pick
            // larger than what remains is still placed, so the budget can end below zero.
            while (totalGumDropValue >= GameGumDropManager.Instance.GumDropValues[1])
            {
                gumDropPickRnd = RandomManager.Instance.Random.Next(1, GameGumDropManager.Instance.GumDropValues.Count);
                GameGumDropManager.Instance.AddGumDrop(GetRandomPosition(pL.MapDetails.LevelSize), (GumDropType) GameGumDropManager.Instance.GumDropValues[gumDropPickRnd]);
                totalGumDropValue -= GameGumDropManager.Instance.GumDropValues[gumDropPickRnd];
            }

            //Remove any Gum Drops within 150 Pixels of Base
            GameGumDropManager.Instance.ClearGumDropsWithinRadiusOf(GameBase.Instance.GetPosition(), 150);
        }
    }
}
