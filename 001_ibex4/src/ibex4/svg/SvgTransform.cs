/*
 * Turns an SVG transform attribute such as "translate(10 20) rotate(45)" into a single SvgMatrix.
 * make finds each call with a regular expression and builds one transform per call through the
 * private constructor. That constructor reads the function name and the numeric arguments and sets
 * the matrix through the matching set method. make then multiplies the matrices in order. A
 * transform whose matrix was never set counts as the identity.
 */
using System;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.regularex;
using ibex4.utils.helpers;

namespace ibex4.svg
{
    class SvgTransform
    {
        /// <summary>
        /// Null when the function name matched none of the known ones; getMatrix then returns a
        /// fresh identity.
        /// </summary>
        SvgMatrix _matrix;

        public SvgTransform()
        {
            _matrix = new SvgMatrix();
        }

        public SvgTransform(SvgMatrix matrix)
        {
            _matrix = matrix;
        }

        // for list of transforms, we create a list of matrices,
        // then multiply them together, and create a new svgTransform
        // from this matrix
        public static SvgTransform make(string str)
        {
            // Null, empty, or text with no recognisable call all give the identity.
            if (str == null || str.Length == 0)
            {
                return new SvgTransform();
            }
            ExtendedList<Object> prop_list_transform = new ExtendedList<Object>();
            // A match is a run of letters, optional whitespace, then parentheses holding only
            // digits, signs, dots, commas, whitespace and e or E. A call with anything else inside
            // is not matched and so is skipped.
            RegexWrapper regexp = new RegexWrapper("([A-Za-z]+)\\s*\\(([\\-0-9\\.\\,\\seE\\+]+)\\)");

            RegexMatchIterator iter = regexp.getMatchIterator(str);
            while (iter.more())
            {
                prop_list_transform.push_back(new SvgTransform(iter.getValue()));
                iter.next();
            }


            if (prop_list_transform.size() == 0)
            {
                return new SvgTransform();
            }
            SvgTransform first_transform = (SvgTransform)prop_list_transform.getAt(0);
            SvgMatrix transform_matrix = first_transform.getMatrix();
            // The product T1 * T2 * ... * Tn applies Tn to points first, so the rightmost call
            // acts first; "translate(10,0) scale(2)" maps (1, 1) to (12, 2).
            for (int i = 1; i < prop_list_transform.size(); i++)
            {
                first_transform = (SvgTransform)prop_list_transform.getAt(i);
                // Unknown calls have a null matrix and are replaced by the identity here, so they
                // contribute nothing.
                if (first_transform._matrix == null)
                {
                    first_transform._matrix = new SvgMatrix();
                }
                SvgMatrix matrix_to_append = first_transform._matrix;
                transform_matrix = transform_matrix.Multiply(matrix_to_append);
            }

            return new SvgTransform(transform_matrix);
        }


        private SvgTransform(string str)
        {
            string orig = str;
            //read function name between "matrix(" and first ")"
            int start_paren = str.IndexOf("(");
            // The name is the trimmed text before the first '('. The content length str.Length -
            // start_paren - 2 drops that '(' and the final ')', so "scale(2,3)" yields "scale" and
            // "2,3".
            string function_name = StringHelper.sub(str, 0, start_paren).Trim();
            string content = StringHelper.sub(str, start_paren + 1, str.Length - start_paren - 2);
            content = content.Trim();
            string[] arguments = RegexWrapper.getTokens(content);

            int length = arguments.Length;
            // With more than two tokens, a leading empty token is removed so it is not parsed as
            // an argument.
            if (arguments.Length > 2)
            {
                String token = arguments[0];
                if (token.Length == 0)
                {
                    //remove first blank string
                    String[] temp = new string[arguments.Length - 1];
                    Array.Copy(arguments, 1, temp, 0, temp.Length);
                    arguments = temp;
                    length--;
                }
            }
            // Only six arguments are parsed. factors is sized by the full count, so entries past
            // the sixth stay 0, while length still counts every argument for the checks below.
            int max_nr_args = 6;
            float[] factors = new float[length];
            for (int i = 0; i < length && i < max_nr_args; i++)
            {
                float val = SvgRect.parseToFloat(arguments[i]);
                factors[i] = val;
            }
            // Names are compared case-sensitively. One translate argument means ty = 0, one scale
            // argument scales both axes alike, and a wrong argument count throws.
            if ("translate".Equals(function_name))
            {
                switch (length)
                {
                    case 1:
                        {
                            setTranslate(factors[0], 0f);
                            break;
                        }
                    case 2:
                        {
                            setTranslate(factors[0], factors[1]);
                            break;
                        }
                    default:
                        {
                            throw new IbexSvgException("Wrong number of arguments in translate transform [" + orig + "]");
                        }
                }
            }
            if ("rotate".Equals(function_name))
            {
                switch (length)
                {
                    case 1:
                        {
                            setRotate(factors[0]);
                            break;
                        }
                    case 3:
                        {
                            setRotate(factors[0], factors[1], factors[2]);
                            break;
                        }
                    default:
                        {
                            throw new IbexSvgException("Wrong number of arguments in rotate transform");
                        }
                }
            }
            if ("scale".Equals(function_name))
            {
                switch (length)
                {
                    case 1:
                        {
                            setScale(factors[0], factors[0]);
                            break;
                        }
                    case 2:
                        {
                            setScale(factors[0], factors[1]);
                            break;
                        }
                    default:
                        {
                            throw new IbexSvgException("Wrong number of arguments in scale transform");
                        }
                }
            }
            if ("skewX".Equals(function_name))
            {
                if (length != 1)
                {
                    throw new IbexSvgException("Wrong number of arguments in skewX transform");
                }
                setSkewX(factors[0]);
            }
            if ("skewY".Equals(function_name))
            {
                if (length != 1)
                {
                    throw new IbexSvgException("Wrong number of arguments in skewY transform");
                }
                setSkewY(factors[0]);
            }
            if ("matrix".Equals(function_name))
            {
                // Arguments past the sixth are accepted but ignored.
                if (length < 6)
                {
                    throw new IbexSvgException("Wrong number of arguments in matrix transform");
                }
                setMatrix(new SvgMatrix(factors[0], factors[1], factors[2], factors[3], factors[4], factors[5]));
            }
        }

        public SvgMatrix getMatrix()
        {
            if (_matrix == null)
            {
                return new SvgMatrix();
            }
            return _matrix;
        }

        public void setMatrix(SvgMatrix matrix)
        {
            _matrix = matrix;
        }

        public void setTranslate(float tx, float ty)
        {
            _matrix = new SvgMatrix().translate(tx, ty);
        }

        public void setScale(float sx, float sy)
        {
            _matrix = new SvgMatrix().scaleNonUniform(sx, sy);
        }

        public void setRotate(float angle)
        {
            _matrix = new SvgMatrix().rotate(angle);
        }

        public void setRotate(float angle, float cx, float cy)
        {
            // Builds T(cx, cy) * R * T(-cx, -cy), so the centre is moved to the origin, rotated
            // and moved back, and stays fixed. For example, rotate(90, 10, 10) sends (11, 10) to
            // about (10, 11).
            _matrix = new SvgMatrix().translate(cx, cy).rotate(angle).translate(-cx, -cy);
        }

        public void setSkewX(float angle)
        {
            _matrix = new SvgMatrix().SkewX(angle);
        }

        public void setSkewY(float angle)
        {
            _matrix = new SvgMatrix().SkewY(angle);
        }
    }
}
