using System.Globalization;
using ibex4.constants;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the aspect value (x-height divided by font size) to preserve when a font is substituted: none or a number.
	/// </summary>
	internal class FontSizeAdjustProperty : NumberProp
	{
		public static string getPropertyName()
		{
			return "font-size-adjust";
		}

		public override short getId()
		{
			return 69;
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

		public FontSizeAdjustProperty(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// none is kept as a keyword; anything else must be a number or an expression, or it is reported and the value is left as it was.
		/// </summary>
		public override void setSpecified(RenderingContext rc, string s)
		{
			double d;
			if ("none".Equals(s) || "inherit".Equals(s))
			{
				set(ePropertyType.strng, s);
			}
			else if (LengthPercentage.setIfExpression(this, s))
			{
				return;
			}
			else if (s != null && double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				set(ePropertyType.number, s.Trim());
			}
			else
			{
				Logger.getLogger().warning("Cannot set property '" + getName() + "' to value '" + s + "'");
			}
		}
	}
}
