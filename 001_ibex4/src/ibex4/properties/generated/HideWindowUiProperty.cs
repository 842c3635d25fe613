/*
 * Declares the string property "hide-window-ui" with id 329 and a starting value of "false". The
 * instance name is taken from the static method.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: HideWindowUiProperty
    /// </summary>
    class HideWindowUiProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "hide-window-ui";
        }
        
        public override short getId() {
            return 329;
        }
    
        /// <summary>
        /// Uses the same "false" as getDefault; edit both literals together so initialisation and
        /// the default never diverge.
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
    
        public HideWindowUiProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
