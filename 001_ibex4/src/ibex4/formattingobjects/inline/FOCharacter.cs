using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
    /// <summary>
    /// This helps parsing input (see Tag_character).
    /// </summary>
    internal class FOCharacter : PCDATA
    {
        /// <summary>
        /// Adds no behaviour beyond PCDATA; it only passes the context to the base.
        /// </summary>
        public FOCharacter(RenderingContext rc) : base(rc) { }
    }
}
