using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the alignment, in the block-progression-direction, of the areas that are the children of a reference-area.
	/// </summary>
	internal class DisplayAlignProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "display-align";
		}

		public override short getId()
		{
			return 95;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "auto");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public DisplayAlignProperty(RenderingContext rc) : base(rc, "auto", "before", "center", "after")
		{
		}
	}
}
