/*
 * Declares "ibex:radius-bottom-left" with id 315 on the Length base, which does not take
 * percentages or inheritance, starting at "0pt". It is one of four corner-radius classes with ids
 * 313 to 316.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_radiusBottomLeftProperty
    /// </summary>
    class Ibex_radiusBottomLeftProperty : ibex4.properties.bases.Length
    {
    
        public static string getPropertyName() {
            return "ibex:radius-bottom-left";
        }
        
        public override short getId() {
            return 315;
        }
    
        /// <summary>
        /// Stores "0pt", the same as getDefault; all four radius classes start at "0pt", so a new
        /// instance has zero radius on every corner.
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
    
        public Ibex_radiusBottomLeftProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
