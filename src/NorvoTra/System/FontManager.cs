using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoTra.System
{
    public class FontLocation
    {
        public string Text = "";
        public Vector2 Position;
        public float Scale = 1;
        public Justification TextJustification;
        public Color Color = Color.White;
    }

    public class FontManager
    {
        List<String> debugMessages = new List<String>();
        List<FontLocation> gameMessages = new List<FontLocation>();

        // SpriteFonts
        private SpriteFont debugFont;
        private SpriteFont gameFont;
        // Font Color
        private Color fontColor = new Color(245, 245, 245, 200);

        private static readonly FontManager instance = new FontManager();

        bool showDebugText = false;

        public bool ShowDebugText
        {
            get { return showDebugText; }
            set { showDebugText = value; }
        }

        public static FontManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void DisplayDebugText(string text)
        {
            debugMessages.Add(text);
        }

        public List<string> WordWrapText(string _text, int width, SpriteFont font)
        {
            Vector2 textSize = font.MeasureString(_text);

            List<string> text_lines = new List<string>();

            if (textSize.X > width)
            {
                //words seperated by space
                string[] words = _text.Trim().Split(' ');

                //make the string a null string
                string holder = "";

                Vector2 spaceSize = font.MeasureString(" ");

                for (int j = 0; j < words.Length; j++)//loop through all words
                {
                    holder = holder.Trim(); //get rid of extra white space at start/end of string

                    words[j] = words[j].Trim(); //trim the word here, so only 1 call required

                    Vector2 sizeOfHolder = font.MeasureString(holder);

                    Vector2 sizeOfWord = font.MeasureString(words[j]);

                    //if the size of the current line + the width of the new word + the size of a space is less than the max width
                    if ((sizeOfHolder.X + spaceSize.X + sizeOfWord.X) < width)
                        holder = holder + " " + words[j]; //set the current line to the current line + new word + space

                    //else if the width of the word alone is larger than the max width
                    else if (sizeOfWord.X > width)
                    {
                        //average the width of the characters in the word
                        float avgWidthPerChar = (sizeOfWord.X / words[j].Length) + 2f; //added 2f for worst case scenario
                        //guess at the number of chars we can display per line
                        int charsToDisplayPerLine = width / (int)avgWidthPerChar;

                        string tempString = "";
                        tempString = holder + " " + words[j]; //set temp string to current holder plus word
                        holder = "";//reset holder
                        tempString = tempString.Trim();

                        while (tempString.Length > 0) //has something in it
                        {
                            if (tempString.Length > charsToDisplayPerLine)
                            {
                                text_lines.Add(tempString.Substring(0, charsToDisplayPerLine)); //Add how many chars we can display 
                                tempString = tempString.Remove(0, charsToDisplayPerLine); //Remove the characters
                            }
                            else
                            {
                                holder = tempString; //set the holder to the temp string
                                tempString = "";//clear temp string
                            }
                        }
                    }
                    else //otherwise, set the output textperline to the current holder AND add a new line
                    {
                        int lastSpaceIndex = holder.LastIndexOf(' ');

                        if (lastSpaceIndex > -1)
                        {
                            text_lines.Add(holder.Substring(0, lastSpaceIndex));
                            holder = holder.Substring(lastSpaceIndex + 1);
                            holder = holder.Trim() + " " + words[j]; //append next word
                        }
                        else
                        {
                            text_lines.Add(holder);
                            holder = words[j];
                        }
                    }
                }

                //We are done!, however, we have 1 more thing to do. 
                //If we happen to have  still more in holder...just add that to the output and we are done!
                text_lines.Add(holder.Trim());
            }
            else //if the text is not greater than the max with then just return the string with a clear screen first
            {
                text_lines.Clear();
                text_lines.Add(_text);
            }

            return text_lines;
        }

        public void DisplayGameText(string text, Vector2 position)
        {
            FontLocation loc = new FontLocation();
            loc.Text = text;
            loc.Position = position;
            loc.TextJustification = Justification.Left;
            gameMessages.Add(loc);
        }

        public void DisplayGameText(string text, Vector2 position, Justification horizontalJustification)
        {
            FontLocation loc = new FontLocation();
            loc.Text = text;
            loc.Position = position;
            loc.TextJustification = horizontalJustification;
            gameMessages.Add(loc);
        }

        public void DisplayGameText(string text, Vector2 position, float scale, Justification horizontalJustification)
        {
            FontLocation loc = new FontLocation();
            loc.Text = text;
            loc.Position = position;
            loc.TextJustification = horizontalJustification;
            loc.Scale = scale;
            gameMessages.Add(loc);
        }


        public void DisplayGameText(string text, Vector2 position, float scale, Justification horizontalJustification, Color color)
        {
            FontLocation loc = new FontLocation();
            loc.Text = text;
            loc.Position = position;
            loc.TextJustification = horizontalJustification;
            loc.Scale = scale;
            loc.Color = color;
            gameMessages.Add(loc);
        }

        public void Initialize(ContentManager content)
        {
            debugFont = content.Load<SpriteFont>("Menu/Debug");
            gameFont = content.Load<SpriteFont>("Menu/mainFont");
        }

        public void Update()
        {
            debugMessages.Clear();
            gameMessages.Clear();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (FontLocation fLoc in gameMessages)
            {
                Vector2 pos = fLoc.Position;

                if (fLoc.Text != null)
                {

                    //Align Text
                    switch (fLoc.TextJustification)
                    {
                        case Justification.Center:
                            pos.X -= gameFont.MeasureString(fLoc.Text).X / 2;
                            break;
                        case Justification.Right:
                            pos.X -= gameFont.MeasureString(fLoc.Text).X;
                            break;
                        case Justification.Left:
                        default:
                            //No movement required
                            break;

                    }
                    spriteBatch.DrawString(gameFont, fLoc.Text, pos, fLoc.Color, 0, Vector2.Zero, fLoc.Scale, SpriteEffects.None, 0);
                    
                }
            }

            if (showDebugText)
            {
                Vector2 textPosition = new Vector2();
                //Draw Text for the Debug Text
                for (int i = 0; i < debugMessages.Count; i++)
                {
                    spriteBatch.DrawString(debugFont, debugMessages[i], textPosition, Color.AntiqueWhite);
                    textPosition.Y += debugFont.MeasureString(debugMessages[i]).Y;
                }
            }
        }
    }
}
