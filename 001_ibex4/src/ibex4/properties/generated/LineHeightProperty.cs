using ibex4.properties.bases;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.properties.generated
{
    internal class LineHeightProperty : HandCodedLineHeightProperty
    {
        /// <summary>
        /// Directly from XML
        /// </summary>
        public static string getPropertyName() { return "line-height"; }

        /// <summary>
        /// Generated from XML
        /// </summary>
        public override short getId() { return 106; }

        public override void initialise(RenderingContext rc)
        {
            
			// The initial value must stay equal to the string returned by getDefault.
			setSpecified(rc, "normal");
        }
        
        /// <summary>
        /// Directly from XML
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "normal";
        }

        /// <summary>
        /// Standard RPF method 
        /// </summary>
        public override string getName() { return getPropertyName(); }

		/// <summary>
		/// Percentage values of this property are resolved against the font size, so a value of
		/// 120% gives 1.2 times the font size.
		/// </summary>
		public LineHeightProperty(RenderingContext rc) : base(rc, ePercentRefersTo.font_size) { }
	}

}
