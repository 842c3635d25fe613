/*
 * Declares "change-bar-color" with id 319 on the ColorTransparentInherit base. Its default is not
 * a literal but the ColorInherit.TRANSPARENT constant, which both initialise and getDefault read.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: ChangeBarColorProperty
    /// </summary>
    class ChangeBarColorProperty : ibex4.properties.bases.ColorTransparentInherit
    {
    
        public static string getPropertyName() {
            return "change-bar-color";
        }
        
        public override short getId() {
            return 319;
        }
    
        /// <summary>
        /// Reads the shared ColorInherit.TRANSPARENT constant, the same one getDefault returns, so
        /// changing that constant changes this property's starting value too.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, ibex4.properties.bases.ColorInherit.TRANSPARENT);
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return ibex4.properties.bases.ColorInherit.TRANSPARENT;
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public ChangeBarColorProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
