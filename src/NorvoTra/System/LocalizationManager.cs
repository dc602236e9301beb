/*
 * Singleton holding the game's display strings keyed by id, loaded from a content asset.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace NorvoTra.System
{
    public class LocalizationManager
    {
        static readonly LocalizationManager instance = new LocalizationManager();

        /// <summary>
        /// Stays null until Load runs, so Text must not be read before then.
        /// </summary>
        Dictionary<string, string> text;
          

        public static LocalizationManager Instance
        {
            get { return LocalizationManager.instance; }
        }

        public Dictionary<string, string> Text
        {
            get
            {
                return text;
            }
        }

        /// <summary>
        /// Each call replaces the whole table, and Dictionary.Add throws if two entries share an
        /// Id.
        /// </summary>
        public void Load(string path, ContentManager content)
        {
            List<GameLoader.LanguageLoader> entries = content.Load<List<GameLoader.LanguageLoader>>(path);
            text = new Dictionary<string,string>();

            foreach (GameLoader.LanguageLoader item in entries)
            {
                text.Add(item.Id, item.Text);
            }
        }
    }
}
