using Microsoft.Xna.Framework;

namespace GameLoader
{
    /// <summary>
    /// One enemy to spawn: its class name (in NorvoTra.Game), where, and after how many seconds.
    /// </summary>
    public class GameEnemyLoader
    {
        public string EnemyType;
        public Vector2 Position;
        public int TimeToSpawn;
    }
}
