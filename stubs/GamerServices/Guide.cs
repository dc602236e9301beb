// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.Guide (MonoGame has none):
// only the storage device selector the game calls. There is no console guide here,
// so the selector completes at once and hands back the device for this machine's disk.

namespace Microsoft.Xna.Framework.GamerServices
{
  #region Using Statements

  using System;
  using System.Threading.Tasks;
  using Microsoft.Xna.Framework.Storage;
  #endregion Using Statements

  /// <summary>
  /// The system guide: shows the storage device selector
  /// </summary>
  public static class Guide
  {
    #region Methods

    /// <summary>
    /// Starts the storage device selector for the given player. It completes at once
    /// with the device for this machine's disk.
    /// </summary>
    public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
    {
      TaskCompletionSource<StorageDevice> selection = new TaskCompletionSource<StorageDevice>(state);
      selection.SetResult(new StorageDevice());
      return selection.Task;
    }

    /// <summary>
    /// Returns the device the selector begun by BeginShowStorageDeviceSelector chose
    /// </summary>
    public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
    {
      return ((Task<StorageDevice>)result).Result;
    }
    #endregion Methods
  }
}
