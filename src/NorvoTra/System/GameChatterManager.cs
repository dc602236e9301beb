/*
 * Runs the HUD chatter box, a short rolling list of text lines drawn over a bordered background.
 * Lines come from three sources: a general table filtered by speaker and type, a level-specific
 * table released by elapsed time, and direct AddChatter calls. Update first adds lines due from
 * game state and trims the list to three. It then lays the lines out newest to oldest and queues
 * each line's text with the font manager. Draw paints the background and any icons at those
 * positions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NorvoTra.Game;
using GameLoader;

namespace NorvoTra.System
{
    /// <summary>
    /// Position is filled in by the layout pass in Update and read by Draw to place icons.
    /// </summary>
    class Chatter
    {
        public string ID;
        public string Message;
        public Texture2D Icon;
        public Vector2 Position = Vector2.Zero;
    }

    class GameChatterManager
    {
        Vector2 position = Vector2.Zero;
        List<Chatter> chatterList = new List<Chatter>();
        List<ChatterLoader> availableChatter = new List<ChatterLoader>();
        List<ChatterLoader> levelSpecificChatter = new List<ChatterLoader>();
        Texture2D background;
        Texture2D highLight;
        ContentManager content;
        int borderPadding = 5;
        bool playerWon = false;

        static readonly GameChatterManager instance = new GameChatterManager();

        public static GameChatterManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void AddRandomChatter(string id, string chatterType)
        {
            // Collects every entry matching both speaker id and chat type. If none match,
            // Random.Next(0, 0) returns 0 and indexing the empty list throws.
            List<ChatterLoader> localChatters = new List<ChatterLoader>();
  
            foreach(ChatterLoader c in availableChatter)
            {
                if (c.Id == id && c.ChatType == chatterType)
                {
                    localChatters.Add(c);
                }
            }

            int rndIndex = RandomManager.Instance.Random.Next(0, localChatters.Count);
            AddChatter(localChatters[rndIndex]);
        }

        public void AddChatter(ChatterLoader chatter)
        {
            // Neither overload sets Icon, so lines added here take the fixed 30-unit row height in
            // the layout.
            Chatter localChatter = new Chatter();
            localChatter.ID = chatter.Id;
            localChatter.Message = chatter.Message;
            chatterList.Add(localChatter);
        }

        public void AddChatter(string id, string message)
        {
            Chatter localChatter = new Chatter();
            localChatter.ID = id;
            localChatter.Message = message;
            chatterList.Add(localChatter);
        }

        public void Initialize(ContentManager content, Vector2 position)
        {
            this.position = position;
            this.content = content;
            //load assets
            background = content.Load<Texture2D>("HUD/ChatterBorder");
            highLight = content.Load<Texture2D>("HUD/chatterHighLight");
            availableChatter = content.Load<List<GameLoader.ChatterLoader>>("Language/Chatter");
            // The level-specific table comes from the current map details, so GameLevelManager
            // must have its map set before this runs.
            levelSpecificChatter = content.Load<List<GameLoader.ChatterLoader>>(GameLevelManager.Instance.MapDetails.ChatterXml);
            chatterList.Clear();
            playerWon = false;
        }

        public void UpdateChatterStatus()
        {
            // Integer division by 1000: a CurrentTime of 12500 gives 12, which releases entries
            // with Time up to 12.
            int time = GameLevelManager.Instance.CurrentTime / 1000;

            //If the level specific chatter time has come then add it to the list and remove that item
            for (int i = 0; i < levelSpecificChatter.Count; i++)
            {
                if (levelSpecificChatter[i].Time <= time)
                {
                    AddChatter(levelSpecificChatter[i]);
                    levelSpecificChatter.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the next entry from being skipped.
                    // Removing the entry also means each timed line fires only once.
                    i--;
                }
            }

            //If Power Up is Deployed, Comment On It
            if (GameBase.Instance.IsPowerUpDeployed())
            {
                // This adds a line on every call while the base reports a deployed power-up.
                AddRandomChatter("Skye", "PowerUpDeployed");
            }

            //Take care of the completion of the map
            if (GameLevelManager.Instance.PlayerWon && !playerWon)
            {
                AddRandomChatter("Skye", "ObjectiveComplete");
                playerWon = true;
            }
        }

        public void Update(GameTime gameTime)
        {
            UpdateChatterStatus();

            //At most three lines fit in the chatter box
            while (chatterList.Count >= 4)
            {
                chatterList.RemoveAt(0);
            }

            Vector2 pos = position;
            pos.Y += borderPadding;

            // The newest line sits at the top. With no icons and three lines, rows start 5, 40 and
            // 75 below position.
            for (int i = chatterList.Count - 1; i >= 0; i--)
            {
                Chatter c = chatterList[i];

                if(c.Icon != null)
                    pos.X = position.X + c.Icon.Width + borderPadding;
                else
                    pos.X = position.X + borderPadding;

                c.Position = pos;

                if(c.Icon != null)
                    pos.Y = pos.Y + c.Icon.Height + borderPadding;
                else
                    pos.Y = pos.Y + 30 + borderPadding;

                // The newest line is brighter (alpha 150) than older ones (alpha 50).
                // FontManager.Update clears queued text, so lines stay on screen only while this
                // keeps requeueing them.
                if (i == chatterList.Count - 1)
                    FontManager.Instance.DisplayGameText(c.Message, c.Position, 1.1f, Justification.Left, new Color(255, 255, 255, 150));
                else
                    FontManager.Instance.DisplayGameText(c.Message, c.Position, 1.1f, Justification.Left, new Color(255, 255, 255, 50));
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, position, Color.White);

            for (int i = chatterList.Count - 1; i >= 0; i--)
            {
                Chatter c = chatterList[i];

                if (c.Icon != null)
                {
                    Vector2 p = c.Position;
                    // Icons sit just left of the text position that Update computed.
                    p.X = p.X - c.Icon.Width;
                    spriteBatch.Draw(c.Icon, p, new Color(255, 255, 255, 50));
                }
            }
        }
    }
}
