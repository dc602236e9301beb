using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BloomPostprocess
{
    /// <summary>
    /// Bloom post-process for the gameplay screen. The screen only creates it and loads it;
    /// nothing draws the bloom yet, so it keeps the content manager and device it is given.
    /// </summary>
    public class BloomComponent
    {
        ContentManager content;
        GraphicsDevice graphicsDevice;

        public void LoadContent(ContentManager content, GraphicsDevice graphicsDevice)
        {
            this.content = content;
            this.graphicsDevice = graphicsDevice;
        }
    }
}
