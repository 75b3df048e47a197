/*
 * Wraps System.Random. NextInt(n) returns a value from 0 to n-1.
 */
using System;

namespace java.util {

	public class JRandom {

		private Random rnd_ = new Random();

		public int NextInt(int n) {
			return rnd_.Next(n);
		}
	}
}
