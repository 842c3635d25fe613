/*
 * Declares the string property "name" with id 335, starting from an empty string. Unlike
 * description, mime-type and page-mode, it does not implement NotParseable.
 */
using System;

namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: NameProperty
    /// </summary>
    class NameProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "name";
        }
        
        public override short getId() {
            return 335;
        }
    
        /// <summary>
        /// Passes the same empty string that getDefault returns, typed through the cast; keep both
        /// in step when changing the default.
        /// </summary>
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
    
        public NameProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
