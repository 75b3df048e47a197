/*
 * Reports memory through the .NET garbage collector. The total is the larger of committed GC bytes
 * and allocated bytes, and free is their difference, clamped at zero. GetRuntime returns one
 * shared instance.
 */
using System;

namespace java.lang {

	public class JRuntime {

		private static readonly JRuntime runtime_ = new JRuntime();

		public static JRuntime GetRuntime() {
			return runtime_;
		}

		public long FreeMemory() {
			long free = TotalMemory() - GC.GetTotalMemory(false);
			return free < 0 ? 0 : free;
		}

		public long TotalMemory() {
			return Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, GC.GetTotalMemory(false));
		}
	}
}
