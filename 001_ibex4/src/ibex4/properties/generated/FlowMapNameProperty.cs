/*
 * Declares the string property "flow-map-name" with id 296. Unlike most properties here, it
 * defines neither an initialise override nor a static getDefault.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: FlowMapNameProperty
    /// </summary>
    class FlowMapNameProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "flow-map-name";
        }
        
        public override short getId() {
            return 296;
        }
    
        /// <summary>
        /// Forwards to the static getPropertyName, so the name text lives in a single method.
        /// </summary>
        public override string getName() {
            return getPropertyName();
        }
    
        public FlowMapNameProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
