using ibex4.logical;

namespace ibex4.pathcomponents
{
    abstract class PathComponent
    {
        /// <summary>
        /// Replays one recorded instruction against the rendering context and the shared text
        /// state.
        /// </summary>
        public abstract void execute(renderer.RenderingContext rc, PointPath path, 
            destinations.pdf.TextState ts);

        public virtual void skipParams(PointPath path)
        {
        }

    }
}
