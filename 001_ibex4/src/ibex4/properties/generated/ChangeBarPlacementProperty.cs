/*
 * Declares the string property "change-bar-placement" with id 321 and a starting value of "start".
 * getName forwards to the static name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: ChangeBarPlacementProperty
    /// </summary>
    class ChangeBarPlacementProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "change-bar-placement";
        }
        
        public override short getId() {
            return 321;
        }
    
        /// <summary>
        /// Stores "start", the same text that getDefault returns; the two literals must be changed
        /// together to keep initialisation and the default consistent.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "start");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "start";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public ChangeBarPlacementProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
