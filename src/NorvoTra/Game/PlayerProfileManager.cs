#region File Description

//-----------------------------------------------------------------------------
// PlayerProfileManager.cs
//
// This is the source file for PlayerProfile.cs
//-----------------------------------------------------------------------------

#endregion File Description

namespace NorvoTra.Game
{
  #region Using Statements

  using global::System;
  using global::System.Collections.Generic;
  using global::System.Collections.ObjectModel;
  using global::System.IO;
  using global::System.Threading;
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.GamerServices;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Storage;
  using global::System.Xml.Serialization;
  using Microsoft.Xna.Framework.Input;
  #endregion Using Statements

  /// <summary>
  /// Handles all the player high scores and most importantly, how far we are in the game 
  /// </summary>
  public class PlayerProfileManager
  {
    #region Fields

    /// <summary>
    /// Object reference to the machine's(ie, xbox) StorageDevice
    /// [This is used to access the hard drive, or related info]
    /// </summary>
    StorageDevice device;


    /// <summary>
    /// Async result used in our try statetments
    /// </summary>
    IAsyncResult result;

    /// <summary>
    /// The player's gamertag
    /// </summary>
    String gamerName = "player";
		
    /// <summary>
    /// Our singleton instance
    /// </summary>
    private static readonly PlayerProfileManager instance = new PlayerProfileManager();

    /// <summary>
    /// Key is the level's name, value is that level's high score table.
    /// </summary>
    private Dictionary<string, List<HighScore>> highScores = new Dictionary<string, List<HighScore>>();

    /// <summary>
    /// Contains our player profile
    /// </summary>
    private PlayerProfile playerProfile;

    /// <summary>
    /// Keep track of the maps here
    /// </summary>
    private List<String> mapList = new List<string>();

    /// <summary>
    /// Index of the current map
    /// </summary>
    private int currentMapIndex = 0;
    #endregion Fields

    #region Properties

    /// <summary>
    /// Used to access our singleton instance
    /// </summary>
    public static PlayerProfileManager Instance
    {
      get { return instance; }
    }
    
    /// <summary>
    /// Holds a list of all high scores stored for the player
    /// </summary>
    public PlayerProfile CurrentPlayerProfile
    {
      get { return playerProfile; }
    }

    /// <summary>
    /// Returns the gamer's gamertag
    /// </summary>
    public String GamerName
    {
      get { return gamerName; }
    }

    /// <summary>
    /// Gets our list of the maps
    /// </summary>
    public List<string> MapList
    {
      get { return mapList;}
      set { mapList = value;}
    }

    /// <summary>
    /// Gets and sets the index of the current map.
    /// </summary>
    public int CurrentMapIndex
    {
      get { return currentMapIndex; }
      set { currentMapIndex = value; }

    }

    /// <summary>
    /// Gets the current map
    /// </summary>
    public string CurrentMap
    {
      get { return mapList[currentMapIndex];}
    }

    /// <summary>
    /// Gets the next map in the list.  Returns "" when the list is not big
    /// enough.
    /// </summary>
    public string NextMap
    {
      get 
      {
        currentMapIndex++;

        if(currentMapIndex < mapList.Count)
          return mapList[currentMapIndex];
        else
          return "";
      }
    }
    #endregion Properties

    #region Methods
    /// <summary>
    /// This is used to reset the list position whgen the player hit new game 
    /// or quits half way thru the levels.
    /// </summary>
    public void SetMatchingMapIndex(string mapName)
    {
      for (int i = 0; i < mapList.Count; i++)
      {
        if (MapList[i] == mapName)
        {
          currentMapIndex = i;
          return;
        }
      }
    }

    /// <summary>
    /// Places the given value into the ordered high scores list to display
    /// a corresponding ranking, or 0 if the value is not high enough
    /// to make the list
    /// </summary>
    public int SaveHighScore(string level, string name, int score, bool doSave)
    {
      HighScore testHighScore;

      testHighScore.level = level;
      testHighScore.Name = name;
      testHighScore.Score = score;

      for (int i = 0; i < highScores[level].Count; i++)
      {
        if (score > highScores[level][i].Score)
        {
          if (doSave)
          {            
            highScores[level].Insert(i, testHighScore);

            // Maintain high score table by removing population higher than 5.
            if(highScores[level].Count >= 5)
              highScores[level].RemoveRange(5, highScores[level].Count - 5);

            Save();
          }

          return i + 1;  // returning position in list (which starts at zero)
        }
      }
      
      return 0;
    }

    /// <summary>
    /// Returns a list of high score values based on level
    /// </summary>
    public List<HighScore> GetHighScoreTable(string level)
    {
      return highScores[level];
    }

    /// <summary>
    /// Load high score table contained in the playerProfile and arrange them into
    /// an easier to manage format.
    /// </summary>
    private void LoadHighScoreTable()
    {
      // Initialize the high score table structure.
      highScores = new Dictionary<string, List<HighScore>>();

      // Load values that were stored on disk.
      foreach (HighScore hs in playerProfile.Scores)
      {
        if (highScores.ContainsKey(hs.level))
        {
          highScores[hs.level].Add(hs);
        }
        else
        {
          List<HighScore> newHighScoreTable = new List<HighScore>();
          newHighScoreTable.Add(hs);
          highScores.Add(hs.level, newHighScoreTable);
        }
      }
    }

