/*
 * Declares the string property "display-doc-title" with id 332, starting as the text "false".
 * getName returns the static getPropertyName value.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: DisplayDocTitleProperty
    /// </summary>
    class DisplayDocTitleProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "display-doc-title";
        }
        
        public override short getId() {
            return 332;
        }
    
        /// <summary>
        /// Stores the "false" text that getDefault also returns; keeping the literals equal keeps a
        /// fresh instance in line with the default.
        /// </summary>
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
    
        public DisplayDocTitleProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
