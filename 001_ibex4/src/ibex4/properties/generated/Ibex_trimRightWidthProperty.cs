/*
 * Declares "ibex:trim-right-width" with id 308 on the LengthPercentageInherit base, also marked
 * NotParseable and starting at "0pt". getName returns the static name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_trimRightWidthProperty
    /// </summary>
    class Ibex_trimRightWidthProperty : ibex4.properties.bases.LengthPercentageInherit, NotParseable
    {
    
        public static string getPropertyName() {
            return "ibex:trim-right-width";
        }
        
        public override short getId() {
            return 308;
        }
    
        /// <summary>
        /// Sets the same "0pt" that getDefault returns, so initialisation and the published default
        /// agree; keep both literals in step when editing.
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
    
        public Ibex_trimRightWidthProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
