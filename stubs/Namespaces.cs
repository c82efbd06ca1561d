// Stand-in: namespaces that the scripts import but take no type from (the shooter pack, Unity's
// UI, AI and EventSystems, the toolkit's Common). Compiled into Assembly-CSharp, since an empty
// namespace only exists inside its own compilation.
namespace InfimaGames.LowPolyShooterPack { }
namespace UnityEngine.UI { }
namespace UnityEngine.AI { }
namespace UnityEngine.EventSystems { }
namespace CodeStage.AntiCheat.Common { }
