/*
 * Holds script text in a StringBuilder that starts empty.
 */
using ibex4.utils;
using System.Text;

namespace ibex4.xml
{
    class JavascriptCodeBlock
    {
        public StringBuilder code = new StringBuilder();
    }
}
