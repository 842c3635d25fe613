/*
 * Declares the string property "xmp-update-creation-date" with id 324, starting as the text
 * "true". It is one of three xmp-update properties, with ids 324 to 326.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: XmpUpdateCreationDateProperty
    /// </summary>
    class XmpUpdateCreationDateProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "xmp-update-creation-date";
        }
        
        public override short getId() {
            return 324;
        }
    
        /// <summary>
        /// Sets "true", identical to getDefault; all three xmp-update classes start at "true", so
        /// changing one alone makes them differ.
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
    
        public XmpUpdateCreationDateProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
