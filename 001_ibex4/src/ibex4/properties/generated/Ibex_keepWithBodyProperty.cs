/*
 * Declares "ibex:keep-with-body" with id 317 directly on the Property base, starting from the
 * keyword "auto". getName returns the static prefixed name.
 */
namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: Ibex_keepWithBodyProperty
    /// </summary>
    class Ibex_keepWithBodyProperty : Property
    {
    
        public static string getPropertyName() {
            return "ibex:keep-with-body";
        }
        
        public override short getId() {
            return 317;
        }
    
        /// <summary>
        /// Passes "auto", matching getDefault; since Property is the base rather than a typed
        /// subclass, the value is stored exactly as it is given to setSpecified.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, "auto");
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return "auto";
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public Ibex_keepWithBodyProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
