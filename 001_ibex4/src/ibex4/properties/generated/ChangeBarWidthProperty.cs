/*
 * Declares "change-bar-width" with id 323 on the compound BorderWidthLengthConditionalProperty
 * base, starting from the keyword "medium" rather than a numeric length.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: ChangeBarWidthProperty
    /// </summary>
    class ChangeBarWidthProperty : ibex4.properties.compound.BorderWidthLengthConditionalProperty
    {
    
        public static string getPropertyName() {
            return "change-bar-width";
        }
        
        public override short getId() {
            return 323;
        }
    
        /// <summary>
        /// Gives setSpecified the keyword "medium", the same text getDefault returns; keep both in
        /// step when changing the starting width.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "medium");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "medium";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public ChangeBarWidthProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
