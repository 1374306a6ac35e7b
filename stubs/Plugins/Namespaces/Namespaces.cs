// Stand-in for outside libraries that the game names only in `using` lines: DOTween (DG.Tweening), MiniJSON, SHADA2 and
// DeviceKit (DeviceKit.MediaKit). Nothing of them is used, so only the namespaces exist.
namespace DG.Tweening { }
namespace MiniJSON { }
namespace SHADA2 { }
namespace DeviceKit { }
namespace DeviceKit.MediaKit { }
