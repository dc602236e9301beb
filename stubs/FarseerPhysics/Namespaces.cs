// Stand-in for the FarseerGames.FarseerPhysics library: the namespaces the game imports but uses
// nothing from. A namespace only reaches the game's compilation through a type declared in it, so
// each holds one empty internal marker class (invisible to the game, which keeps its names free).
namespace FarseerGames.FarseerPhysics.Mathematics { internal static class NamespaceMarker { } }
namespace FarseerGames.FarseerPhysics.Interfaces { internal static class NamespaceMarker { } }
namespace FarseerGames.FarseerPhysics.Controllers { internal static class NamespaceMarker { } }
namespace FarseerGames.FarseerPhysics.Collisions.Shapes { internal static class NamespaceMarker { } }
namespace FarseerGames.FarseerPhysics.Collisions.Algorithms { internal static class NamespaceMarker { } }
namespace FarseerGames.FarseerPhysics.Collisions.Filters { internal static class NamespaceMarker { } }
