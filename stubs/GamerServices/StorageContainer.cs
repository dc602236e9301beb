// Stand-in for XNA's Microsoft.Xna.Framework.Storage.StorageContainer (MonoGame has none):
// an open container on this machine's disk. Only the member the game calls; it holds
// nothing open, so disposing it has nothing to release.

namespace Microsoft.Xna.Framework.Storage
{
  #region Using Statements

  using System;
  #endregion Using Statements

  /// <summary>
  /// An open storage container, opened by StorageDevice.OpenContainer
  /// </summary>
  public class StorageContainer : IDisposable
  {
    #region Methods

    /// <summary>
    /// Closes the container
    /// </summary>
    public void Dispose()
    {
    }
    #endregion Methods
  }
}
