/*
 * Draws shapes, images and text onto a bitmap through a Skia canvas. Every draw first calls Begin,
 * which saves the canvas, applies the clip in device pixels, translates by the render offset plus
 * the scaled origin, and scales. The caller then restores the canvas, so no transform builds up
 * between calls. Color, alpha, origin, scale and clip belong to each instance and persist until
 * changed. Linear filtering, line spacing and auto layout are static, so every instance shares
 * them.
 */
using System;
using System.Globalization;
using SkiaSharp;
using bririlin.common.cfg;

namespace bririlin.unity.ui {

	public class Graphics {

		public const int LEFT = 1;
		public const int HCENTER = 2;
		public const int RIGHT = 4;
		public const int TOP = 16;
		public const int VCENTER = 32;
		public const int BASELINE = 64;

		private static bool linear_ = false;
		internal static bool autoTextLayout_ = false;
		internal static int lineSpace_ = 0;

		private SKBitmap target_;
		private SKCanvas canvas_;
		private SKPaint paint_ = new SKPaint();
		private Font font_ = new Font();
		/// <summary>
		/// Offset of the centered game area on the target, set by Screen.
		/// </summary>
		private int renderX_ = 0;
		private int renderY_ = 0;
		private float scale_ = 1;
		private int originX_ = 0;
		private int originY_ = 0;
		private bool clip_ = false;
		private SKRect clipRect_;
		/// <summary>
		/// Always opaque ARGB; translucency comes only from alpha_.
		/// </summary>
		private int color_ = unchecked((int)0xFF000000);
		private int alpha_ = 255;

		public Graphics(SKBitmap target) {
			target_ = target;
			canvas_ = new SKCanvas(target);
		}

		public SKCanvas GetSkCanvas() {
			return canvas_;
		}

		public static int GetColorOfRGB(int r, int g, int b) {
			// Channels are not masked, so each one must already be in 0..255.
			return unchecked((int)0xFF000000) | r << 16 | g << 8 | b;
		}

		public static void SetLinearFilter(bool b) {
			linear_ = b;
		}

		public static void SetLineSpace(int space) {
			lineSpace_ = space;
		}

		public static void SetAutoTextLayout(bool b) {
			autoTextLayout_ = b;
		}

		public Font GetFont(string name) {
			return font_;
		}

		// 変換
		public void Screen(int w, int h) {
			// Centers a w by h area: a 480 by 800 target with w = 240 and h = 320 gives an offset
			// of (120, 240).
			renderX_ = (target_.Width - w) / 2;
			renderY_ = (target_.Height - h) / 2;
		}

		public void ClearRenderRect() {
			renderX_ = 0;
			renderY_ = 0;
		}

		public void Scale(float s) {
			scale_ = s;
		}

		public float GetScale() {
			return scale_;
		}

		public void SetOrigin(int x, int y) {
			originX_ = x;
			originY_ = y;
		}

		public int GetOriginX() {
			return originX_;
		}

		public int GetOriginY() {
			return originY_;
		}

		public void MapToScreen(float x, float y, out float sx, out float sy) {
			// This is the same transform that Begin builds: with a render offset of 120, origin 10
			// and scale 2, x = 5 maps to 120 + 15 * 2 = 150.
			sx = renderX_ + (originX_ + x) * scale_;
			sy = renderY_ + (originY_ + y) * scale_;
		}

		public void SetClip(int x, int y, int w, int h) {
			SetClip((float)x, (float)y, (float)w, (float)h);
		}

		public void SetClip(float x, float y, float w, float h) {
			float x0, y0, x1, y1;
			MapToScreen(x, y, out x0, out y0);
			MapToScreen(x + w, y + h, out x1, out y1);
			// The clip is stored in screen coordinates at call time, so later origin or scale
			// changes do not move it.
			clipRect_ = new SKRect(x0, y0, x1, y1);
			clip_ = true;
		}

		public void ClearClip() {
			clip_ = false;
		}

		// 色
		public void SetColor(int argb) {
			color_ = argb | unchecked((int)0xFF000000);
		}

		public void SetColor(int r, int g, int b) {
			color_ = GetColorOfRGB(r, g, b);
		}

		public void SetRenderMode() {
			alpha_ = 255;
		}

		public void SetRenderMode(int mode, int alpha) {
			// Only mode 1 uses the given alpha, clamped to 0..255; every other mode draws opaque.
			alpha_ = mode == 1 ? Math.Clamp(alpha, 0, 255) : 255;
		}

