/*
 * Empty base shared by point parts, curves and arcs.
 */
namespace ibex4.svg.paths
{
    internal abstract class GPPoint : GPPart { }
}
