/*
 * Declares the string property "flow-name-reference" with id 297. With no initialise override or
 * getDefault, its starting state is left entirely to StringProperty.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: FlowNameReferenceProperty
    /// </summary>
    class FlowNameReferenceProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "flow-name-reference";
        }
        
        public override short getId() {
            return 297;
        }
    
        /// <summary>
        /// Delegates to getPropertyName so static and instance lookups give the same text.
        /// </summary>
        public override string getName() {
            return getPropertyName();
        }
    
        public FlowNameReferenceProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
