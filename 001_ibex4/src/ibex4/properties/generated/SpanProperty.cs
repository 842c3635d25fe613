using System.Globalization;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether a block-level object is placed in the current column or spans all the columns of a region (none or all); an integer greater than 1 spans that many columns.
	/// </summary>
	internal class SpanProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "span";
		}

		public override short getId()
		{
			return 142;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "none");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "none";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public SpanProperty(RenderingContext rc) : base(rc, "none", "all")
		{
		}

		/// <summary>
		/// none, all, or a number of columns.
		/// </summary>
		protected override bool isAllowed(string s)
		{
			int n;
			if (s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			{
				return n > 0;
			}
			return base.isAllowed(s);
		}
	}
}
