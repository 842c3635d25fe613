/*
 * Declares the string property "xmp-update-producer" with id 326, starting from the text "true".
 * The instance name is taken from the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: XmpUpdateProducerProperty
    /// </summary>
    class XmpUpdateProducerProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "xmp-update-producer";
        }
        
        public override short getId() {
            return 326;
        }
    
        /// <summary>
        /// Passes "true", matching getDefault, so initialisation and the published default agree;
        /// keep both literals in step when changing this default.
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
    
        public XmpUpdateProducerProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
