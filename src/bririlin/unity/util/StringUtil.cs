/*
 * Wraps .NET string padding, replace and split.
 */
using System;

namespace bririlin.unity.util {

	public class StringUtil {

		public static string FormatString(string s, int width, char pad) {
			// Pads on the left, so ("7", 3, '0') gives "007".
			return s.PadLeft(width, pad);
		}

		public static string FormatString(string s, int width, char pad, bool right) {
			// right = true means right-aligned, that is, padded on the left.
			return right ? s.PadLeft(width, pad) : s.PadRight(width, pad);
		}

		public static string Replace(string s, string from, string to) {
			// string.Replace throws on an empty search string, so in that case s is returned
			// unchanged.
			if (string.IsNullOrEmpty(from)) {
				return s;
			}
			return s.Replace(from, to);
		}

		public static string[] Split(string s, string sep) {
			return s.Split(sep);
		}
	}
}
