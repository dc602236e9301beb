/*
 * Holds one texture and a table from integer keys to source rectangles within it, so callers can
 * look up the region to draw by key. Each rectangle has to be registered with AddSourceSprite
 * before it can be looked up.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace NorvoTra.System
{
    public class SpriteSheet
    {
        Texture2D texture;
        Dictionary<int, Rectangle> spriteDefinitions;

        public SpriteSheet(Texture2D sheetTexture)
        { 
            texture = sheetTexture;
            spriteDefinitions = new Dictionary<int,Rectangle>();
        }

        public void AddSourceSprite(int key, Rectangle rect)
        {
            // Dictionary.Add throws on a duplicate key, so each key can be registered only once.
            spriteDefinitions.Add(key, rect);
        }

        public Texture2D Texture
        {
            get
            {
                return texture;
            }
        }

        public Rectangle this[int i]
        {
            get
            {
                // Reading a key that was never registered throws KeyNotFoundException.
                return spriteDefinitions[i];
            }
        }

        /// <summary>
        /// The same lookup as the indexer, returned through an out parameter.
        /// </summary>
        public void GetRectangle(ref int i, out Rectangle rect)
        {
            rect = spriteDefinitions[i];
        }
        
    }
}
