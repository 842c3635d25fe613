/*
 * Declares "ibex:overprint-mode" with id 312 on the IntegerInherit base, with the text "false" as
 * both its initial and default value. getName uses the static name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_overprintModeProperty
    /// </summary>
    class Ibex_overprintModeProperty : ibex4.properties.bases.IntegerInherit
    {
    
        public static string getPropertyName() {
            return "ibex:overprint-mode";
        }
        
        public override short getId() {
            return 312;
        }
    
        /// <summary>
        /// Hands setSpecified "false", the same literal getDefault returns; any conversion for the
        /// IntegerInherit base happens inside setSpecified, not here.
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
    
        public Ibex_overprintModeProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
