/*
 * Declares "counter-pre-increment" with id 277 on the plain Property base, starting from "false".
 * getName reuses the static getPropertyName result.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: CounterPreIncrementProperty
    /// </summary>
    class CounterPreIncrementProperty : Property
    {
    
        public static string getPropertyName() {
            return "counter-pre-increment";
        }
        
        public override short getId() {
            return 277;
        }
    
        /// <summary>
        /// Passes "false", identical to getDefault, so initialisation and the static default stay
        /// consistent; change both literals together.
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
    
        public CounterPreIncrementProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
