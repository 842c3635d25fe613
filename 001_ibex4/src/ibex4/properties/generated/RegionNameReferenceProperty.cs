/*
 * Declares the string property "region-name-reference" with id 299. It overrides neither
 * initialise nor provides getDefault, so its starting state comes from StringProperty.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: RegionNameReferenceProperty
    /// </summary>
    class RegionNameReferenceProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "region-name-reference";
        }
        
        public override short getId() {
            return 299;
        }
    
        /// <summary>
        /// Forwards to getPropertyName, so the name text exists in one place only.
        /// </summary>
        public override string getName() {
            return getPropertyName();
        }
    
        public RegionNameReferenceProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
