/*
 * Holds display settings for the on-screen pad: a static version-visibility flag, and a
 * touch-range outline switch on the single shared instance.
 */
namespace surface {

	/*============================================================*/
	/*	画面上のパッドの表示設定.
	*/
	/*============================================================*/
	public class GamePad {

		private static GamePad instance_ = new GamePad();

		public static bool versionVisible_;

		// タッチ範囲を線で表示する (デバッグ用)
		public bool visibleTouchRange_;

		public static GamePad GetInstance() {
			return instance_;
		}
	}
}
