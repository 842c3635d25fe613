namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: FlowMapNameProperty
    /// </summary>
    class FlowMapNameProperty : ibex4.properties.bases.StringProperty
    {
    
        public static string getPropertyName() {
            return "flow-map-name";
        }
        
        public override short getId() {
            return 296;
        }
    
        public override string getName() {
            return getPropertyName();
        }
    
        public FlowMapNameProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
