using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> If an image is specified, does it scroll or is it fixed with regard to the viewport <br/>
    /// Valid Element Types : (all)</summary>
    internal class BackgroundAttachmentProperty : StringProperty {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("background-attachment"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 26; }		

        /// <summary> Set the initial value for the Background-attachmentProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // The initial value is scroll. Keep it the same as getDefault.
            setSpecified(rc,  "scroll");
        }

        /// <summary>
        /// Get the default value for the Background-attachmentProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // This must match the value that initialise sets.
            return "scroll";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - BackgroundAttachmentProperty
        /// </summary>
        public BackgroundAttachmentProperty(RenderingContext rc):base(rc) { }
    }
}
