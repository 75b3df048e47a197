/*
 * Writes messages to standard error, showing an exception as its full type name and its message
 * with newlines turned into spaces.
 */
using System;

namespace bririlin.unity.util {

	public class Log {

		public static void Info(string s) {
			Console.Error.WriteLine(s);
		}

		public static void Info(string s, Exception e) {
			Console.Error.WriteLine(e == null ? s : s + " " + Text(e));
		}

		public static void Info(Exception e) {
			Console.Error.WriteLine(Text(e));
		}

		private static string Text(Exception e) {
			return e == null ? "null" : e.GetType().FullName + ": " + e.Message.Replace('\n', ' ');
		}
	}
}
