/*
 * Declares the string property "change-bar-class" with id 318, whose starting value is null rather
 * than any text. The using System directive provides the String alias used in initialise.
 */
using System;

namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: ChangeBarClassProperty
    /// </summary>
    class ChangeBarClassProperty : StringProperty
    {
    
        public static string getPropertyName() {
            return "change-bar-class";
        }
        
        public override short getId() {
            return 318;
        }
    
        /// <summary>
        /// (null as String) gives the null literal a string type for this call; getDefault returns
        /// a typed null too, so code reading either value must cope with null.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, (null as String));
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return (null as string);
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public ChangeBarClassProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
