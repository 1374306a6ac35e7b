// Own namespaces that the game's files name only in `using` lines; their types are not part of this build.
namespace UI { }
namespace Galmeza.UI { }
namespace Galmeza.Serialize { }
namespace Battle.Requests { }
namespace Battle.Entities.Replay { }
