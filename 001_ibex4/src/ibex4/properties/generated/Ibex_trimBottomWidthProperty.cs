/*
 * Declares "ibex:trim-bottom-width" with id 307 on the LengthPercentageInherit base, marked
 * NotParseable and starting at "0pt". It belongs to the trim-width group, whose ids here are 305,
 * 307 and 308.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_trimBottomWidthProperty
    /// </summary>
    class Ibex_trimBottomWidthProperty : ibex4.properties.bases.LengthPercentageInherit, NotParseable
    {
    
        public static string getPropertyName() {
            return "ibex:trim-bottom-width";
        }
        
        public override short getId() {
            return 307;
        }
    
        /// <summary>
        /// Passes "0pt", identical to getDefault; the top and right trim classes use the same
        /// value, so a different default on one side would make the sides differ.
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
    
        public Ibex_trimBottomWidthProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
