using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> This property must be applied to absolute position containers, and controls whether the absolutely
    /// positioned content establishes a new absolute positioning child block-progression-dimension and/or inline-progression-dimension.
    /// Valid Element Types : absolute position container</summary>
    internal class AbsolutePositionProperty : Property {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("absolute-position"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 3; }		

        /// <summary> Set the initial value for the AbsolutePositionProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // The initial value is the keyword auto. Keep it the same as getDefault.
            setSpecified(rc,  "auto");
        }

        /// <summary>
        /// Get the default value for the AbsolutePositionProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // This must match the value that initialise sets.
            return "auto";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - AbsolutePositionProperty
        /// </summary>
        public AbsolutePositionProperty(RenderingContext rc):base(rc) { }
    }
}
