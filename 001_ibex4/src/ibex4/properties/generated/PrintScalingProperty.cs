/*
 * Declares the string property "print-scaling" with id 269, marked NotParseable, starting from the
 * keyword "none". getName forwards to the static getPropertyName.
 */
using System;

namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: PrintScalingProperty
    /// </summary>
    class PrintScalingProperty : StringProperty, NotParseable
    {
    
        public static string getPropertyName() {
            return "print-scaling";
        }
        
        public override short getId() {
            return 269;
        }
    
        /// <summary>
        /// The as String cast on a literal changes nothing at run time; "none" here must match the
        /// "none" returned by getDefault.
        /// </summary>
        public override void initialise(RenderingContext rc) {
            setSpecified(rc, ("none" as String));
        }
    
        public static string getDefault(RenderingContext rc) 
        {
            return ("none" as string);
        }        
        
        public override string getName() {
            return getPropertyName();
        }
    
        public PrintScalingProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
