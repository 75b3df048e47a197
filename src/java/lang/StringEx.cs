/*
 * Provides string helpers. SubstringJ takes a begin index and an exclusive end, so
 * SubstringJ("hello", 1, 3) returns "el".
 */
using System;

namespace java.lang {

	public class StringEx {

		public static int Length(string s) {
			return s.Length;
		}

		public static string SubstringJ(string s, int begin, int end) {
			return s.Substring(begin, end - begin);
		}
	}
}
