using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the shift of the dominant baseline of an inline area: baseline, sub, super, a length or a percentage of the line-height.
	/// </summary>
	internal class BaselineShiftProperty : LengthPercentage
	{
		public static string getPropertyName()
		{
			return "baseline-shift";
		}

		public override short getId()
		{
			return 94;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "baseline");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "baseline";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BaselineShiftProperty(RenderingContext rc) : base(rc, ePercentRefersTo.line_height)
		{
		}

		private eBaselineShift _shift = eBaselineShift.baseline;

		/// <summary>
		/// Which kind of shift was given: baseline, subscript, superscript or a length.
		/// </summary>
		public eBaselineShift getShift()
		{
			return _shift;
		}

		/// <summary>
		/// baseline is no shift; sub and super take the shifts of the settings; anything else is a length or a percentage.
		/// </summary>
		public override void setSpecified(RenderingContext rc, string s)
		{
			if ("baseline".Equals(s))
			{
				_shift = eBaselineShift.baseline;
				set(ePropertyType.length_pt, "0");
			}
			else if ("sub".Equals(s))
			{
				_shift = eBaselineShift.subscript;
				base.setSpecified(rc, rc == null || rc.Settings == null ? "-0.5em" : rc.Settings.BaselineShiftSub);
			}
			else if ("super".Equals(s))
			{
				_shift = eBaselineShift.superscript;
				base.setSpecified(rc, rc == null || rc.Settings == null ? "0.5em" : rc.Settings.BaselineShiftSuper);
			}
			else
			{
				_shift = eBaselineShift.length;
				base.setSpecified(rc, s);
			}
		}
	}
}
