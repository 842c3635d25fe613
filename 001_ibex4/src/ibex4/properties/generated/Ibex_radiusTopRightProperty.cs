/*
 * Declares "ibex:radius-top-right" with id 314 on the Length base, with "0pt" as both its initial
 * and default value. The name text lives only in getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_radiusTopRightProperty
    /// </summary>
    class Ibex_radiusTopRightProperty : ibex4.properties.bases.Length
    {
    
        public static string getPropertyName() {
            return "ibex:radius-top-right";
        }
        
        public override short getId() {
            return 314;
        }
    
        /// <summary>
        /// Stores the same "0pt" that getDefault returns, so a fresh instance matches the static
        /// default until its specified value is changed.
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
    
        public Ibex_radiusTopRightProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
