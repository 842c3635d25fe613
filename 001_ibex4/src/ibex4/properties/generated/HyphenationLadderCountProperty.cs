using System.Globalization;
using ibex4.constants;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the largest number of successive lines that may end with a hyphen: no-limit or an integer.
	/// </summary>
	internal class HyphenationLadderCountProperty : IntegerInherit
	{
		public static string getPropertyName()
		{
			return "hyphenation-ladder-count";
		}

		public override short getId()
		{
			return 80;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "no-limit");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "no-limit";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public HyphenationLadderCountProperty(RenderingContext rc) : base(rc)
		{
		}

		/// <summary>
		/// no-limit is kept as a keyword; anything else must be an integer or an expression, or it is reported and the value is left as it was.
		/// </summary>
		public override void setSpecified(RenderingContext rc, string s)
		{
			int n;
			if ("no-limit".Equals(s) || "inherit".Equals(s))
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
