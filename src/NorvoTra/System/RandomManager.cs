/*
 * Keeps one System.Random behind a singleton, so all callers share a single generator, such as the
 * stealth fighter's direction coin flip.
 */
using System;
using Microsoft.Xna.Framework;

namespace NorvoTra.System
{
    /// <summary>
    /// Random singleton class
    /// </summary>
    public class RandomManager
    {
        static readonly RandomManager instance;
        static RandomManager() { instance = new RandomManager(); }
        public static RandomManager Instance { get { return instance; } }

        public Random Random { get { return rand; } }
        Random rand = new Random();
    }
}
