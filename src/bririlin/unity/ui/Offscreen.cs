/*
 * Pairs a new w by h bitmap image with a Graphics that draws into it.
 */
using System;
using SkiaSharp;

namespace bririlin.unity.ui {

	public class Offscreen {

		private Graphics graphics_;

		public Offscreen(int w, int h) {
			Image = new Image(new SKBitmap(w, h));
			graphics_ = new Graphics(Image.Bitmap);
		}

		public Image Image { get; }

		public Graphics GetGraphics() {
			return graphics_;
		}

		public void Dispose() {
			// The canvas is disposed before the bitmap it draws into.
			graphics_.GetSkCanvas().Dispose();
			Image.Dispose();
		}
	}
}
