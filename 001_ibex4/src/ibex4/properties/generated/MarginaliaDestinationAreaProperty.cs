namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: MarginaliaDestinationAreaProperty
    /// </summary>
    class MarginaliaDestinationAreaProperty : ibex4.properties.bases.StringProperty
    {
    
        public static string getPropertyName() {
            return "marginalia-destination-area";
        }
        
        public override short getId() {
            return 338;
        }
    
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "start");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "start";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public MarginaliaDestinationAreaProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
