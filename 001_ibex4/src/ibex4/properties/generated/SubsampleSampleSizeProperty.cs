/*
 * Declares "subsample-sample-size" with id 334 on the NumberProp base, starting from the text "1".
 * It sits beside subsample-threshold, which has id 333.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: SubsampleSampleSizeProperty
    /// </summary>
    class SubsampleSampleSizeProperty : ibex4.properties.bases.NumberProp
    {
    
        public static string getPropertyName() {
            return "subsample-sample-size";
        }
        
        public override short getId() {
            return 334;
        }
    
        /// <summary>
        /// Passes "1" as a string, exactly as getDefault returns it; converting the text to a
        /// number is left to setSpecified and the NumberProp base.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "1");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "1";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public SubsampleSampleSizeProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
