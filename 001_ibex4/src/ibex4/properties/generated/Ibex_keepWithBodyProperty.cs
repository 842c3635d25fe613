namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: Ibex_keepWithBodyProperty
    /// </summary>
    class Ibex_keepWithBodyProperty : ibex4.renderer.properties.Property
    {
    
        public static string getPropertyName() {
            return "ibex:keep-with-body";
        }
        
        public override short getId() {
            return 317;
        }
    
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "auto");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "auto";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public Ibex_keepWithBodyProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
