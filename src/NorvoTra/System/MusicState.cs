using System;

namespace NorvoTra.System
{
    /// <summary>
    /// Intensity of the background music.
    /// </summary>
    internal enum MusicState
    {
        Calm,
        Action,
        Hectic,
    }
}
