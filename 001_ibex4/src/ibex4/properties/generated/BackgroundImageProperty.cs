using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> Specifies the background image to be used for every background-container <br/>
    /// NOTE : Inheritance is different for this property. Either the property must be set on the node or else
    /// the property must be added to the background-image mapping. The mapping is in StyleConstants.BACKGROUND_IMAGE_METHODS. <br/>
    /// Valid Element Types : background-container</summary>
    internal class BackgroundImageProperty : UriNoneInherit {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("background-image"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 28; }		

        /// <summary> Set the initial value for the Background-imageProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // The initial value is the keyword none, which goes through the UriNoneInherit
            // parsing. Keep it the same as getDefault.
            setSpecified(rc,  "none");
        }

        /// <summary>
        /// Get the default value for the Background-imageProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // This must match the value that initialise sets.
            return "none";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - BackgroundImageProperty
        /// </summary>
        public BackgroundImageProperty(RenderingContext rc):base(rc) { }
    }
}
