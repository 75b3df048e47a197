/*
 * Builds touch-area options fluently. The static factories create an instance, and each chained
 * setter changes that same instance and returns it.
 */
namespace bririlin.unity.surface {

	/*============================================================*/
	/*	タッチ領域のオプション.
	*/
	/*============================================================*/
	public class TouchOption {

		public const int FLAG_NOCHECK = 64;

		public int[] values_;
		public int extendValue_;
		public int flag_;
		public bool drag_;
		// left, right, top, bottom
		public int[] margin_ = new int[4];

		public static TouchOption Create(params int[] values) {
			TouchOption opt = new TouchOption();
			// The params array is stored as it is, so an array passed in directly stays shared
			// with the caller.
			opt.values_ = values;
			return opt;
		}

		public static TouchOption Drag(int x, int y) {
			TouchOption opt = Create(x, y);
			opt.drag_ = true;
			return opt;
		}

		public TouchOption ExtendValues(int value) {
			extendValue_ = value;
			return this;
		}

		public TouchOption Flag(int flag) {
			// Flags accumulate by OR, so repeated calls combine their bits.
			flag_ |= flag;
			return this;
		}

		public TouchOption Margin(int left, int right, int top, int bottom) {
			// Replaces the whole array instead of writing into the default one.
			margin_ = new int[] { left, right, top, bottom };
			return this;
		}
	}
}
