/*
 * Declares the string property "open" with id 273 and a starting value of "false". getName returns
 * whatever the static getPropertyName returns.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: OpenProperty
    /// </summary>
    class OpenProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "open";
        }
        
        public override short getId() {
            return 273;
        }
    
        /// <summary>
        /// Sets "false", identical to getDefault; if only one of the two literals changed, a new
        /// instance would no longer match the reported default.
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
    
        public OpenProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
