/*
 * The background-color property, with id 27. Its initial and default value is the transparent
 * constant from ColorInherit.
 */
using ibex4.renderer;
using ibex4.properties.bases;
namespace ibex4.properties.generated
{
  internal class BackgroundColorProperty : ColorTransparentInherit
  {
    public static string getPropertyName()
    {
      return "background-color";
    }
    public override short getId()
    {
      return 27;
    }
    public override void initialise(RenderingContext rc)
    {
      // This must stay the same value that getDefault returns.
      this.setSpecified(rc, ibex4.properties.bases.ColorInherit.TRANSPARENT);
    }
    public static string getDefault(RenderingContext rc)
    {
      return ibex4.properties.bases.ColorInherit.TRANSPARENT;
    }
    public override string getName()
    {
      return BackgroundColorProperty.getPropertyName();
    }
    public BackgroundColorProperty(RenderingContext rc)
      : base(rc)
    {
    }
  }
}
