/*
 * Wraps a Skia bitmap, decoding it from PNG bytes and adding its pixel area to Config's running
 * total of created image area.
 */
using System;
using System.IO;
using SkiaSharp;
using bririlin.common.cfg;

namespace bririlin.unity.ui {

	public class Image {

		public enum Format { Default }
		public enum Filter { Default }

		private SKBitmap bitmap_;

		public Image(SKBitmap b) {
			bitmap_ = b;
			Config.createImageArea_ += b.Width * b.Height;
		}

		public SKBitmap Bitmap {
			get { return bitmap_; }
		}

		public static Image Load(byte[] png, Format f, Filter fl) {
			SKBitmap b = png == null ? null : SKBitmap.Decode(png);
			if (b == null) {
				// Both null input and data that Skia cannot decode throw IOException here.
				throw new IOException("image decode failed");
			}
			return new Image(b);
		}

		public int GetWidth() {
			// Both sizes read 0 after Dispose.
			return bitmap_ == null ? 0 : bitmap_.Width;
		}

		public int GetHeight() {
			return bitmap_ == null ? 0 : bitmap_.Height;
		}

		public void Dispose() {
			if (bitmap_ != null) {
				bitmap_.Dispose();
				// Clearing the field makes a second Dispose do nothing.
				bitmap_ = null;
			}
		}
	}
}
