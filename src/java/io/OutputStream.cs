/*
 * Declares a minimal abstract output stream. Subclasses implement Write, which takes one int per
 * call.
 */
using System;

namespace java.io {

	public abstract class OutputStream {

		public abstract void Write(int b);
	}
}
