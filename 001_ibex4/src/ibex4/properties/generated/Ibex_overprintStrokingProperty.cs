/*
 * Declares "ibex:overprint-stroking" with id 310 on the plain Property base, starting from the
 * text "false". getName returns the static getPropertyName result.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_overprintStrokingProperty
    /// </summary>
    class Ibex_overprintStrokingProperty : Property
    {
    
        public static string getPropertyName() {
            return "ibex:overprint-stroking";
        }
        
        public override short getId() {
            return 310;
        }
    
        /// <summary>
        /// Passes "false", identical to getDefault; both literals must change together or
        /// initialisation and the reported default would diverge.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "false");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "false";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public Ibex_overprintStrokingProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
