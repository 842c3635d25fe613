/*
 * Declares the ibex-overflow-normalize-ref string property. It overrides only its name and id, so
 * setting and initialising its value are left to StringProperty.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: IbexOverflowNormalizeRefProperty
    /// </summary>
    class IbexOverflowNormalizeRefProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "ibex-overflow-normalize-ref";
        }
        
        public override short getId() {
            return 344;
        }
    
        /// <summary>
        /// Returns the static name, so code that holds an instance and code that holds only the
        /// type see the same text.
        /// </summary>
        public override string getName() {
            return getPropertyName();
        }
    
        public IbexOverflowNormalizeRefProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
