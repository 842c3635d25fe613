using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the base writing direction of blocks and of embeddings and overrides for the Unicode bidirectional algorithm.
	/// </summary>
	internal class DirectionProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "direction";
		}

		public override short getId()
		{
			return 209;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "ltr");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "ltr";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public DirectionProperty(RenderingContext rc) : base(rc, "ltr", "rtl")
		{
		}
	}
}
