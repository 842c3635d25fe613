using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> <p>(CSS2, XSLFO2) Specifies the ID, unique within the document <br/>
    /// Valid Element Types : (all)</p></summary>
    internal class IdProperty : StringProperty {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("id"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 217; }		

        /// <summary> Set the initial value for the IdProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // The starting value is the literal text "#id", passed through setSpecified like any
            // other value. It must stay equal to the string getDefault returns.
            setSpecified(rc,  "#id");
        }

        /// <summary>
        /// Get the default value for the IdProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // No value is read from rc. Every caller gets the same constant, so editing it here
            // without editing initialise makes the reported default differ from the starting
            // value.
            return "#id";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - IdProperty
        /// </summary>
        public IdProperty(RenderingContext rc):base(rc) { }
    }
}
