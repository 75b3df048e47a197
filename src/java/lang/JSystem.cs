/*
 * Forces a garbage collection by calling GC.Collect.
 */
using System;

namespace java.lang {

	public class JSystem {

		public static void Gc() {
			GC.Collect();
		}
	}
}
