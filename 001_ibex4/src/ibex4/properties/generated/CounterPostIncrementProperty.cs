/*
 * Declares "counter-post-increment" with id 276 on the plain Property base, starting from "false".
 * It sits next to counter-pre-increment, which uses id 277.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: CounterPostIncrementProperty
    /// </summary>
    class CounterPostIncrementProperty : Property
    {
    
        public static string getPropertyName() {
            return "counter-post-increment";
        }
        
        public override short getId() {
            return 276;
        }
    
        /// <summary>
        /// Uses the same "false" literal as getDefault; a change to one without the other would
        /// make a new instance differ from the static default.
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
    
        public CounterPostIncrementProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
