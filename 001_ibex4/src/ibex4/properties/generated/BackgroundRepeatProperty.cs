using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> How a background image is repeated across the canvas on a generatedplate <br/>
    /// Valid Element Types : background-container</summary>
    internal class BackgroundRepeatProperty : StringProperty {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("background-repeat"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 29; }		

        /// <summary> Set the initial value for the Background-repeatProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // The initial value is repeat. Keep it the same as getDefault.
            setSpecified(rc,  "repeat");
        }

        /// <summary>
        /// Get the default value for the Background-repeatProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // This must match the value that initialise sets.
            return "repeat";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - BackgroundRepeatProperty
        /// </summary>
        public BackgroundRepeatProperty(RenderingContext rc):base(rc) { }
    }
}
