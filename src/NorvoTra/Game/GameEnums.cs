namespace NorvoTra.Game
{
    /// <summary>
    /// Orders that can be given to a base.
    /// </summary>
    internal enum BaseOrders
    {
        Follow,
        Harvest,
        Attack,
        Stop,

        TotalNumber,
    }

    /// <summary>
    /// Types of beams.
    /// </summary>
    internal enum BeamType
    {
        BaseDebrisCollector,
        BaseLaser,
        PowerUpLaser,
        EnemyLaser,
        PlayerDebrisCollector,
        EnemyDebrisCollector,
    }

    /// <summary>
    /// Direction to carve in.
    /// </summary>
    internal enum CarveDirection
    {
        Left,
        Right,
    }

    /// <summary>
    /// Types of force fields.
    /// </summary>
    internal enum FieldType
    {
        Attraction,
        Deflection,
    }

    /// <summary>
    /// Gum drop sizes and their values.
    /// </summary>
    internal enum GumDropType
    {
        Small = 7,
        Medium = 25,
        Large = 55,
    }

    /// <summary>
    /// Types of reticule.
    /// </summary>
    public enum ReticuleType
    {
        Targetting,
        Menu,
    }

    /// <summary>
    /// Placement of a thruster.
    /// </summary>
    internal enum ThrusterPosition
    {
        Forward,
        Backward,
        Left,
        Right,
        Front = Forward,
        Rear = Backward,
    }
}
