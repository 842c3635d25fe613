/*
 * Declares the string property "mime-type" with id 272, marked NotParseable, with an empty string
 * as its starting value. System supplies the String alias used in the cast.
 */
using System;

namespace ibex4.properties.generated {
    using ibex4.renderer;
    using ibex4.interfaces;

    /// <summary>
    /// Property: MimeTypeProperty
    /// </summary>
    class MimeTypeProperty : StringProperty, NotParseable
    {
    
        public static string getPropertyName() {
            return "mime-type";
        }
        
        public override short getId() {
            return 272;
        }
    
        /// <summary>
        /// The cast only keeps the argument string-typed; getDefault returns the same empty text,
        /// so initialisation and the default stay aligned.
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
    
        public MimeTypeProperty(RenderingContext rc) 
            : base(rc)
        {
        }
    }
}
