// Stand-in for the Spine runtime (a Unity plug-in, not served): SkeletonGraphic is a plain UI
// component; there is no renderer here to play its animation.
namespace Spine
{
    // DataManager.cs names this namespace and uses none of it.
    public class Skeleton { }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public bool freeze;
    }
}
