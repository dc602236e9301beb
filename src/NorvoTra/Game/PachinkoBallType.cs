/*
 * Names the three sizes of pachinko ball unit; as plain enum members they take the values 0, 1 and
 * 2 in the order written.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;

using NorvoTra.System;

namespace NorvoTra.Game
{
    /// <summary>
    /// Types of pachinko ball units.
    /// </summary>
    internal enum PachinkoBallType
    {
        Small,
        Medium,
        Large,
    }
}
