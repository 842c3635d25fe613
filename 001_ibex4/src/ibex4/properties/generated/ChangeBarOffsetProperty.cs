/*
 * Declares "change-bar-offset" with id 320 on the LengthPercentageAutoInherit base, starting at
 * "6pt". The ibex4.constants import supplies ePercentRefersTo for the constructor.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.constants;

    /// <summary>
    /// Property: ChangeBarOffsetProperty
    /// </summary>
    class ChangeBarOffsetProperty : ibex4.properties.bases.LengthPercentageAutoInherit
    {
    
        public static string getPropertyName() {
            return "change-bar-offset";
        }
        
        public override short getId() {
            return 320;
        }
    
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "6pt");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "6pt";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        /// <summary>
        /// Passes ePercentRefersTo.width as a second base argument; range-maximum and range-minimum
        /// share this base but pass only rc.
        /// </summary>
        public ChangeBarOffsetProperty(RenderingContext rc) 
            : base(rc, ePercentRefersTo.width)
        {
        }
    }
}
