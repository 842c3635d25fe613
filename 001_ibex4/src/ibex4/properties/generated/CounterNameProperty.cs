/*
 * Declares "counter-name" with id 275 directly on the Property base, not on a typed subclass,
 * starting from the text "false". getName forwards to the static name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: CounterNameProperty
    /// </summary>
    class CounterNameProperty : Property
    {
    
        public static string getPropertyName() {
            return "counter-name";
        }
        
        public override short getId() {
            return 275;
        }
    
        /// <summary>
        /// Stores the same "false" that getDefault returns, so initialisation and the reported
        /// default agree; both literals must be edited together.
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
    
        public CounterNameProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
