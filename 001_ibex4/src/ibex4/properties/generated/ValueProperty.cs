/*
 * Declares the string property "value" with id 336, starting from an empty string, and does not
 * implement NotParseable. System supplies the String alias for the cast.
 */
using System;

namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: ValueProperty
    /// </summary>
    class ValueProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "value";
        }
        
        public override short getId() {
            return 336;
        }
    
        /// <summary>
        /// Passes the same empty, string-typed value that getDefault returns, so a new instance and
        /// the static default are identical.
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
    
        public ValueProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
