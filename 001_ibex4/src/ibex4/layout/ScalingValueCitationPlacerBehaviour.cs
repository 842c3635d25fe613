using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceScalingValueCitation
    /// </summary>
    class ScalingValueCitationPlacerBehaviour : PCDATAPlacerBehaviour {
    }
}
