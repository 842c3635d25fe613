/*
 * Declares "range-minimum" with id 290 on the LengthPercentageAutoInherit base, starting at "0pt".
 * Its constructor passes only rc to the base.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: RangeMinimumProperty
    /// </summary>
    class RangeMinimumProperty : ibex4.properties.bases.LengthPercentageAutoInherit
    {
    
        public static string getPropertyName() {
            return "range-minimum";
        }
        
        public override short getId() {
            return 290;
        }
    
        /// <summary>
        /// Stores "0pt", matching getDefault; with range-maximum also at "0pt", both bounds start
        /// out equal until one is specified.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "0pt");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "0pt";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public RangeMinimumProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
