/*
 * Carries one touch event: a type from the constants below, a position and the touched component.
 */
namespace bririlin.unity.surface {

	/*============================================================*/
	/*	タッチイベント. type は 0:開始 8:ドラッグ 5:クリック 1:終了 12:ピンチ.
	*/
	/*============================================================*/
	public class TouchEvent {

		public const int TYPE_START = 0;
		public const int TYPE_END = 1;
		public const int TYPE_CLICK = 5;
		public const int TYPE_DRAG = 8;
		public const int TYPE_PINCH = 12;

		public int type;
		public int x;
		public int y;
		/// <summary>
		/// The constructor does not set dx, dy or pinch, so they start at zero.
		/// </summary>
		public int dx;
		public int dy;
		public int pinch;
		public TouchComponent component;

		public TouchEvent(int type, int x, int y, TouchComponent component) {
			this.type = type;
			this.x = x;
			this.y = y;
			this.component = component;
		}
	}
}
