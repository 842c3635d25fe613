/*
 * Declares the "dpi" property with id 270 on the IntegerInherit base. Its starting value is the
 * text "300", not an integer, and getName returns the static name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: DpiProperty
    /// </summary>
    class DpiProperty : ibex4.properties.bases.IntegerInherit
    {
    
        public static string getPropertyName() {
            return "dpi";
        }
        
        public override short getId() {
            return 270;
        }
    
        /// <summary>
        /// Passes "300" as a string, exactly as getDefault returns it; turning it into a number is
        /// left to setSpecified and the base class.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "300");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "300";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public DpiProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
