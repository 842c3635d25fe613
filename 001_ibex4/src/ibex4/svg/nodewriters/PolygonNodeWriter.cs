/*
 * Polyline writer variant whose paths are closed, used for polygons.
 */
namespace ibex4.svg.nodewriters
{
    internal class PolygonNodeWriter : PolylineNodeWriter
    {
        protected override bool getClosePath() => true;
    }
}
