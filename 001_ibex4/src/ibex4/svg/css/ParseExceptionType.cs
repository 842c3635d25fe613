/*
 * Grades a parse problem as either a warning or an error.
 */
namespace ibex4.svg.css
{
    public enum ParseExceptionType
    {
        Warning, Error
    }
}
