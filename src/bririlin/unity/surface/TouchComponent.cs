/*
 * Holds a touch rectangle in screen coordinates together with its value, option and form.
 */
using bririlin.unity.form;

namespace bririlin.unity.surface {

	/*============================================================*/
	/*	描画中に登録されたタッチ領域 (画面座標).
	*/
	/*============================================================*/
	public class TouchComponent {

		public int type_;
		public int x_;
		public int y_;
		public int w_;
		public int h_;
		public int value_;
		public TouchOption option_;
		public FormBase form_;

		public bool Contains(int x, int y) {
			// Half-open test: with x_ = 10 and w_ = 20, x = 29 hits and x = 30 misses.
			return x >= x_ && y >= y_ && x < x_ + w_ && y < y_ + h_;
		}
	}
}
