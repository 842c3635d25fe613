/*
 * Compound border-separation property made of separate block-direction and inline-direction
 * subproperties. get returns one of them by id and throws an IbexException naming the property for
 * any other id. Setting the compound copies the same string into both parts, so "2pt" sets both
 * directions to 2pt. The compound's own base value is not set.
 */
using System;

using ibex4.constants;
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.properties.generated;

namespace ibex4.properties.compound
{
	abstract internal class BorderSeparationCompoundProperty : Property
	{
		private Property _blockDirection;
		private Property _inlineDirection;
		
		public BorderSeparationCompoundProperty(RenderingContext rc) : base(rc)
		{
			_blockDirection = new BsepBlockProgressionDirectionProperty(rc);
			_inlineDirection = new BsepInlineProgressionDirectionProperty(rc);
			_type = ePropertyType.border_separation_compound;
		}
	
		override public Property get(short id)
		{
			switch (id)
			{
				case Ids.bsepBlock:
					return _blockDirection;
				case Ids.bsepInline:
					return _inlineDirection;
				default:
					throw new IbexException("No attribute is called '" + getName() + "." + Ids.names[id]);
			}
		}
		
		override public void setSpecified(RenderingContext rc, String s)
		{
			_blockDirection.setSpecified(rc, s);
			_inlineDirection.setSpecified(rc, s);			
		}
	}
}
