/*
 * Declares the string property "page-mode" with id 268, marked NotParseable, whose starting value
 * is an empty string. System provides the String alias.
 */
using System;

namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: PageModeProperty
    /// </summary>
    class PageModeProperty : StringProperty, NotParseable
    {
    
        public static string getPropertyName() {
            return "page-mode";
        }
        
        public override short getId() {
            return 268;
        }
    
        /// <summary>
        /// Uses the same empty, string-typed value that getDefault returns, so initialisation and
        /// the default remain identical.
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
    
        public PageModeProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
