using System;

namespace java.util {

	public class JRandom {

		private Random rnd_ = new Random();

		public int NextInt() {
			return unchecked((int)(uint)rnd_.NextInt64(0x100000000L));
		}

		public int NextInt(int n) {
			return rnd_.Next(n);
		}
	}
}
