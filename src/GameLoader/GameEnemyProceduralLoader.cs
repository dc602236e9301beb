namespace GameLoader
{
    /// <summary>
    /// One enemy class a level may spawn, and what it costs of a wave's value.
    /// </summary>
    public class GameEnemyProceduralLoader
    {
        public string EnemyType;
        public int EnemyValue;
    }
}
