namespace ibex4.svg
{
    internal enum SvgTransformType
    {
        Unknown,

        /**
         * a, b, c, d, e, f
         */
        Matrix,

        /**
         * t
         */
        Translate,

        /**
         * s
         */
        Scale,

        /**
         * angle, center_x, center_y
         */
        Rotate,

        /**
         * angle
         */
        SkewX,

        /**
         * angle
         */
        SkewY
    }
}
