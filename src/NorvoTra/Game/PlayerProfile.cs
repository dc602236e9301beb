using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using NorvoTra.System;
using NorvoTra.Game;
using System.Collections.Generic;

namespace NorvoTra.Game
{
    /// <summary>
    /// Profile that stores the player name ,their level as well as their top ten in high score.
    /// </summary>
    [Serializable()]
    public struct PlayerProfile
    {
        public string UserName;
        public string CurrentLevel;
        public Int32 CurrentMapIndex;
        public List <HighScore> Scores ;
    }
}
