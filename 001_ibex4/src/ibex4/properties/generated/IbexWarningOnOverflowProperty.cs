/*
 * Declares the string property "ibex-warning-on-overflow" with id 295, starting from "false".
 * getName forwards to the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: IbexWarningOnOverflowProperty
    /// </summary>
    class IbexWarningOnOverflowProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "ibex-warning-on-overflow";
        }
        
        public override short getId() {
            return 295;
        }
    
        /// <summary>
        /// Sets the same "false" that getDefault returns, so the initialised value and the
        /// published default stay identical as long as both literals match.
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
    
        public IbexWarningOnOverflowProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
