// Stand-in for XNA's Microsoft.Xna.Framework.Storage.StorageDevice (MonoGame has none):
// this machine's disk, as handed back by Guide's storage device selector. Only the member
// the game calls.

namespace Microsoft.Xna.Framework.Storage
{
  /// <summary>
  /// A storage device: this machine's disk
  /// </summary>
  public class StorageDevice
  {
    #region Methods

    /// <summary>
    /// Opens the game's storage container on this device. The game names its files
    /// itself, so the container only has to be opened and disposed.
    /// </summary>
    public StorageContainer OpenContainer(string titleName)
    {
      return new StorageContainer();
    }
    #endregion Methods
  }
}
