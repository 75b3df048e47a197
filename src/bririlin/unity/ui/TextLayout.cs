/*
 * Wraps text to a pixel width using the font's measurements and draws it one line at a time,
 * spacing lines by the font size plus the line spacing.
 */
using System;
using System.Collections.Generic;

namespace bririlin.unity.ui {

	public class TextLayout {

		private string text_;
		private int width_;

		public TextLayout(string text, int w) {
			text_ = text;
			width_ = w;
		}

		public void Draw(Graphics g, int x, int y) {
			List<string> lines = Wrap(g.GetFont(null), text_, width_);
			// Line spacing here comes from the static Graphics setting.
			int lh = g.GetFont(null).GetSize() + Graphics.lineSpace_;
			for (int i = 0; i < lines.Count; i++) {
				g.DrawString(lines[i], x, y + i * lh);
			}
		}

		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor) {
			Font f = g.GetFont(null);
			List<string> lines = Wrap(f, text, w);
			int lh = f.GetSize() + lineSpace;
			// Three lines at size 12 with spacing 2 give lh = 14 and th = 40, so in h = 92 with
			// VCENTER the first line starts at y + 26.
			int th = lines.Count * lh - lineSpace;
			int ty = (anchor & Graphics.VCENTER) != 0 ? y + (h - th) / 2 : y;
			int tx = x;
			int ha = anchor & (Graphics.HCENTER | Graphics.RIGHT);
			if ((ha & Graphics.HCENTER) != 0) {
				tx = x + w / 2;
			} else if ((ha & Graphics.RIGHT) != 0) {
				tx = x + w;
			}
			g.SetColor(color);
			for (int i = 0; i < lines.Count; i++) {
				// Only the horizontal anchor is passed, so each line's y is its top edge.
				g.DrawString(lines[i], tx, ty + i * lh, ha);
			}
		}

		private static List<string> Wrap(Font f, string text, int w) {
			List<string> lines = new List<string>();
			if (text == null) {
				return lines;
			}
			foreach (string para in text.Replace("\b", "").Replace("\r", "").Split('\n')) {
				string line = "";
				foreach (char c in para) {
					// Wraps greedily by character, breaking before the character that would
					// overflow w. Closing punctuation stays on the current line even past w, and
					// any character fits on an empty line.
					if (line.Length > 0 && "、。，．」』）!?！？ー".IndexOf(c) < 0 && f.StringWidthF(line + c) > w) {
						lines.Add(line);
						line = "";
					}
					line += c;
				}
				// Every paragraph adds at least one line, so an empty paragraph still takes up a
				// line.
				lines.Add(line);
			}
			return lines;
		}
	}
}
