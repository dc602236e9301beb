/*
 * Keeps the active pachinko balls and a stack pool of spare ones behind a single instance.
 * Initialize stores the simulator and content, fills debris values and builds a 100-ball pool; it
 * must run before AddPachinkoBalls, which draws only from that pool. Update advances live balls
 * and returns inactive ones to the pool. The radius and nearest queries scan the live list
 * linearly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;

using NorvoTra.System;

namespace NorvoTra.Game
{
    class PachinkoBallManager
    {
        /// <summary>
        /// Created once in the static constructor and reached through Instance.
        /// </summary>
        private static readonly PachinkoBallManager instance;

        private List<PachinkoBall> pachinkoBallList = new List<PachinkoBall>();

        private PhysicsSimulator physicsSimulator;
        private ContentManager content;
        private Random rand = new Random();

        private List<int> debrisValues = new List<int>();
        /// <summary>
        /// Balls waiting for reuse; AddPachinkoBalls pops from it and Update pushes inactive balls
        /// back.
        /// </summary>
        private Stack<PachinkoBall> pool = new Stack<PachinkoBall>();

        static PachinkoBallManager()
        {
            instance = new PachinkoBallManager();
        }

        public static PachinkoBallManager Instance
        {
            get { return instance; }
        }

        public List<int> DebrisValues
        {
            get { return debrisValues; }
        }

        private void LoadPool()
        {
            // Any balls already pooled are disposed first, so calling this again replaces the
            // pool.
            foreach (PachinkoBall d in pool)
                d.Dispose();
            pool.Clear();


            for (int i = 0; i < 100; i++)
            {
                PachinkoBall pcb = new PachinkoBall();

                // Next(1, 4) returns 1, 2 or 3, so the pool is a random mix of small, medium and
                // large balls.
                switch (RandomManager.Instance.Random.Next(1, 4))
                {
                    case 1:
                        pcb.Initialize(physicsSimulator, content, PachinkoBallType.Small);
                        break;

                    case 2:
                        pcb.Initialize(physicsSimulator, content, PachinkoBallType.Medium);
                        break;

                    case 3:
                        pcb.Initialize(physicsSimulator, content, PachinkoBallType.Large);
                        break;

                    default:
                        pcb.Initialize(physicsSimulator, content, PachinkoBallType.Medium);
                        break;
                }
                
                pool.Push(pcb);
            }
        }

        public void AddPachinkoBalls(Vector2 position, PachinkoBallType debrisType, int time)
        {
            // An empty pool means the request is silently dropped; no new ball is created.
            PachinkoBall pcb = pool.Count > 0 ? pool.Pop() : null;
            // A popped ball whose Body is null is neither added nor pushed back onto the pool.
            if (pcb != null && pcb.Body != null)
            {
                pcb.Recycle();
                pcb.SetPosition(position);
                
                // The given time becomes the ball's lifetime and the ball is marked timed; how
                // that lifetime ends it is left to PachinkoBall.
                pcb.DebrisLife = time;
                pcb.IsTimed = true;

                pachinkoBallList.Add(pcb);
            }
        }

        /// <summary>
        /// Returns a new list on each call; balls exactly at the radius are included, and an empty
        /// list means none are near.
        /// </summary>
        public List<PachinkoBall> GetListOfPachinkoBallsWithinRadiusOf(Vector2 position, float radius)
        {
            List<PachinkoBall> targetDebris = new List<PachinkoBall>();
            float distance = 0;
            for (int i = 0; i < pachinkoBallList.Count; i++)
            {
                distance = Vector2.Distance(pachinkoBallList[i].GetPosition(), position);
                if (distance <= radius)
                {
                    targetDebris.Add(pachinkoBallList[i]);
                }
            }

            return targetDebris;
        }

        /// <summary>
        /// Null only when no balls are live; otherwise the closest ball. Because the comparison is
        /// strict, ties go to the earlier ball in the list.
        /// </summary>
        public PachinkoBall FindPachinkoBall(Vector2 position)
        {
            if (pachinkoBallList.Count == 0)
                return null;
            PachinkoBall pcb = pachinkoBallList[0];
            float distance = 0;
            float minDist = float.MaxValue;
            for (int i = 0; i < pachinkoBallList.Count; i++)
            {
                distance = Vector2.Distance(pachinkoBallList[i].GetPosition(), position);
                if (distance < minDist)
                {
                    minDist = distance;
                    pcb = pachinkoBallList[i];
                }
            }
            return pcb;
        }

        public List<PachinkoBall> PachinkoBallList
        {
            get { return pachinkoBallList; }
            // Assigning replaces the live list wholesale; the pool is not touched.
            set { pachinkoBallList = value; }
        }

        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;

            // Each call to Initialize appends these three values again, so calling it twice leaves
            // six entries.
            debrisValues.Add(7);
            debrisValues.Add(25);
            debrisValues.Add(55);

            LoadPool();
        }

        public void Draw(SpriteBatch spriteBatch, byte fade)
        {
            foreach (PachinkoBall pcb in pachinkoBallList)
                pcb.Draw(spriteBatch, fade);
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < pachinkoBallList.Count; i++)
            {
                if (!pachinkoBallList[i].Active)
                {
                    // The ball is destroyed and parked in the pool, then removed, and i steps back
                    // so the next ball is not skipped. For example, with [A inactive, B], A goes
                    // at index 0, i drops to -1, then rises to 0 and B is updated.
                    pachinkoBallList[i].Destroy();
                    pool.Push(pachinkoBallList[i]);
                    pachinkoBallList.RemoveAt(i);
                    i--;
                }
                else
                    pachinkoBallList[i].Update(gameTime);
            }

            FontManager.Instance.DisplayDebugText("Pachinko Count: " + pachinkoBallList.Count);
        }

        /// <summary>
        /// Balls cleared here are destroyed but not returned to the pool, so later AddPachinkoBalls
        /// calls only have what the pool still holds.
        /// </summary>
        public void ClearPachinkoBalls()
        {
            foreach (PachinkoBall p in pachinkoBallList)
                p.Destroy();
            pachinkoBallList.Clear();
        }

    }
}
