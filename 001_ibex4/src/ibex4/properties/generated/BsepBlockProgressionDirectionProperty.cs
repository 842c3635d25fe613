/*
 * Declares "bsep-block-progression-direction" with id 293 on the LengthPercentageInherit base,
 * starting at the length "0pt". The static getPropertyName is the single source of the name used
 * by getName.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: BsepBlockProgressionDirectionProperty
    /// </summary>
    class BsepBlockProgressionDirectionProperty : ibex4.properties.bases.LengthPercentageInherit
    {
    
        public static string getPropertyName() {
            return "bsep-block-progression-direction";
        }
        
        public override short getId() {
            return 293;
        }
    
        /// <summary>
        /// Hands setSpecified the same "0pt" text that getDefault returns, so initialisation and
        /// the static default stay in step; any parsing of the length happens in setSpecified.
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
    
        public BsepBlockProgressionDirectionProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
