/*
 * Draws a box with a title and wrapped text; Show makes this dialog the one held in the static
 * Current.
 */
using System;

namespace bririlin.unity.ui {

	public class Dialog {

		public static Dialog Current;

		private string title_;
		private string text_ = "";

		public Dialog(int type, string title) {
			title_ = title;
		}

		public void SetText(string text) {
			text_ = text;
		}

		public void Show() {
			Current = this;
		}

		public void Draw(Graphics g, int w, int h) {
			int bw = w - 20;
			int bh = 120;
			int x = 10;
			// The box is 120 pixels high, inset 10 pixels on each side and centered: w = 240 and h
			// = 320 give a width of 220 at y = 100.
			int y = (h - bh) / 2;
			g.SetColor(255, 255, 255);
			g.FillRect(x, y, bw, bh);
			g.SetColor(0, 0, 0);
			// The sizes are reduced by one because DrawRect strokes w + 1 pixels.
			g.DrawRect(x, y, bw - 1, bh - 1);
			g.DrawString(title_, w / 2, y + 5, Graphics.HCENTER);
			g.DrawLine(x, y + 21, x + bw - 1, y + 21, 1);
			TextLayout.Draw(g, text_, x + 6, y + 24, bw - 12, bh - 28, Graphics.GetColorOfRGB(0, 0, 0), 2, Graphics.HCENTER | Graphics.VCENTER);
		}
	}
}
