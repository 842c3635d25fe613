/*
 * Declares "subsample-threshold" with id 333 on the NumberProp base, starting from the text
 * "32000". getName returns the static getPropertyName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: SubsampleThresholdProperty
    /// </summary>
    class SubsampleThresholdProperty : ibex4.properties.bases.NumberProp
    {
    
        public static string getPropertyName() {
            return "subsample-threshold";
        }
        
        public override short getId() {
            return 333;
        }
    
        /// <summary>
        /// Stores "32000", the same text as getDefault; edit both literals together so the
        /// initialised value and the default always match.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "32000");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "32000";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public SubsampleThresholdProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