    /// <summary>
    /// Initializes a new high score table.
    /// </summary>
    private void GenerateNewHighScoreTable()
    {
      // Since this is for scences where we could not load a high score table, we initialize
      // the player profile table as well, since we cant load data into it.
      playerProfile.Scores = new List<HighScore>();

      // Create empty high score table for all levels.
      foreach (string level in mapList)
      {
        List<HighScore> newHighScoreTable = new List<HighScore>();
        HighScore testHighScore;

        for (int i = 0; i < 5; i++)
        {
          testHighScore.level = level;
          testHighScore.Name = "player";
          testHighScore.Score = 0;
          newHighScoreTable.Add(testHighScore);
        }

        // Populate our dictionary, since we
        // don't have any high scores.
        highScores.Add(level, newHighScoreTable);
      }
    }

    /// <summary>
    /// Updates the player profile with the current list of scores, so it
    /// is stored properly when we call save.
    /// </summary>
    public void SaveExistingHighScores()
    {
      playerProfile.Scores = new List<HighScore>();

      // Save high scores to the player profile.
      foreach (KeyValuePair<string, List<HighScore>> entry in highScores)
      {
        foreach (HighScore hs in entry.Value)
        {
          playerProfile.Scores.Add(hs);
        }
      }
    }

    /// <summary>
    /// Initializes the map list and loads the profile
    /// </summary>
    public void Inititialize()
    {
      // We will need to update this as we add more levels!
      mapList.Add("maps/level1");
      mapList.Add("maps/level2");
      mapList.Add("maps/level3");
      mapList.Add("maps/level4");
      mapList.Add("maps/level5");
      mapList.Add("maps/level6");
      mapList.Add("maps/level7");
      mapList.Add("maps/level8");
      mapList.Add("maps/level9");
      mapList.Add("maps/level10");

      gamerName = "player";
      Load();
    }

    /// <summary>
    /// Handles the event when a user logs out, it reverts back to the default user
    /// </summary>
    void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
    {
      if (SignedInGamer.SignedInGamers.Count == 0)
      {
        gamerName = "player";
        Load();
      }
    }

    /// <summary>
    /// Handles the gamer signing in event
    /// </summary>
    void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
    {
      if (gamerName != SignedInGamer.SignedInGamers[PlayerIndex.One].Gamertag)
      {
        gamerName = SignedInGamer.SignedInGamers[PlayerIndex.One].Gamertag;
        Load();
      }
    }

    /// <summary>
    /// Creates a file and stores the legendary profile values onto the disk
    /// </summary>
    void WriteToStorage()
    {
    
      SaveExistingHighScores();
      playerProfile.CurrentMapIndex = currentMapIndex;

      // No device when the player cancelled the selector: nothing is saved.
      if (device == null)
        return;

      // Create file on Storage device
      StorageContainer container = device.OpenContainer("GumDrop");

      string filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"gumDrop.xml";

      FileStream fs = File.Open(filename, FileMode.Create);

      XmlSerializer serializer = new XmlSerializer(typeof(PlayerProfile));
      serializer.Serialize(fs, playerProfile);

      // Save this file using the file stream
      fs.Close();

      container.Dispose();
    }

    /// <summary>
    /// Gets access to the storage device
    /// </summary>
    private void GetStorageDevice()
    {
      // Forces the user to select a storage device
      if (device == null)
      {
        result = Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null);

        while (!result.IsCompleted)
        {
          Thread.Sleep(1);
        }

        device = Guide.EndShowStorageDeviceSelector(result);
      }
    }

    /// <summary>
    /// Loads all our data from the disk
    /// </summary>
    public void Load()
    {
      // Access our device
      GetStorageDevice();

      // Delete old profile
      playerProfile = new PlayerProfile();
      highScores = new Dictionary<string, List<HighScore>>(); 

      // No device when the player cancelled the selector: play on with new high scores.
      if (device == null)
      {
        GenerateNewHighScoreTable();
        return;
      }

      // Open our game file
      StorageContainer container = device.OpenContainer("GumDrop");
      string filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"gumDrop.xml";

      if (!File.Exists(filename))
      {
        // Make a new player profile and high scores.
        playerProfile = new PlayerProfile();
        GenerateNewHighScoreTable();
        container.Dispose();
        return;
      }

      // Open our file for use
      FileStream fs = File.Open(filename, FileMode.OpenOrCreate, FileAccess.Read);
      XmlSerializer serializer = new XmlSerializer(typeof(PlayerProfile));
      playerProfile = (PlayerProfile)serializer.Deserialize(fs);

      // Finished, close the file
      fs.Close();

      // Clean up
      container.Dispose();

      // Load high scores into the high score table.
      LoadHighScoreTable();

      // Update the last map used.  This is due to the fact the player profile doesn't have
      // any access to the playlist used in the game.
      CurrentMapIndex = playerProfile.CurrentMapIndex;
    }

    /// <summary>
    /// This wants to save all of our player values that need to be saved
    /// </summary>
    public void Save()
    {
      // Access the Device
      GetStorageDevice();

      // Write it
      WriteToStorage();
    }
    #endregion Methods
  }
}
