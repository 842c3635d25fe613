namespace ibex4.interfaces
{
    /// <summary>
    /// When an object needs to find its writer it can do so through this.
    /// </summary>
    interface IPDFWritable
    {
        IPDFWriter getWriter();
    }
}
