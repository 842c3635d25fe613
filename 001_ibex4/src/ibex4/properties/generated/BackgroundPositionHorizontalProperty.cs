using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> Specifies the initial horizontal position of a background image <br/>
    /// Valid Element Types : background-container</summary>
    internal class BackgroundPositionHorizontalProperty : BackgroundPositionHorizontal {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("background-position-horizontal"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 30; }		

        /// <summary> Set the initial value for the Background-position-horizontalProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // A percentage here refers to width, per the constructor. 0% is an offset of zero
            // whatever the width, for example 0% of 400pt is 0pt.
            setSpecified(rc,  "0%");
        }

        /// <summary>
        /// Get the default value for the Background-position-horizontalProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // This must match the value that initialise sets.
            return "0%";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - BackgroundPositionHorizontalProperty
        /// </summary>
        public BackgroundPositionHorizontalProperty(RenderingContext rc):base(rc, ePercentRefersTo.width) { }
    }
}
