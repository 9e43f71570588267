/*
 * Exposes read-only width, height and RenderDimension values to code in the same assembly.
 */
namespace MK.Glow {
  internal interface IDimension {
    int width { get; }
    int height { get; }
    RenderDimension renderDimension { get; }
  }
}
