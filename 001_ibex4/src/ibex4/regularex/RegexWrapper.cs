/*
 * Thin layer over .NET Regex. An instance holds one compiled pattern used for match tests, match
 * extraction and iteration. The static methods split strings, including splitting coordinate lists
 * into tokens.
 */
using System;
using System.Text.RegularExpressions;
using Logger = ibex4.logging.Logger;
namespace ibex4.regularex
{
	class RegexWrapper
	{
		private String _pattern; 
		private Regex _impl;

		public RegexWrapper(String pattern)
		{
			_pattern = pattern;
			_impl = new Regex(pattern);
		}
		public bool getIsMatch(String str)
		{
			return _impl.IsMatch(str);
		}
		/// <summary>
		/// Matches come back as a jagged array with one row per match and one entry per group,
		/// where group 0 is the whole match. For example, (\d+)-(\d+) on "1-2 3-4" gives
		/// [["1-2","1","2"],["3-4","3","4"]]. With no match, a new RegexResult is returned without
		/// its matches being filled in.
		/// </summary>
		public RegexResult execute(String str)
		{
			RegexResult ret = new RegexResult();
			if (!_impl.IsMatch(str))
			{
				return ret;
			}

			MatchCollection mc = _impl.Matches(str);
			if (mc.Count < 1)
			{
				return ret;
			}

			ret.matches = new String[mc.Count][];
			for (int i=0; i<mc.Count; i++)
			{
				Match m=mc[i];
				ret.matches[i] = new String[m.Groups.Count];
				for (int j=0; j<m.Groups.Count; j++)
				{
					ret.matches[i][j] = m.Groups[j].Value;
				}
			}
			return ret;
		}

		/// <summary>
		/// Shared zero-length array, returned when no tokens remain.
		/// </summary>
		private static String[] EMPTY = new String[0];
		/// <summary>
		/// separators is used as a regex pattern, not as a set of literal characters.
		/// </summary>
		public static String[] Split(String str, String separators)
		{
			return Regex.Split(str, separators);
		}

		/// <summary>
		/// Splits on a comma with optional surrounding whitespace, on runs of whitespace, or at the
		/// empty position between a digit and a following minus sign. ExplicitCapture keeps the
		/// groups out of the Split output.
		/// </summary>
		private static Regex coordSplit = new Regex(@"(\s*,\s*)|(\s+)|((?<=[0-9])(?=-))", RegexOptions.ExplicitCapture);
		// \s*,\s*|\s+|(?<=[0-9])(?=-)
		public static String[] getTokens(String str)
		{
			String[] strs = coordSplit.Split(str);
			if (strs == null)
			{
				return EMPTY;
			}
			// Two passes drop empty pieces, such as the one left by leading whitespace. For
			// example, "10,20 30-40" gives 10, 20, 30 and -40.
			int count = 0;
			foreach(String val in strs)
			{
				if (val != null  && val.Length > 0)
				{
					count++;
				}
			}
			if (count == 0)
			{
				return EMPTY;
			}
			String []ret = new String[count];
			int j=0;
			foreach(String val in strs)
			{
				if (val != null  && val.Length > 0)
				{
					ret[j++] = val;
				}
			}
			return ret;
		}

		public RegexMatchIterator getMatchIterator(String str)
		{
			RegexMatchIterator iterator = new RegexMatchIterator(_impl, str);
			return iterator;
		}


		/// <summary>
		/// Same as Split, but goes through a constructed Regex instance.
		/// </summary>
		public static String [] SplitString(String str, String regex_pattern)
		{
			Regex my_regex = new Regex(regex_pattern);
			String []bits = my_regex.Split(str);
   			return bits;
		}
	}
}
