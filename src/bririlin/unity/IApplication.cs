/*
 * Abstract base for the application that the engine calls. Each constructor call records its
 * instance as current, so GetCurrentApp returns the most recently constructed app, or null before
 * any is made.
 */
namespace bririlin.unity {

	/*============================================================*/
	/*	エンジンから呼ばれるアプリケーション.
	*/
	/*============================================================*/
	public abstract class IApplication {

		private static IApplication current_;

		protected IApplication() {
			current_ = this;
		}

		public static IApplication GetCurrentApp() {
			return current_;
		}

		public abstract int GetWidth();

		public abstract int GetHeight();

		// 0:縦 1:横
		public abstract int GetOrientation();

		public abstract string GetPackageName();
	}
}
