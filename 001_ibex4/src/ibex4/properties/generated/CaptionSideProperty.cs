using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the side of the table on which the caption is placed.
	/// </summary>
	internal class CaptionSideProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "caption-side";
		}

		public override short getId()
		{
			return 197;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "before");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "before";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public CaptionSideProperty(RenderingContext rc) : base(rc, "before", "after", "start", "end", "top", "bottom", "left", "right")
		{
		}
	}
}
