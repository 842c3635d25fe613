/*
 * Declares the string property "border-before-break" with id 340 and a starting value of "auto".
 * The instance getName simply returns the static getPropertyName, so the name is written in one
 * place only.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: BorderBeforeBreakProperty
    /// </summary>
    class BorderBeforeBreakProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "border-before-break";
        }
        
        public override short getId() {
            return 340;
        }
    
        /// <summary>
        /// Stores the same "auto" literal that getDefault returns, so a freshly initialised
        /// instance matches the default; edit both literals together.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "auto");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "auto";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public BorderBeforeBreakProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
