using System;
using System.Linq;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> Specifies the positioning based on an offset from the containing block-area edge <br/>
    /// Valid Element Types : fo:block-container fo:absolute-position-container</summary>
    internal class TopProperty : LengthPercentageAutoInherit {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("top"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 4; }		

        /// <summary> Set the initial value for the TopProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // The initial value must match the string getDefault returns. Percentages for top
            // resolve against height, as passed to the base in the constructor.
            setSpecified(rc,  "auto");
        }

        /// <summary>
        /// Get the default value for the TopProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // Static, so a default can be read without building a property. Keep it equal to the
            // value initialise sets.
            return "auto";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - TopProperty
        /// </summary>
        public TopProperty(RenderingContext rc):base(rc, ePercentRefersTo.height) { }
    }
}
