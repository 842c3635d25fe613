namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: RegionNameReferenceProperty
    /// </summary>
    class RegionNameReferenceProperty : ibex4.properties.bases.StringProperty
    {
    
        public static string getPropertyName() {
            return "region-name-reference";
        }
        
        public override short getId() {
            return 299;
        }
    
        public override string getName() {
            return getPropertyName();
        }
    
        public RegionNameReferenceProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
