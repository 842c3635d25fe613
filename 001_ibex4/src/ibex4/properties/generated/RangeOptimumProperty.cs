/*
 * Generated property class for range-optimum, built on LengthPercentageAutoInherit. It is set to
 * 0pt when initialised, and getDefault also returns 0pt.
 */
using ibex4.logical;
using ibex4.properties.bases;
using ibex4.renderer;
namespace ibex4.properties.generated 
{ 
	internal class RangeOptimumProperty : ibex4.properties.bases.LengthPercentageAutoInherit
	{ 
		public static string getPropertyName()
		{
			return "range-optimum";
		}

		public override short getId()
		{
			return Generated_Enums.PROPid_range_optimum;
		}

		public override void initialise(RenderingContext rc)
		{
			// Must agree with getDefault, which returns the same 0pt.
			setSpecified(rc, "0pt");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0pt";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public RangeOptimumProperty(RenderingContext rc) : base(rc) { }
	}
}
