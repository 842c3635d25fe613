/*
 * Declares "change-bar-style" with id 322 on the ValidatingBorderStyleProperty base, starting with
 * the keyword "none". getName reuses the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: ChangeBarStyleProperty
    /// </summary>
    class ChangeBarStyleProperty : ibex4.properties.bases.ValidatingBorderStyleProperty
    {
    
        public static string getPropertyName() {
            return "change-bar-style";
        }
        
        public override short getId() {
            return 322;
        }
    
        /// <summary>
        /// Passes "none", matching getDefault, so a new instance and the static default agree;
        /// whatever checking the base applies happens inside setSpecified.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "none");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "none";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public ChangeBarStyleProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
