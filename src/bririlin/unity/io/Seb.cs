/*
 * Parses a text sprite-sequence format and draws its frames. Each line is one frame, '|' separates
 * its parts, and each part holds seven integers. A frame is drawn by blitting every part from an
 * image array, and Draw can pick the frame from a counter that Frame advances.
 */
using System;
using System.Text;
using bririlin.unity.ui;

namespace bririlin.unity.io {

	public class Seb {

		private int[][][] frames_;
		private int counter_;

		public Seb(byte[] data) {
			string[] lines = Encoding.UTF8.GetString(data).Replace("\r", "").Trim('\n').Split('\n');
			frames_ = new int[lines.Length][][];
			for (int i = 0; i < lines.Length; i++) {
				// A blank line becomes a frame with no parts; a part with fewer than seven numbers
				// throws, and extra numbers are ignored.
				string[] parts = lines[i].Trim().Length == 0 ? new string[0] : lines[i].Split('|');
				frames_[i] = new int[parts.Length][];
				for (int j = 0; j < parts.Length; j++) {
					string[] v = parts[j].Split(' ', StringSplitOptions.RemoveEmptyEntries);
					// The part layout is: image index, source x, source y, offset x, width,
					// height, offset y.
					int[] p = new int[7];
					for (int k = 0; k < 7; k++) {
						p[k] = int.Parse(v[k]);
					}
					frames_[i][j] = p;
				}
			}
		}

		public int[] GetSprite(int frame, int part) {
			return frames_[frame][part];
		}

		public int[] GetRect(int frame) {
			int[][] parts = frames_[frame];
			if (parts.Length == 0) {
				return new int[] {0, 0, 0, 0};
			}
			int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
			foreach (int[] p in parts) {
				x0 = Math.Min(x0, p[3]);
				y0 = Math.Min(y0, p[6]);
				x1 = Math.Max(x1, p[3] + p[4]);
				y1 = Math.Max(y1, p[6] + p[5]);
			}
			// Parts at offsets (2,3) with size 10x5 and (-4,0) with size 6x4 give {-4, 0, 16, 8}.
			return new int[] {x0, y0, x1 - x0, y1 - y0};
		}

		public void Frame() {
			counter_++;
		}

		public void Draw(Graphics g, float x, float y, Image[] imgs, int frame) {
			if (frames_.Length == 0) {
				return;
			}
			if (frame < 0) {
				// Each frame lasts four Frame calls: a counter of 9 with 3 frames picks 9 / 4 % 3
				// = 2.
				frame = counter_ / 4 % frames_.Length;
			}
			DrawFrame(g, (int)x, (int)y, imgs, frame, -1);
		}

		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame, int unused) {
			foreach (int[] p in frames_[frame]) {
				// An image index past the array passes null, which Graphics skips.
				Image img = imgs != null && p[0] < imgs.Length ? imgs[p[0]] : null;
				g.DrawImage(img, x + p[3], y + p[6], p[1], p[2], p[4], p[5]);
			}
		}
	}
}
