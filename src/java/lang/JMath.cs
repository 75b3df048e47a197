/*
 * Gives an integer absolute value by negating inputs below zero.
 */
using System;

namespace java.lang {

	public class JMath {

		public static int Abs(int a) {
			return a < 0 ? -a : a;
		}
	}
}
