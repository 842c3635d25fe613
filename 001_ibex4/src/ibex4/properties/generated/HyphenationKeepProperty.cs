using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Controls whether the last line of a column or page may end with a hyphenated word.
	/// </summary>
	internal class HyphenationKeepProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "hyphenation-keep";
		}

		public override short getId()
		{
			return 104;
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

		public HyphenationKeepProperty(RenderingContext rc) : base(rc, "auto", "column", "page")
		{
		}
	}
}
