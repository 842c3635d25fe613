/*
 * Declares the string property "flow-map-reference" with id 298. It has no initialise override and
 * no getDefault, so its starting state is whatever StringProperty provides.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: FlowMapReferenceProperty
    /// </summary>
    class FlowMapReferenceProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "flow-map-reference";
        }
        
        public override short getId() {
            return 298;
        }
    
        /// <summary>
        /// Returns the static name, keeping one copy of the "flow-map-reference" text.
        /// </summary>
        public override string getName() {
            return getPropertyName();
        }
    
        public FlowMapReferenceProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
