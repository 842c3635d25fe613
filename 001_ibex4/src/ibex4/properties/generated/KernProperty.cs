/*
 * Declares the string property "kern" with id 274 and a starting value of the text "false".
 * getName forwards to the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: KernProperty
    /// </summary>
    class KernProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "kern";
        }
        
        public override short getId() {
            return 274;
        }
    
        /// <summary>
        /// Stores the same "false" that getDefault returns; both literals must be changed together
        /// so the initial and default values stay equal.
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
    
        public KernProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
