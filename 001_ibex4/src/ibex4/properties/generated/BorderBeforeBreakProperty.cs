namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: BorderBeforeBreakProperty
    /// </summary>
    class BorderBeforeBreakProperty : ibex4.properties.bases.StringProperty
    {
    
        public static string getPropertyName() {
            return "border-before-break";
        }
        
        public override short getId() {
            return 340;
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
    
        public BorderBeforeBreakProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
