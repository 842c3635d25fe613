using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary>
    /// Holds id 1 and the name source-document. Unlike the speak properties, it overrides
    /// initialise and offers a static default.
    /// </summary>
    internal class SourceDocumentProperty : Property {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("source-document"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 1; }		

        /// <summary> Set the initial value for the Source-documentProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // Starts as "none". getDefault returns the same literal, so edit both together.
            setSpecified(rc,  "none");
        }

        /// <summary>
        /// Get the default value for the Source-documentProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // Must match the value set in initialise, or the default reported to callers would
            // differ from the initial value.
            return "none";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - SourceDocumentProperty
        /// </summary>
        public SourceDocumentProperty(RenderingContext rc):base(rc) { }
    }
}
