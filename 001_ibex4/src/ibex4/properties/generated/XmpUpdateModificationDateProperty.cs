/*
 * Declares the string property "xmp-update-modification-date" with id 325 and a starting value of
 * "true". getName forwards to the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: XmpUpdateModificationDateProperty
    /// </summary>
    class XmpUpdateModificationDateProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "xmp-update-modification-date";
        }
        
        public override short getId() {
            return 325;
        }
    
        /// <summary>
        /// Stores the same "true" that getDefault returns; the two literals must be edited together
        /// to keep the initialised value equal to the default.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "true");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "true";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public XmpUpdateModificationDateProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
