/*
 * Declares the string property "marginalia-destination-area" with id 338, starting from the
 * keyword "start". The instance name comes from the static method.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: MarginaliaDestinationAreaProperty
    /// </summary>
    class MarginaliaDestinationAreaProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "marginalia-destination-area";
        }
        
        public override short getId() {
            return 338;
        }
    
        /// <summary>
        /// Passes "start", matching getDefault, so initialisation and the published default agree;
        /// change-bar-placement uses the same starting keyword under a separate literal.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "start");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "start";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public MarginaliaDestinationAreaProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
