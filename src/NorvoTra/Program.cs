using System;
using NorvoTra;
using Microsoft.Xna.Framework.Graphics;

#if WINDOWS || XBOX
namespace NorvoTra
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (GameStart game = new GameStart())
            {

                foreach (GraphicsAdapter adapter in GraphicsAdapter.Adapters)
                {
                    // check if pixel shader 2.0 or above is supported (the Reach profile)
                    if (!adapter.IsProfileSupported(GraphicsProfile.Reach))
                    {
                        throw new Exception("Your video card needs to be able to support Pixel Shader 2.0 and above");
                    }
                }

                game.Run();
            }
        }
    }
}
#endif
