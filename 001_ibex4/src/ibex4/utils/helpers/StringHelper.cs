/*
 * Static helpers that wrap common string operations with their own rules for null and empty input.
 * Several accept null and return 0, false, null, a space or the input itself. sub, make_ascii and
 * the case helpers call the framework with no such checks. The private constructor keeps the class
 * from being created.
 */
using System;
using System.Text;

namespace ibex4.utils.helpers {
    /// <summary>
    /// mimics Java's String class.
    /// </summary>
    internal class StringHelper {
        private StringHelper() {
        }

        public static bool empty(string s) {
            return s == null || (s.Length == 0);
        }

        public static bool empty(char[] arry) {
            return arry == null || (arry.Length == 0);
        }

        public static char first_char(string s) {
            if (empty(s)) {
                // A space stands in for the first character of a null or empty string.
                return ' ';
            }
            else {
                return s[0];
            }
        }

        public static string[] Split(string value, char[] seps) {
            // Null input gives a null array rather than an empty one, so callers must check the
            // result.
            if (value == null) {
                return null;
            }

            return value.Split(seps);
        }

        public static string[] Split(string value, char separator) {
            char[] sa = new char[] {separator};
            return Split(value, sa);
        }

        public static int length(string value) {
            if (value == null) {
                return 0;
            }
            return value.Length;
        }

        public static bool isAllSpaces(string str) {
            // Null and empty strings count as all spaces. Only the space character qualifies, so a
            // tab makes the result false.
            if (str == null || (str.Length == 0)) {
                return true;
            }

            for (int i = 0; i < str.Length; i++) {
                if (!(' ' == str[i])) {
                    return false;
                }
            }
            return true;
        }

        public static bool endsWidth(string str, string ending) {
            // A null or empty str gives false before EndsWith is called.
            if (str == null || str.Length == 0) {
                return false;
            }
            return str.EndsWith(ending);
        }

        public static string make(char c) {
            return new string(c, 1);
        }

        public static string make_ascii(Byte[] bytes, int start_offset, int length) {
            // Encoding.ASCII turns each byte above 127 into a question mark.
            return new string(Encoding.ASCII.GetChars(bytes, start_offset, length));
        }

        public static int getUppercaseCharacter(int ch) {
            // Values above 131072 come back unchanged. Others are cased through a one-character
            // string with the current culture, and only its first character is returned.
            if (ch > 131072) {
                return ch;
            }
            string st = new string((char)ch, 1);
            return st.ToUpper()[0];
        }

        public static int getLowercaseCharacter(int ch) {
            if (ch > 131072) {
                return ch;
            }

            string st = new string((char)ch, 1);
            return st.ToLower()[0];
        }

        public static string removeLeading(string str, string leading) {
            // If either is null, just return the input string.
            if (str == null || leading == null) {
                return str;
            }

            // Drops as many leading characters as leading has, whatever they are; "abc" with "x"
            // gives "bc".
            return str.Substring(leading.Length);
        }

        public static string removeTrailing(string str, string trailing) {
            // If either is null, just return the input string.
            if (str == null || trailing == null) {
                return str;
            }

            // A trailing string as long as str or longer gives an empty string. Otherwise its
            // length is cut from the end, so "abc" with "xy" gives "a".
            if (!(trailing.Length < str.Length)) {
                return "";
            }

            return str.Substring(0, str.Length - (trailing.Length));
        }

        public static string sub(string str, int start) {
            return str.Substring(start);
        }

        public static string sub(string str, int start, int len) {
            return str.Substring(start, len);
        }

        public static string removeLast(string str, string tail) {
            // If tail is null, just return the input string.
            if (tail == null) {
                return str;
            }
            return removeLast(str, tail.Length);
        }

        public static string removeLast(string str, int count) {
            // If it's null, just return the input string.
            if (str == null) {
                return str;
            }

            // Removing count or more characters leaves an empty string; "hello" with 2 gives
            // "hel".
            if (!(str.Length > count)) {
                return "";
            }

            return str.Substring(0, str.Length - count);
        }
    }
}
