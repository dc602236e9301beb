using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using NorvoTra.System;
using Microsoft.Xna.Framework.Storage;

namespace NorvoTra.Game
{
    /// <summary>
    /// Tract a high score with the player's score as well as their names.
    /// </summary>
    [Serializable()]
    public struct HighScore
    {
        public string level;
        public string Name;
        public int Score;

    }
}
