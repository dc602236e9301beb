using Microsoft.Xna.Framework;

namespace GameLoader
{
    /// <summary>
    /// The details of one level (maps/levelN), built from XML by the content pipeline.
    /// </summary>
    public class MapDetailLoader
    {
        /// <summary>Level title shown in the level select and the briefing.</summary>
        public string Name;

        /// <summary>Briefing text, word wrapped into the briefing text box.</summary>
        public string LevelText;

        /// <summary>"Collect N ...", "Survive N ..." (seconds) or "Destroy All ...".</summary>
        public string WinCondition;

        /// <summary>Asset name of the level's chatter list (List of ChatterLoader).</summary>
        public string ChatterXml;

        /// <summary>Asset name of the level's enemy roster (List of GameEnemyProceduralLoader).</summary>
        public string AllowedUnitsXml;

        /// <summary>Width and height of the play field, centred on the origin.</summary>
        public Vector2 LevelSize;

        /// <summary>Enemy value spent on the first wave.</summary>
        public int WaveValue;

        /// <summary>Enemy value added to each following wave.</summary>
        public int WaveValueAcceleration;

        /// <summary>Number of waves.</summary>
        public int WaveSpawnLimit;

        /// <summary>Seconds between two waves.</summary>
        public int WaveSpawnRate;

        /// <summary>Total value of the gum drops spread over the level.</summary>
        public int GumDropValue;
    }
}
