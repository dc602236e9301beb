/*
 * Singleton that switches background music between calm, action and hectic tracks by counting
 * active enemies on each Update. SetMusic must first store the three paths, and it starts the calm
 * track.
 */
using System;
using NorvoTra.Game;
using Microsoft.Xna.Framework;

namespace NorvoTra.System
{
    class GameMusicStateManager
    {
        static readonly GameMusicStateManager instance;
        string[] musicPaths = new string[3];
        MusicState musicState;
        int enemyCount;

        static GameMusicStateManager()
        {
            instance = new GameMusicStateManager();
        }

        public static GameMusicStateManager Instance
        {
            get { return instance; }
        }

        public void SetMusic(string calm, string action, string hectic)
        {
            musicPaths[0] = calm;
            musicPaths[1] = action;
            musicPaths[2] = hectic;
            AudioManager.Instance.PlayWMA(calm, true);
        }

        public void Update(GameTime gameTime)
        {
            enemyCount = GameEnemyManager.Instance.GetCountOfActiveEnemies();
            // No enemies gives Calm and 8 or more gives Hectic. A count of 5 to 7 only moves Calm
            // up to Action, so Hectic stays Hectic, and 1 to 4 keeps the current state. Example: 6
            // enemies after Hectic stays Hectic until the count reaches 0.
            if (enemyCount == 0)
            {
                musicState = MusicState.Calm;
            }
            else if (enemyCount > 4 && enemyCount < 8)
            {
                if (musicState == MusicState.Calm)
                {
                    musicState = MusicState.Action;
                }
            }
            else if (enemyCount >= 8)
            {
                musicState = MusicState.Hectic;
            }

            // The state's integer value indexes musicPaths, so it must lie between 0 and 2; this
            // call runs on every update.
            AudioManager.Instance.PlayWMA(musicPaths[(int)musicState], false);
        }
    }
}
