using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
    internal class SpaceOptimumProperty : LengthPercentage
    {
        /// <summary>
        /// Directly from XML
        /// </summary>
        public static string getPropertyName() { return "space-optimum"; }

        /// <summary>
        /// Generated from XML
        /// </summary>
        public override short getId() { return 256; }

        public override void initialise(RenderingContext rc)
        {
            // The initial value "0pt" must stay equal to the string returned by getDefault, or
            // initialised and default values will differ.
            setSpecified(rc, "0pt");
        }
        
        /// <summary>
        /// Directly from XML
        /// </summary>
        public static string getDefault(RenderingContext rc)
        {
            return "0pt";
        }

        /// <summary>
        /// Standard RPF method 
        /// </summary>
        public override string getName() { return getPropertyName(); }
        
		/// <summary>
		/// The base is built without a percentage reference.
		/// </summary>
		public SpaceOptimumProperty(RenderingContext rc) : base(rc) { }

	}

}
