/*
 * Builds strings from UTF-8 bytes and formats longs using the default ToString.
 */
using System;
using System.Text;

namespace java.lang {

	public class JString {

		public static string New(byte[] data) {
			return Encoding.UTF8.GetString(data);
		}

		public static string ValueOf(long v) {
			return v.ToString();
		}
	}
}
