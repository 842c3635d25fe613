/*
 * SVG "path" node that answers marker queries from a graphics path it builds lazily. The path is
 * built once through PathNodeWriter and cached. The start angle comes from the first two parts
 * that have a final point, and the end angle from the last two, with close-path parts skipped. On
 * every failure the methods log at info level and return 0 or null instead of throwing.
 */
using ibex4.svg.paths;
using ibex4.svg.nodewriters;

namespace ibex4.svg.nodes
{
    internal class PathNode : Node, IMarkerHost
    {
        //--------------------------------------------------------------------------------
        // fields

        private IbexGraphicsPath _graphics_path = null;

        //--------------------------------------------------------------------------------
        // builders

        private void buildGraphicsPath()
        {
            // The path is built with a null rendering context, and it is cached after the first
            // call.
            if (_graphics_path == null) { _graphics_path = new PathNodeWriter().getGraphicsPath(null, this); }
        }

        //--------------------------------------------------------------------------------
        // abstract/implemented methods

        public override string getTypeName() => "path";

        public SvgPoint getMarkerPlacementPoint(renderer.RenderingContext rc, marker_position position)
        {
            buildGraphicsPath();
            // An empty path has no placement point, so null is returned.
            if (_graphics_path.empty()) { return null; }
            return _graphics_path.getMarkerPlacementPoint(position);
        }

        public float getOrientEndAngle()
        {
            buildGraphicsPath();
            // Fewer than two parts cannot give a direction, so the angle falls back to 0.
            if (_graphics_path.size() < 2) { logging.Logger.getLogger().info("getOrientEndAngle failed, path has < 2 points"); return 0f; }

            ibex4.formattingobjects.ExtendedList<GPPart> segments = _graphics_path.getParts();

            IGetFinalPoint first_point = null;
            IGetFinalPoint second_point = null;

            // Walks backwards: the last part with a final point becomes first_point and the one
            // before it becomes second_point. For Move(0,0), Line(10,0), Line(10,10), Close this
            // gives (10,10) and (10,0).
            for (var i = segments.size() - 1; i >= 0; i--)
            {
                var p = segments.getAt(i);
                // Close-path parts are passed over, so the angle comes from the last real segment.
                if (p is GPClosePath) { }
                else if (p is IGetFinalPoint)
                {
                    if (first_point == null) { first_point = (IGetFinalPoint)p; }
                    else { second_point = (IGetFinalPoint)p; break; }
                }
            }

            if (first_point == null || second_point == null)
            { logging.Logger.getLogger().info("getOrientEndAngle failed, could not get 2 points"); return 0f; }

            var a = first_point.getFinalPoint();
            var b = second_point.getFinalPoint();
            if (a == null || b == null) { logging.Logger.getLogger().info("getOrientEndAngle failed, could not get x/y for 2 points"); return 0f; }
            // The earlier point goes first and the end point second, the same order as the
            // start-angle call.
            return getAngleFrom2Points(b, a);
        }

        public float getOrientStartAngle()
        {
            buildGraphicsPath();
            if (_graphics_path.size() < 2) { logging.Logger.getLogger().info("getOrientStartAngle failed, path has < 2 points"); return 0f; }

            var segments = _graphics_path.getParts();

            IGetFinalPoint first_point = null;
            IGetFinalPoint second_point = null;

            // Walks forwards and takes the first two parts with a final point, the move included.
            // For Move(0,0), Line(10,0) that gives a=(0,0) and b=(10,0).
            for (var i = 0; i < segments.size(); i++)
            {
                var p = segments.getAt(i);
                if (p is IGetFinalPoint)
                {
                    if (first_point == null) { first_point = (IGetFinalPoint)p; }
                    else { second_point = (IGetFinalPoint)p; break; }
                }
            }

            if (first_point == null || second_point == null)
            { logging.Logger.getLogger().info("getOrientStartAngle failed, could not get 2 points"); return 0f; }

            var a = first_point.getFinalPoint();
            var b = second_point.getFinalPoint();
            if (a == null || b == null) { logging.Logger.getLogger().info("getOrientStartAngle failed, could not get x/y for 2 points"); return 0f; }
            return getAngleFrom2Points(a, b);
        }

        //--------------------------------------------------------------------------------
        // overridden methods

        public override bool getSupportsTransform() => true;

    }
}
