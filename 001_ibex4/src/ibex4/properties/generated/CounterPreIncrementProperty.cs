namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: CounterPreIncrementProperty
    /// </summary>
    class CounterPreIncrementProperty : ibex4.renderer.properties.Property
    {
    
        public static string getPropertyName() {
            return "counter-pre-increment";
        }
        
        public override short getId() {
            return 277;
        }
    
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
