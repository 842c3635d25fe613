/*
 * Declares the string property "hide-toolbar" with id 327, whose starting value is the text
 * "false". getName returns the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: HideToolbarProperty
    /// </summary>
    class HideToolbarProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "hide-toolbar";
        }
        
        public override short getId() {
            return 327;
        }
    
        /// <summary>
        /// Passes "false", identical to getDefault, so a newly initialised instance reports the
        /// same value as the static default.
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
    
        public HideToolbarProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
