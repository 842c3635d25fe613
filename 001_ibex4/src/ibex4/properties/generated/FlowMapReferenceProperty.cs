namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: FlowMapReferenceProperty
    /// </summary>
    class FlowMapReferenceProperty : ibex4.properties.bases.StringProperty
    {
    
        public static string getPropertyName() {
            return "flow-map-reference";
        }
        
        public override short getId() {
            return 298;
        }
    
        public override string getName() {
            return getPropertyName();
        }
    
        public FlowMapReferenceProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
