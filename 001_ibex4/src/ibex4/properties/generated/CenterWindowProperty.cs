/*
 * Declares the string property "center-window" with id 331, whose value starts as the text "false"
 * rather than a boolean. getName returns the static name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: CenterWindowProperty
    /// </summary>
    class CenterWindowProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "center-window";
        }
        
        public override short getId() {
            return 331;
        }
    
        /// <summary>
        /// Stores the same "false" string that getDefault returns; keep the two literals identical
        /// when changing the default.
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
    
        public CenterWindowProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
