/*
 * Declares a disposable custom yield instruction that holds a UnityWebRequest in one field. As
 * written, every property getter returns its type's default (null or false), Dispose is empty, and
 * the private wait helper returns false.
 */
using Il2CppDummyDll;

namespace UnityEngine
{
    [Attribute(Name = "ObsoleteAttribute", RVA = "0x11A600", Offset = "0x11A600")]
    public class WWW : CustomYieldInstruction, System.IDisposable
    {
        [FieldOffset(Offset = "0x8")] private Networking.UnityWebRequest _uwr;

        public string error
        {
            [Address(RVA = "0x90B718", Offset = "0x90B718", VA = "0x90B718")]
            get => default;
        }

        public bool isDone
        {
            [Address(RVA = "0x90B8CC", Offset = "0x90B8CC", VA = "0x90B8CC")]
            get => default;
        }

        public string text
        {
            [Address(RVA = "0x90B8F8", Offset = "0x90B8F8", VA = "0x90B8F8")]
            get => default;
        }

        public string url
        {
            [Address(RVA = "0x90BB14", Offset = "0x90BB14", VA = "0x90BB14")]
            get => default;
        }

        /// <summary>
        /// Overrides the base class's keepWaiting. Because this returns false, a coroutine that
        /// yields this object resumes without waiting.
        /// </summary>
        public override bool keepWaiting
        {
            [Address(RVA = "0x90BB40", Offset = "0x90BB40", VA = "0x90BB40", Slot = "7")]
            get => default;
        }

        /// <summary>
        /// The empty body means disposing releases nothing.
        /// </summary>
        [Address(RVA = "0x90BB70", Offset = "0x90BB70", VA = "0x90BB70", Slot = "8")]
        public void Dispose()
        {
        }

        [Address(RVA = "0x90B9E0", Offset = "0x90B9E0", VA = "0x90B9E0")]
        private bool WaitUntilDoneIfPossible() => default;
    }
}
