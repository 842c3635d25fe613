/*
 * Declares "ibex:overprint-nonstroking" with id 311 on the plain Property base, starting from
 * "false". Its stroking counterpart uses id 310 and the same default.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_overprintNonstrokingProperty
    /// </summary>
    class Ibex_overprintNonstrokingProperty : Property
    {
    
        public static string getPropertyName() {
            return "ibex:overprint-nonstroking";
        }
        
        public override short getId() {
            return 311;
        }
    
        /// <summary>
        /// Sets the same "false" as getDefault, so a new instance matches the static default; keep
        /// the stroking and nonstroking defaults in step if they are meant to match.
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
    
        public Ibex_overprintNonstrokingProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
