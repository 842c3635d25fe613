/*
 * The font-size property, with id 66. Its initial and default value is "medium", and it is built
 * so that percentages refer to the font size.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.properties.bases;
namespace ibex4.properties.generated
{
  internal class FontSizeProperty : FontSize
  {
    public static string getPropertyName()
    {
      return "font-size";
    }
    public override short getId()
    {
      return 66;
    }
    public override void initialise(RenderingContext rc)
    {
      // This must stay the same value that getDefault returns.
      this.setSpecified(rc, "medium");
    }
    public static string getDefault(RenderingContext rc)
    {
      return "medium";
    }
    public override string getName()
    {
      return FontSizeProperty.getPropertyName();
    }
    public FontSizeProperty(RenderingContext rc)
      : base(rc, ePercentRefersTo.font_size)
    {
    }
  }
}
