/*
 * Sets a single bit: On(4, 0) returns 5.
 */
using System;

namespace bririlin.unity.util {

	public class BitUtil {

		public static int On(int value, int bit) {
			return value | (1 << bit);
		}
	}
}
