/*
 * Declares "ibex:radius-bottom-right" with id 316 on the Length base, starting at "0pt". Only its
 * name and id set it apart from the other corner-radius classes.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_radiusBottomRightProperty
    /// </summary>
    class Ibex_radiusBottomRightProperty : ibex4.properties.bases.Length
    {
    
        public static string getPropertyName() {
            return "ibex:radius-bottom-right";
        }
        
        public override short getId() {
            return 316;
        }
    
        /// <summary>
        /// Uses the same "0pt" that getDefault returns; changing one literal without the other
        /// would make a new instance disagree with the static default.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "0pt");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "0pt";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public Ibex_radiusBottomRightProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
