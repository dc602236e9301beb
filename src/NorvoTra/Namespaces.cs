// Namespaces the game's files import and take nothing from.
namespace NorvoTra.Framework { }
namespace NorvoTra.Data { }
