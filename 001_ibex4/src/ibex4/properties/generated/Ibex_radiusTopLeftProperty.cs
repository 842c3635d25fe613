/*
 * Declares "ibex:radius-top-left" with id 313 on the Length base, starting at "0pt". getName
 * forwards to the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_radiusTopLeftProperty
    /// </summary>
    class Ibex_radiusTopLeftProperty : ibex4.properties.bases.Length
    {
    
        public static string getPropertyName() {
            return "ibex:radius-top-left";
        }
        
        public override short getId() {
            return 313;
        }
    
        /// <summary>
        /// Passes "0pt", matching getDefault, so initialisation and the default stay the same; edit
        /// both together when changing the starting radius.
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
    
        public Ibex_radiusTopLeftProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