		public void SetRenderMode(int mode, int srcAlpha, int dstAlpha) {
			SetRenderMode(mode, srcAlpha);
		}

		// 図形
		public void FillRect(int x, int y, int w, int h) {
			FillRect((float)x, (float)y, (float)w, (float)h);
		}

		public void FillRect(float x, float y, float w, float h) {
			Config.drawShapeCount_++;
			// The rectangle counts as a shape even when nothing is drawn.
			if (w <= 0 || h <= 0) {
				return;
			}
			Begin(SKPaintStyle.Fill, 0);
			canvas_.DrawRect(x, y, w, h, paint_);
			canvas_.Restore();
		}

		public void DrawRect(int x, int y, int w, int h) {
			DrawRect((float)x, (float)y, (float)w, (float)h);
		}

		public void DrawRect(float x, float y, float w, float h) {
			Config.drawShapeCount_++;
			if (w < 0 || h < 0) {
				return;
			}
			Begin(SKPaintStyle.Stroke, 1);
			// The half-pixel shift puts the 1-pixel stroke on pixel centers, so the outline covers
			// w + 1 by h + 1 pixels and w = 0 still draws a line.
			canvas_.DrawRect(x + 0.5f, y + 0.5f, w, h, paint_);
			canvas_.Restore();
		}

		public void DrawLine(int x1, int y1, int x2, int y2, int width) {
			Config.drawShapeCount_++;
			Begin(SKPaintStyle.Stroke, width);
			canvas_.DrawLine(x1 + 0.5f, y1 + 0.5f, x2 + 0.5f, y2 + 0.5f, paint_);
			canvas_.Restore();
		}

		// 画像
		public void DrawImage(Image img, int x, int y) {
			if (img == null) {
				return;
			}
			DrawScaledImage(img, x, y, img.GetWidth(), img.GetHeight(), 0, 0, img.GetWidth(), img.GetHeight());
		}

		public void DrawImage(Image img, int dx, int dy, int sx, int sy, int w, int h) {
			Blit(img, dx, dy, w, h, sx, sy, w, h);
		}

		public void DrawImage(Image img, float dx, float dy, int sx, int sy, int w, int h) {
			Blit(img, dx, dy, w, h, sx, sy, w, h);
		}

		public void DrawScaledImage(Image img, int dx, int dy, int dw, int dh, int sx, int sy, int sw, int sh) {
			Blit(img, dx, dy, dw, dh, sx, sy, sw, sh);
		}

		private void Blit(Image img, float dx, float dy, int dw, int dh, int sx, int sy, int sw, int sh) {
			if (img == null || img.Bitmap == null) {
				return;
			}
			Config.drawImageCount_++;
			// The statistics are counted before the size and bounds checks, so skipped blits still
			// add to them.
			Config.drawImageArea_ += dw * dh;
			Config.drawSourceImageArea_ += sw * sh;
			SKBitmap b = img.Bitmap;
			if (sw <= 0 || sh <= 0 || dw <= 0 || dh <= 0) {
				return;
			}
			// The source is clipped to the bitmap, and the destination shrinks by the same ratio:
			// sx = -5, sw = 20 and dw = 40 on a bitmap 10 pixels wide give kx = 2, source 0..10
			// and destination dx + 10 to dx + 30.
			float kx = (float)dw / sw;
			float ky = (float)dh / sh;
			int x0 = Math.Max(sx, 0);
			int y0 = Math.Max(sy, 0);
			int x1 = Math.Min(sx + sw, b.Width);
			int y1 = Math.Min(sy + sh, b.Height);
			if (x0 >= x1 || y0 >= y1) {
				return;
			}
			SKRect src = new SKRect(x0, y0, x1, y1);
			SKRect dst = new SKRect(dx + (x0 - sx) * kx, dy + (y0 - sy) * ky, dx + (x1 - sx) * kx, dy + (y1 - sy) * ky);
			SKSamplingOptions so = new SKSamplingOptions(linear_ ? SKFilterMode.Linear : SKFilterMode.Nearest);
			Begin(SKPaintStyle.Fill, 0);
			// White paint keeps the bitmap's own colors and fades it by alpha_.
			paint_.Color = new SKColor(255, 255, 255, (byte)alpha_);
			canvas_.DrawBitmap(b, src, dst, so, paint_);
			canvas_.Restore();
		}

		// 文字列
		public void DrawString(long v, int x, int y) {
			DrawString(v.ToString(), (float)x, (float)y, 0);
		}

