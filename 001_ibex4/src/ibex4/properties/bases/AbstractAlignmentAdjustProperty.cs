/*
 * Alignment-adjust style property whose percentages resolve against the FOCharacter's own font
 * size when the container is an FOCharacter, and against the container's own height otherwise.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.properties.bases;
using ibex4.properties.generated;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    abstract internal class AbstractAlignmentAdjustProperty : StringProperty
	{
		public AbstractAlignmentAdjustProperty(RenderingContext rc) : base(rc)
		{
		}

		override public Len getPercentageOf(ObjectWithAttributes container)
		{
			if (container is formattingobjects.inline.FOCharacter)
			{
				return getPercentageOfFontSizeOfThis(container);
			}
			else
			{
				return getPercentageOfHeightOfThis(container);
			}
		}
	}
}
