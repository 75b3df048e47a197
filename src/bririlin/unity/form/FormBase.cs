/*
 * Base form holding an id, with virtual lifecycle, drawing and touch hooks. Their defaults report
 * success or return 0 and do nothing else, so a subclass overrides only the hooks it needs.
 */
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace bririlin.unity.form {

	/*============================================================*/
	/*	フォームの基底. FormManager が積み上げて、一番上のフォームを動かす.
	*/
	/*============================================================*/
	public class FormBase {

		private int id_;

		public FormBase(int id) {
			id_ = id;
		}

		public int GetId() {
			return id_;
		}

		public virtual bool Init() {
			return true;
		}

		public virtual bool Update() {
			return true;
		}

		public virtual void Draw(Graphics g) {
		}

		public virtual bool Resume() {
			return true;
		}

		public virtual bool Finish() {
			return true;
		}

		// false のフォームは下のフォームの上に重ねて描画する.
		public virtual bool CheckMainWindow() {
			return true;
		}

		/// <summary>
		/// The default reports 0 for every touch type, so forms that keep no touch state need no
		/// override.
		/// </summary>
		public virtual int GetTouchValue(int type, int index) {
			return 0;
		}

		public virtual void SetTouchValue(int type, int value) {
		}

		// false を返すとタッチ領域の既定の動作を行わない.
		public virtual bool OnTouchEvent(TouchEvent e) {
			return true;
		}
	}
}
