/*
 * Declares the string property "fit-window" with id 330 and a starting value of "false". The
 * instance name comes from the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: FitWindowProperty
    /// </summary>
    class FitWindowProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "fit-window";
        }
        
        public override short getId() {
            return 330;
        }
    
        /// <summary>
        /// Sets the same "false" that getDefault returns; both literals must change together for
        /// the default to stay consistent.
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
    
        public FitWindowProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
