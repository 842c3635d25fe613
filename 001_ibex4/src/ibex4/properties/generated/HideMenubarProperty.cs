/*
 * Declares the string property "hide-menubar" with id 328, starting as "false". It sits beside
 * hide-toolbar (327) and hide-window-ui (329).
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: HideMenubarProperty
    /// </summary>
    class HideMenubarProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "hide-menubar";
        }
        
        public override short getId() {
            return 328;
        }
    
        /// <summary>
        /// Stores the same "false" text that getDefault returns; the two literals must be changed
        /// together to keep initialisation and default aligned.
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
    
        public HideMenubarProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
