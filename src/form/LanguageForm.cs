/*
 * Draws a language-toggle button in the top-left corner and handles touches on it. DrawButton
 * stores the button's screen rectangle and the callback in static fields, and OnTouchEvent tests
 * against them, so the button must be drawn before its touches can hit. A click flips the saved
 * language flag that MyFormBase.Jp reads, saves it, and then calls the callback.
 */
using System;
using bririlin.unity.surface;
using bririlin.unity.ui;
using main;

namespace form {

	/*============================================================*/
	/*	言語切り替えのボタン.
	*/
	/*============================================================*/
	public class LanguageForm {

		private static Action onChange_;
		private static int[] rect_;

		// 画面の左上に切り替え先の言語のボタンを描く. 押されると言語を切り替えて onChange を呼ぶ.
		public static void DrawButton(Graphics g, Action onChange, int size) {
			int w = size * 3;
			// Subtracting the origin keeps the button 2 pixels from the screen corner, wherever
			// the graphics origin currently is.
			int x = 2 - g.GetOriginX();
			int y = 2 - g.GetOriginY();
			g.SetColor(255, 255, 255);
			g.FillRect(x, y, w, size);
			g.SetColor(30, 30, 30);
			g.DrawRect(x, y, w, size);
			g.DrawString(MyFormBase.Jp() ? "English" : "日本語", x + w / 2, y + size / 2, Graphics.HCENTER | Graphics.VCENTER);
			float x1, y1, x2, y2;
			g.MapToScreen(x, y, out x1, out y1);
			g.MapToScreen(x + w, y + size, out x2, out y2);
			// Stored in screen coordinates, with the right and bottom edges exclusive, to match
			// the test in OnTouchEvent.
			rect_ = new int[] { (int)x1, (int)y1, (int)x2, (int)y2 };
			onChange_ = onChange;
		}

		// ボタンが押されたら false (処理済み)
		public static bool OnTouchEvent(TouchEvent e) {
			if (rect_ == null || e.x < rect_[0] || e.y < rect_[1] || e.x >= rect_[2] || e.y >= rect_[3]) {
				return true;
			}
			if (e.type == TouchEvent.TYPE_CLICK) {
				AppData apdat = AppData.GetInstance();
				// This toggles the language: while Japanese is active, Jp() is true and 1 is
				// written, so the next Jp() call returns false.
				apdat.sysSave_.ints[13] = MyFormBase.Jp() ? 1 : 0;
				apdat.SaveSystem();
				if (onChange_ != null) {
					onChange_();
				}
			}
			return false;
		}
	}
}
