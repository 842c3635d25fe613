using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;

namespace ibex4.layout {
    /// <summary>
    /// Behaviour for PlaceInline
    /// </summary>
    class InlinePlacerBehaviour : PlacerBehaviour {
    }
}
