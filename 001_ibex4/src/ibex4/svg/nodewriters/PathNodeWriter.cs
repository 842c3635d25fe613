/*
 * Turns an SVG path's "d" attribute into an IbexGraphicsPath. The fill rule is copied first. The
 * string is then split before each command letter, and each segment's first character picks a
 * handler that feeds PathPart's parsed argument groups to the matching builder call, in order.
 * Letter case chooses relative or absolute. The previous command letter is carried along for
 * smooth cubic curves, and the next segment's letter and numbers are read ahead for close-path.
 */
using System;
using System.Collections.Generic;
using ibex4.svg.paths;
using ibex4.regularex;
using ibex4.svg.nodes;
using ibex4.utils.helpers;
using ibex4.renderer;

namespace ibex4.svg.nodewriters
{
    internal class PathNodeWriter : NodeWriter
    {
        /// <summary>
        /// Drops the command letter, then splits the rest into number tokens by hand and parses
        /// each with SvgRect.parseToFloat. Whitespace or commas end a token, a '-' starts a new
        /// token, and a second '.' starts a new one. For example "l10-5.5.5" yields 10, -5.5 and
        /// .5. An empty or comma-only segment gives an empty array.
        /// </summary>
        private float[] getCoords(string segment)
        {
            var result = new float[0];
            segment = StringHelper.sub(segment, 1).Trim();
            // Outer commas are stripped so "L,10,20," does not open with an empty token.
            if (segment.Length > 0)
            {
                segment = segment.Trim(',');
                if (segment.Length > 0)
                {
                    var temp_list = new List<string>();
                    string temp = "";
                    foreach (char c in segment)
                    {
                        if (char.IsWhiteSpace(c) || c == ',') { if (temp.Length > 0) { temp_list.Add(temp); temp = ""; } }
                        else if (c >= '0' && c <= '9') { temp += c; }
                        else if (c == '-')
                        {
                            // A minus sign straight after 'e' belongs to an exponent, so "1e-3"
                            // stays one token.
                            if (temp.Length > 0 && temp[temp.Length - 1] == 'e')
                            {
                                temp += c;
                            }
                            else { if (temp.Length > 0) { temp_list.Add(temp); } temp = "-"; }
                        }
                        else if (c == '.')
                        {
                            // A number holds one decimal point, so ".5.5" splits into ".5" and
                            // ".5".
                            if (temp.IndexOf('.') == -1) { temp += c; }
                            else { if (temp.Length > 0) { temp_list.Add(temp); } temp = "."; }
                        }
                        else if (c == 'e') { temp += c; }
                        else { temp += c; }
                    }

                    if (temp.Length > 0)
                    {
                        temp_list.Add(temp);
                    }

                    result = new float[temp_list.Count];
                    int index = 0;
                    foreach (var s in temp_list) { result[index] = SvgRect.parseToFloat(s); index++; }
                }
            }

            return result;
        }

