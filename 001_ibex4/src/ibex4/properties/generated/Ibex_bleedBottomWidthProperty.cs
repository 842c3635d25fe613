/*
 * Declares "ibex:bleed-bottom-width", whose name carries a colon prefix, with id 302 on the
 * LengthPercentageInherit base. It is also marked NotParseable and starts at "0pt".
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_bleedBottomWidthProperty
    /// </summary>
    class Ibex_bleedBottomWidthProperty : ibex4.properties.bases.LengthPercentageInherit, NotParseable
    {
    
        public static string getPropertyName() {
            return "ibex:bleed-bottom-width";
        }
        
        public override short getId() {
            return 302;
        }
    
        /// <summary>
        /// Passes the same "0pt" that getDefault returns; the bleed-top sibling (id 300) uses the
        /// same value, so changing one side alone makes them differ.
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
    
        public Ibex_bleedBottomWidthProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
