/*
 * Declares "counter-initial-value" with id 278 on the IntegerInherit base. Its initial and default
 * value is the text "false", and getName returns the static name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: CounterInitialValueProperty
    /// </summary>
    class CounterInitialValueProperty : ibex4.properties.bases.IntegerInherit
    {
    
        public static string getPropertyName() {
            return "counter-initial-value";
        }
        
        public override short getId() {
            return 278;
        }
    
        /// <summary>
        /// Hands setSpecified the literal "false" unchanged, matching getDefault; any conversion of
        /// that text is left to setSpecified and the IntegerInherit base.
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
    
        public CounterInitialValueProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
