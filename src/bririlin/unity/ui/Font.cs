/*
 * Wraps a Skia font that starts at size 12 and measures text. Backspace characters are removed
 * before measuring, just as Graphics removes them before drawing.
 */
using System;
using SkiaSharp;

namespace bririlin.unity.ui {

	public class Font {

		private const int DEFAULT_SIZE = 12;

		/// <summary>
		/// Uses the default typeface when the family lookup returns null.
		/// </summary>
		private static SKTypeface typeface_ = SKTypeface.FromFamilyName("IPAGothic") ?? SKTypeface.Default;

		private SKFont font_;
		private int size_ = DEFAULT_SIZE;

		public Font() {
			font_ = new SKFont(typeface_, DEFAULT_SIZE);
			font_.Edging = SKFontEdging.Antialias;
		}

		internal SKFont SkFont {
			get { return font_; }
		}

		public int GetSize() {
			return size_;
		}

		public void SetSize(int size, bool b) {
			// A size of zero or less resets to 12; DrawForm passes 0 to get this default.
			size_ = size <= 0 ? DEFAULT_SIZE : size;
			font_.Size = size_;
		}

		public int StringWidth(string s) {
			// Rounds up, so a width of 10.2 becomes 11.
			return (int)Math.Ceiling(StringWidthF(s));
		}

		public float StringWidthF(string s) {
			if (s == null) {
				return 0;
			}
			return font_.MeasureText(s.Replace("\b", ""));
		}
	}
}
