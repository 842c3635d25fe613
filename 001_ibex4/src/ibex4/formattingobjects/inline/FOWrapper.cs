/*
 * Inline formatting object with no behaviour of its own; its constructor only passes the rendering
 * context to the base.
 */
using ibex4.renderer;
namespace ibex4.formattingobjects.inline
{
class FOWrapper : FOInline
  {
    public FOWrapper(RenderingContext rc)
      : base(rc)
    {
    }
  }
}
