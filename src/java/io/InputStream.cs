/*
 * Declares a minimal abstract input stream. Subclasses implement Read, which returns one int per
 * call.
 */
using System;

namespace java.io {

	public abstract class InputStream {

		public abstract int Read();
	}
}
