/*
 * Glow workflow and debug-view choices; DebugView skips 2 and 3 (None 0, RawBloom 1, Bloom 4).
 */
namespace MK.Glow {
  public enum Workflow {
    Luminance, Selective
  }
  public enum DebugView {
    None, RawBloom = 1, Bloom = 4
  }
}
