// Stand-in for XNA's Microsoft.Xna.Framework.Net (MonoGame has none): the game imports it and uses nothing from it.
// A namespace only reaches another assembly through a type in it, hence the one empty internal class.
namespace Microsoft.Xna.Framework.Net { internal static class NetNamespace { } }
