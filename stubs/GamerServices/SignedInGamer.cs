// Stand-in for XNA's signed-in gamers (Microsoft.Xna.Framework.GamerServices; MonoGame has none):
// only the members the game calls. There is no sign-in service on this machine: the one local
// player plays unsigned, so the collection of signed-in gamers stays empty and no sign-in or
// sign-out ever happens.

namespace Microsoft.Xna.Framework.GamerServices
{
  #region Using Statements

  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  #endregion Using Statements

  /// <summary>
  /// A gamer signed in on this machine
  /// </summary>
  public class SignedInGamer
  {
    #region Fields

    /// <summary>
    /// The gamers signed in on this machine (none, without a sign-in service)
    /// </summary>
    private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();
    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets the gamers signed in on this machine
    /// </summary>
    public static SignedInGamerCollection SignedInGamers
    {
      get { return signedInGamers; }
    }

    /// <summary>
    /// Gets the gamer's gamertag
    /// </summary>
    public String Gamertag { get; }
    #endregion Properties
  }

  /// <summary>
  /// The signed-in gamers, each at the position of its player index
  /// </summary>
  public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
  {
    public SignedInGamerCollection()
      : base(new List<SignedInGamer>())
    {
    }

    /// <summary>
    /// Gets the gamer signed in as the given player
    /// </summary>
    public SignedInGamer this[PlayerIndex index]
    {
      get { return this[(int)index]; }
    }
  }

  /// <summary>
  /// Arguments of the event raised when a gamer signs in
  /// </summary>
  public class SignedInEventArgs : EventArgs
  {
  }

  /// <summary>
  /// Arguments of the event raised when a gamer signs out
  /// </summary>
  public class SignedOutEventArgs : EventArgs
  {
  }
}
