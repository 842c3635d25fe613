/*
 * Declares "ibex:bleed-top-width" with id 300 on the LengthPercentageInherit base, marked
 * NotParseable and starting at "0pt". Apart from its name and id, it matches the bleed-bottom
 * class.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_bleedTopWidthProperty
    /// </summary>
    class Ibex_bleedTopWidthProperty : ibex4.properties.bases.LengthPercentageInherit, NotParseable
    {
    
        public static string getPropertyName() {
            return "ibex:bleed-top-width";
        }
        
        public override short getId() {
            return 300;
        }
    
        /// <summary>
        /// Stores "0pt", identical to getDefault, so initialisation and the default agree; keep
        /// both literals equal when changing it.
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
    
        public Ibex_bleedTopWidthProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
