using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the depth below the baseline of the nominal-requested-line-rectangle of an inline area: use-font-metrics, a length or a percentage of the font size.
	/// </summary>
	internal class TextDepthProperty : LengthPercentage
	{
		public static string getPropertyName()
		{
			return "text-depth";
		}

		public override short getId()
		{
			return 213;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "use-font-metrics");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "use-font-metrics";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public TextDepthProperty(RenderingContext rc) : base(rc, ePercentRefersTo.font_size)
		{
		}

		/// <summary>
		/// use-font-metrics is kept as it is; anything else is parsed as a length or a percentage of the font size.
		/// </summary>
		public override void setSpecified(RenderingContext rc, string s)
		{
			if ("use-font-metrics".Equals(s))
			{
				set(ePropertyType.strng, s);
			}
			else
			{
				base.setSpecified(rc, s);
			}
		}
	}
}
