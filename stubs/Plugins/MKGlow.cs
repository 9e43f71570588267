// Stand-in for the MK Glow post-processing plug-in (not its code; only the types this game names).
namespace MK.Glow
{
    public struct RenderDimension
    {
    }
}

namespace MK.Glow.Legacy
{
    /// <summary>A post-processing renderer in Unity; here a plain component that draws nothing.</summary>
    public class MKGlow : UnityEngine.MonoBehaviour
    {
    }
}
