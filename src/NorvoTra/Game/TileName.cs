/*
 * Names the tile kinds a map can hold; with no explicit values, Empty is 0 and each later member
 * counts up by one, so Clouds is 14.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using NorvoTra.System;

#endregion

namespace NorvoTra.Game
{
    public enum TileName
    {
        /// <summary>
        /// Because Empty is 0, a default or uninitialized TileName reads as Empty.
        /// </summary>
        Empty,              

        Base,               
        Detail1,            
        Detail2,            
        Detail3,            
        Detail4,            

        SoftDetail1,
        SoftDetail2,
        SoftDetail3,
        SoftDetail4,

        Rocks1,
        Rocks2,
        Rocks3,
        Rocks4,

        Clouds,

    }
}
