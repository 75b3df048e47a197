/*
 * Allocates a jagged array of a rows, each b zero-filled shorts.
 */
using System;

namespace bririlin.common {

	public class ArrayUtil {

		public static short[][] ofShortDim(int a, int b) {
			short[][] r = new short[a][];
			for (int i = 0; i < a; i++) {
				r[i] = new short[b];
			}
			return r;
		}
	}
}
