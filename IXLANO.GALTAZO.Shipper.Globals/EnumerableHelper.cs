using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLANO.GALTAZO.Shipper.Globals
{
	public static class EnumerableHelper
	{
		/// <summary>
		/// Extension method to join a list of strings as Distinct list to a single string
		/// </summary>
		/// <param name="list">The original list of strings</param>
		/// <param name="joinSeparator">The separator used to join strings</param>
		/// <param name="isSplitValuesBeforeJoin">Split individual values first before joining process (for instance if values are in format "aa,bb,cc")</param>
		/// <param name="splitSeparators">Characters that are used as separators when splitting the values, if not specified then joinSeparators is used</param>
		/// <returns>A single string that consists of separate strings concatenated together</returns>
		public static string JoinToStringDistinct(this IEnumerable<string> list, string joinSeparator, bool isSplitValuesBeforeJoin = false, string[] splitSeparators = null)
		{
			List<string> joinList = new List<string>(list);

			// first split possible comma-separated values into individual strings
			if (isSplitValuesBeforeJoin)
			{
				if (splitSeparators == null)
					splitSeparators = new string[] { joinSeparator };

				// When splitting, the split result replaces the joinList copy. With no separators
				// given, values are split on joinSeparator, so "a,b" and "b" become a and b.
				joinList = list.Where(s => s != null).SelectMany(s => s.Split(splitSeparators, System.StringSplitOptions.RemoveEmptyEntries).Select(str => str.Trim())).ToList();
			}

			// Empty entries are removed, the rest are trimmed, and duplicates are dropped
			// case-sensitively, keeping the order of first appearance.
			return string.Join(joinSeparator, joinList.Where(s => !string.IsNullOrEmpty(s)).Select(s => s.Trim()).Distinct());
		}
	}
}
