using UnityEngine.Bindings;

namespace UnityEngine
{
    /// <summary>
    /// <para>Interface into screen capture functionality.</para>
    /// </summary>
    [NativeHeader("Modules/ScreenCapture/Public/ScreenCapture.h")]
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) {}
    }
}
