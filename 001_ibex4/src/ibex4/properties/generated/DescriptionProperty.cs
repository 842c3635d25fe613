/*
 * Declares the string property "description" with id 271, also marked with the NotParseable
 * interface. Its starting value is an empty string, and System supplies the String alias used in
 * initialise.
 */
using System;

namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: DescriptionProperty
    /// </summary>
    class DescriptionProperty : StringProperty, NotParseable
    {
    
        public static string getPropertyName() {
            return "description";
        }
        
        public override short getId() {
            return 271;
        }
    
        /// <summary>
        /// The cast only keeps the argument typed as string; getDefault returns the same empty
        /// text, so the two stay consistent.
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
    
        public DescriptionProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
