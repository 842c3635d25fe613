using System;

namespace ibex4.properties.generated {
    using ibex4.renderer.properties;
    using ibex4.renderer;
    using ibex4.interfaces;
    using ibex4.renderer.selector;

    /// <summary>
    /// Property: DescriptionProperty
    /// </summary>
    class DescriptionProperty : ibex4.properties.bases.StringProperty, NotParseable
    {
    
        public static string getPropertyName() {
            return "description";
        }
        
        public override short getId() {
            return 271;
        }
    
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, ("" as String));
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return ("" as string);
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public DescriptionProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
