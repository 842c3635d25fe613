using System.Globalization;
using ibex4.constants;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the stacking level of a positioned area: auto or an integer.
	/// </summary>
	internal class ZIndexProperty : IntegerInherit
	{
		public static string getPropertyName()
		{
			return "z-index";
		}

		public override short getId()
		{
			return 224;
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

		public ZIndexProperty(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// auto is kept as a keyword; anything else must be an integer or an expression, or it is reported and the value is left as it was.
		/// </summary>
		public override void setSpecified(RenderingContext rc, string s)
		{
			int n;
			if ("auto".Equals(s) || "inherit".Equals(s))
			{
				set(ePropertyType.strng, s);
			}
			else if (LengthPercentage.setIfExpression(this, s))
			{
				return;
			}
			else if (s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			{
				set(ePropertyType.integer, s.Trim());
			}
			else
			{
				Logger.getLogger().warning("Cannot set property '" + getName() + "' to value '" + s + "'");
			}
		}
	}
}
