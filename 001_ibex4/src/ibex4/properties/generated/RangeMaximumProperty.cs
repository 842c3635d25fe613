/*
 * Declares "range-maximum" with id 291 on the LengthPercentageAutoInherit base, starting at "0pt".
 * Its constructor passes only rc, unlike change-bar-offset, which also passes
 * ePercentRefersTo.width.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: RangeMaximumProperty
    /// </summary>
    class RangeMaximumProperty : ibex4.properties.bases.LengthPercentageAutoInherit
    {
    
        public static string getPropertyName() {
            return "range-maximum";
        }
        
        public override short getId() {
            return 291;
        }
    
        /// <summary>
        /// Passes the same "0pt" that getDefault returns; range-minimum starts at "0pt" as well, so
        /// by default the two bounds are equal.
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
    
        public RangeMaximumProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