        public override IbexGraphicsPath getGraphicsPath(RenderingContext rc, Node node)
        {
            var result = new IbexGraphicsPath();

            // Only the exact values nonzero and evenodd are passed on. Anything else, including
            // the fallback used when the attribute is absent, leaves the path's own fill rule in
            // place.
            string fill_rule = node.getString("fill-rule", "non-zero");
            if (fill_rule == "nonzero" || fill_rule == "evenodd")
            { result.setFillRule(fill_rule); }

            String path_list = node.getString("d");
            // With no "d" data the result is an empty path that still carries any fill rule set
            // above.
            if (path_list == null || path_list.Length == 0) { return result; }

            // The zero-width split falls before every letter except E and e, so exponents stay
            // inside numbers. "M0 0L10 0z" becomes "M0 0", "L10 0" and "z"; empty pieces are
            // skipped below.
            String[] path_strings = RegexWrapper.SplitString(path_list, "(?=[A-DF-Za-df-z])");

            // A space stands for "no previous command" on the first segment.
            char last_command = ' ';                                                                                                // voorkomt null...

            for (int i = 0; i < path_strings.Length; i++)
            {
                var segment = path_strings[i];
                if (segment.Length < 1) { continue; }
                segment = segment.Trim();
                if (segment.Length == 0) { continue; }
                char command = segment[0];
                // ******************************************************** segment data
                var this_coords = getCoords(segment);
                int this_coord_length = this_coords.Length;
                // ******************************************************** next_command data
                string next_segment = ""; char next_command = ' '; float[] next_coords = null; int next_coords_length = 0;
                // The look-ahead values are only passed to closePath; the last segment gets ' '
                // and null.
                if (i + 1 < path_strings.Length)
                {
                    next_segment = path_strings[i + 1];
                    if (!(next_segment.Length < 1))
                    {
                        next_segment = next_segment.Trim();
                        if (next_segment.Length > 0)
                        {
                            next_command = next_segment[0];
                            next_coords = getCoords(next_segment);
                            next_coords_length = next_coords.Length;
                        }
                    }
                }
                // ********************************************************
                PathPart path_part = new PathPart { args = segment, command = command };
                switch (command)
                {
                    case 'M':
                    case 'm':
                        {
                            // The first coordinate pair is a move, and every later pair in the
                            // same segment becomes a line.
                            var commands = path_part.ParseM();
                            if (commands.Count > 0)
                            {
                                MoveType mt = MoveType.Absolute;
                                if (command == 'M') { mt = MoveType.Absolute; }
                                else
                                {
                                    if (command == 'm')
                                    {
                                        // A lowercase m opening the path has no current point to
                                        // be relative to, so its move is absolute.
                                        if (i == 0) { mt = MoveType.Absolute; }
                                        else { mt = MoveType.Relative; }
                                    }
                                }

                                var args = commands[0];

                                if (command == 'M')
                                    result.moveTo(args.x, args.y, mt);
                                else
                                    result.moveTo(args.x, args.y, mt);

                                // After that opening move, the remaining pairs of a lowercase m
                                // are relative. So "m10 10 5 0" moves to (10,10) and then draws a
                                // line by (5,0).
                                if (i == 0 && command == 'm')
                                    mt = MoveType.Relative;

                                for (int arg_index = 1; arg_index < commands.Count; ++arg_index)
                                {
                                    args = commands[arg_index];
                                    result.lineTo(args.x, args.y, mt);
                                }
                            }
                        }
                        break;

                    case 'A':
                    case 'a':
                        {
                            // Each argument group becomes one arc, following SVG arc parameters.
                            var commands = path_part.ParseA();
                            foreach (var args in commands)
                            {
                                if (command == 'A')
                                {
                                    result.ellipticArc(
                                            args.x
                                        , args.y
                                        , args.rx
                                        , args.ry
                                        , args.xAxisRotation
                                        , args.largeArcFlag
                                        , args.sweepFlag
                                    );
                                }
                                else
                                {
                                    // The extra true argument marks the lowercase form as
                                    // relative.
                                    result.ellipticArc(
                                            args.x
                                        , args.y
                                        , args.rx
                                        , args.ry
                                        , args.xAxisRotation
                                        , args.largeArcFlag
                                        , args.sweepFlag
                                        , true
                                    );
                                }
                            }
                        }
                        break;
                    case 'C':
                    case 'c':
                        {
                            var commands = path_part.ParseC();
                            // Every parsed group adds one cubic segment, all sharing the segment's
                            // relative flag.
                            bool relative = command == 'c';
                            foreach (var args in commands)
                            {
                                result.curveToCubic(
                                     args.end
                                    , args.control1
                                    , args.control2
                                    , relative);
                            }
                        }
                        break;

                    case 'L':
                    case 'l':
                        {
                            var commands = path_part.ParseL();
                            // Each group is one line, relative for lowercase l.
                            MoveType movetype = command == 'l' ? MoveType.Relative : MoveType.Absolute;
                            foreach (var args in commands)
                            {
                                result.lineTo(args.start, args.end, movetype);
                            }
                        }
                        break;
                    case 'H':
                    case 'h':
                        {
                            var commands = path_part.ParseH();
                            bool relative = command == 'h';
                            foreach (var args in commands)
                            {
                                result.lineToHorizontal(args.end, relative);
                            }
                        }
                        break;

                    case 'V':
                    case 'v':
                        {
                            // Vertical commands are parsed with ParseH, as both take one number
                            // per step; end is used as the target.
                            var commands = path_part.ParseH();
                            bool relative = command == 'v';
                            foreach (var args in commands)
                            {
                                result.lineToVertical(args.end, relative);
                            }
                        }
                        break;

                    case 'S':
                    case 's':
                        {
                            var commands = path_part.ParseS();
                            bool relative = command == 's';
                            foreach (var args in commands)
                            {
                                // The previous segment's letter goes to the builder so it can
                                // handle the reflected control point. Every group in one segment
                                // sees the same previous letter.
                                result.curveToCubicSmooth(args.x, args.y, args.control2.x, args.control2.y, relative, last_command);
                            }
                        }
                        break;

                    case 'Q':
                    case 'q':
                        {
                            var commands = path_part.ParseQ();
                            bool relative = command == 'q';
                            foreach (var args in commands)
                            {
                                result.curveToQuadratic(args.end, args.control, relative);
                            }
                        }
                        break;

                    case 'T':
                    case 't':
                        {
                            var commands = path_part.ParseT();
                            bool relative = command == 't';
                            foreach (var args in commands)
                            {
                                // Only the end point is passed, with no previous letter.
                                result.curveToQuadraticSmooth(args.end.x, args.end.y, relative);
                            }
                        }
                        break;

                    case 'Z':
                    case 'z':
                        // Hands over the following segment's letter and numbers, or ' ' and null
                        // when this is the last segment.
                        result.closePath(next_command, next_coords, next_coords_length);
                        break;

                    default:
                        // An unknown letter is logged and skipped, and parsing goes on with the
                        // next segment.
                        logging.Logger.getLogger().info("svg: Unknown path command \"" + command + "\"");
                        break;
                }

                // Set after every segment, unknown letters included.
                last_command = command;
            }


            return result;
        }
    }
}
