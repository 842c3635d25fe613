/*
 * Declares "ibex:trim-top-width" with id 305 on the LengthPercentageInherit base, marked
 * NotParseable, with a starting value of "0pt". Apart from name and id, it matches the other
 * trim-width classes.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_trimTopWidthProperty
    /// </summary>
    class Ibex_trimTopWidthProperty : ibex4.properties.bases.LengthPercentageInherit, NotParseable
    {
    
        public static string getPropertyName() {
            return "ibex:trim-top-width";
        }
        
        public override short getId() {
            return 305;
        }
    
        /// <summary>
        /// Uses "0pt" exactly as getDefault does, so a freshly initialised instance and the static
        /// default report the same length.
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
    
        public Ibex_trimTopWidthProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
