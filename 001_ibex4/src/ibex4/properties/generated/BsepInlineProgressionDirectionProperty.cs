/*
 * Declares "bsep-inline-progression-direction" with id 294 on the LengthPercentageInherit base,
 * starting at "0pt". It mirrors the block-progression sibling, which carries id 293.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: BsepInlineProgressionDirectionProperty
    /// </summary>
    class BsepInlineProgressionDirectionProperty : ibex4.properties.bases.LengthPercentageInherit
    {
    
        public static string getPropertyName() {
            return "bsep-inline-progression-direction";
        }
        
        public override short getId() {
            return 294;
        }
    
        /// <summary>
        /// Uses the same "0pt" as getDefault, so initialisation and the static default agree; only
        /// the name and id separate this class from its block-progression sibling.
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
    
        public BsepInlineProgressionDirectionProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
