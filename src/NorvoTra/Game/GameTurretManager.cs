using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using FarseerGames.FarseerPhysics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Keeps every turret in the level (enemy, base and power-up turrets), updates and draws them,
    /// and drops a turret once it goes inactive (its host is gone).
    /// </summary>
    class GameTurretManager
    {
        #region Declarations

        static readonly GameTurretManager instance = new GameTurretManager();

        List<GameTurret> turrets = new List<GameTurret>();

        PhysicsSimulator physicsSimulator;
        ContentManager content;

        #endregion

        #region Properties

        public static GameTurretManager Instance { get { return instance; } }

        #endregion

        #region Initialize

        /// <summary>
        /// Called at each level start: forgets the turrets of the previous level.
        /// </summary>
        public void Initialize(PhysicsSimulator physicsSimulator, ContentManager content)
        {
            this.physicsSimulator = physicsSimulator;
            this.content = content;
            turrets.Clear();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the turret, mounts it on its host at the given offset and keeps it.
        /// </summary>
        /// <returns>The same turret, so callers can set it up further</returns>
        public GameTurret AddTurret(GameTurret turret, GameObject host, Vector2 offset)
        {
            turret.Initialize(physicsSimulator, content);
            turret.SetHost(host, offset);
            turrets.Add(turret);
            return turret;
        }

        public void TurretsCanFire(bool canFire)
        {
            foreach (GameTurret turret in turrets)
            {
                turret.CanFire = canFire;
            }
        }

        #endregion

        #region Update and Draw

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < turrets.Count; i++)
            {
                turrets[i].Update(gameTime);
                if (!turrets[i].Active)
                {
                    turrets.RemoveAt(i);
                    i--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (GameTurret turret in turrets)
            {
                turret.Draw(spriteBatch);
            }
        }

        public void DrawAdditive(SpriteBatch spriteBatch)
        {
            foreach (GameTurret turret in turrets)
            {
                turret.DrawAdditive(spriteBatch);
            }
        }

        #endregion
    }
}
