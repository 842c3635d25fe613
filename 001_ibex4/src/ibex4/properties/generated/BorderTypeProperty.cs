/*
 * Declares the string property "border-type" with id 337, starting from the keyword "default".
 * getName forwards to the static getPropertyName so static and instance lookups agree.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: BorderTypeProperty
    /// </summary>
    class BorderTypeProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "border-type";
        }
        
        public override short getId() {
            return 337;
        }
    
        /// <summary>
        /// Passes the "default" literal that getDefault also returns; the two must stay equal or a
        /// new instance would disagree with the reported default.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "default");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "default";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public BorderTypeProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