		public void DrawString(string s, int x, int y) {
			DrawString(s, (float)x, (float)y, 0);
		}

		public void DrawString(string s, int x, int y, int anchor) {
			DrawString(s, (float)x, (float)y, anchor);
		}

		public void DrawString(string s, float x, float y) {
			DrawString(s, x, y, 0);
		}

		public void DrawString(string s, float x, float y, int anchor) {
			Config.drawStringCount_++;
			Text(s, x, y, anchor, color_);
		}

		public void DrawString(string lf, string s, int x, int y) {
			DrawString(lf, s, (float)x, (float)y, 0);
		}

		public void DrawString(string lf, string s, int x, int y, int anchor) {
			DrawString(lf, s, (float)x, (float)y, anchor);
		}

		public void DrawString(string lf, string s, float x, float y) {
			DrawString(lf, s, x, y, 0);
		}

		public void DrawString(string lf, string s, float x, float y, int anchor) {
			if (lf == null) {
				DrawString(s, x, y, anchor);
				return;
			}
			// The prefix reads "size,dx,dy,anchor", and empty fields are left unchanged: "16,,2"
			// sets size 16 and moves y down by 2. A field that is not a number throws from Parse.
			string[] f = lf.Split(',');
			int size = font_.GetSize();
			if (f.Length > 0 && f[0].Length > 0) {
				font_.SetSize(int.Parse(f[0], CultureInfo.InvariantCulture), true);
			}
			if (f.Length > 1 && f[1].Length > 0) {
				x += float.Parse(f[1], CultureInfo.InvariantCulture);
			}
			if (f.Length > 2 && f[2].Length > 0) {
				y += float.Parse(f[2], CultureInfo.InvariantCulture);
			}
			if (f.Length > 3 && f[3].Length > 0) {
				anchor = int.Parse(f[3], CultureInfo.InvariantCulture);
			}
			DrawString(s, x, y, anchor);
			// The size is restored so the prefix affects only this string.
			font_.SetSize(size, true);
		}

		public void DrawStringBold(string s, float x, float y, int edgeColor, int anchor) {
			Config.drawStringCount_++;
			// Eight copies offset by one pixel in each direction form the outline, the main color
			// is drawn on top, and the whole counts as one string.
			for (int i = -1; i <= 1; i++) {
				for (int j = -1; j <= 1; j++) {
					if (i != 0 || j != 0) {
						Text(s, x + i, y + j, anchor, edgeColor);
					}
				}
			}
			Text(s, x, y, anchor, color_);
		}

		private void Text(string s, float x, float y, int anchor, int color) {
			if (s == null) {
				return;
			}
			s = s.Replace("\b", "");
			SKFont f = font_.SkFont;
			SKFontMetrics m = f.Metrics;
			if ((anchor & HCENTER) != 0) {
				// HCENTER wins over RIGHT when both are set; otherwise x is the left edge.
				x -= f.MeasureText(s) / 2;
			} else if ((anchor & RIGHT) != 0) {
				x -= f.MeasureText(s);
			}
			if ((anchor & VCENTER) != 0) {
				// Skia's ascent is negative, so VCENTER centers the glyph box on y, and the
				// default case turns y into the top edge; BASELINE keeps y as the baseline.
				y -= (m.Ascent + m.Descent) / 2;
			} else if ((anchor & BASELINE) == 0) {
				y -= m.Ascent;
			}
			Begin(SKPaintStyle.Fill, 0);
			paint_.Color = new SKColor((uint)color).WithAlpha((byte)alpha_);
			// The position is rounded to whole pixels.
			canvas_.DrawText(s, (float)Math.Round(x), (float)Math.Round(y), SKTextAlign.Left, f, paint_);
			canvas_.Restore();
		}

		// 描画の準備 (変換・クリップ・色). 呼び出し側が Restore する.
		private void Begin(SKPaintStyle style, float strokeWidth) {
			canvas_.Save();
			// Resetting the matrix first makes the clip rectangle, already in screen coordinates,
			// apply in device pixels.
			canvas_.ResetMatrix();
			if (clip_) {
				canvas_.ClipRect(clipRect_);
			}
			canvas_.Translate(renderX_ + originX_ * scale_, renderY_ + originY_ * scale_);
			canvas_.Scale(scale_);
			paint_.Style = style;
			paint_.StrokeWidth = strokeWidth;
			// Antialiasing is off for every primitive drawn through Begin.
			paint_.IsAntialias = false;
			paint_.Color = new SKColor((uint)color_).WithAlpha((byte)alpha_);
		}
	}
}
