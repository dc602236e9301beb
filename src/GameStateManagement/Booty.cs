/*
 * Declares the Difficulty levels and the ScreenState values; Difficulty lists four levels in
 * order, followed by a counting member.
 */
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

namespace GameStateManagement
{
    enum Difficulty
    {
        //Indexes needed for options.   
        Easy,
        Normal,
        Hardcore,
        Insane,

        /// <summary>
        /// Count is not a level; because it follows Insane, its value, 4, equals the number of
        /// levels.
        /// </summary>
        Count
    };

    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
