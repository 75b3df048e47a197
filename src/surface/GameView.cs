/*
 * Holds the game screen size and routes touches to areas registered while forms draw. During
 * drawing, AddTouch collects areas into drawing_, and EndFrame swaps them into touches_, which is
 * the list hit tests use. OnTouchDown picks the hit area once and keeps it for the whole touch.
 * Events go to the top form first, and an untouched click then runs the area's default action
 * through Click. The static AddTouch overloads work through instance_, so a GameView must be
 * constructed first.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.surface;
using bririlin.unity.ui;
using form;

namespace surface {

	/*============================================================*/
	/*	ゲーム画面. 画面の大きさと、描画中に登録されたタッチ領域への
	/*	タッチの振り分けを受け持つ.
	*/
	/*============================================================*/
	public class GameView {

		/// <summary>
		/// Movement beyond 6 pixels from the down point on either axis cancels the click.
		/// </summary>
		private const int CLICK_RANGE = 6;

		private static GameView instance_;

		private int width_;
		private int height_;

		private List<TouchComponent> touches_ = new List<TouchComponent>();
		private List<TouchComponent> drawing_ = new List<TouchComponent>();
		private int backs_;
		private FormBase drawingForm_;

		private bool touching_;
		private bool moved_;
		private int downX_;
		private int downY_;
		private int lastX_;
		private int lastY_;
		private TouchComponent hit_;

		public GameView(int width, int height) {
			width_ = width;
			height_ = height;
			// The most recently constructed view becomes the shared instance.
			instance_ = this;
		}

		public static GameView GetInstance() {
			return instance_;
		}

		public int GetGameWidth() {
			return width_;
		}

		public int GetGameHeight() {
			return height_;
		}

		public int GetHeight() {
			return height_;
		}

		public int GetSideSoftWidth() {
			return 0;
		}

		public bool IsTouch() {
			return touching_;
		}

		// 今のタッチがこの種類の領域から始まったか
		public bool CheckFirstTouch(int type) {
			return touching_ && hit_ != null && hit_.type_ == type;
		}

		public TouchEffect AddEffect(int type, int x, int y, int time, object arg) {
			// The effect is built and returned; the view keeps no reference to it.
			return new TouchEffect(type, x, y, time, arg);
		}

		/*------------------------------------------------------------*/
		/*	描画中のタッチ領域の登録
		*/
		/*------------------------------------------------------------*/
		public void BeginDraw(FormBase form) {
			// Areas added after this call belong to this form, and HitTest matches only areas of
			// the current top form.
			drawingForm_ = form;
		}

		// 一番上のフォームの描画が終わったら、その領域でタッチを判定する
		public void EndFrame() {
			// Double buffering: touches keep using the last finished frame's areas while the next
			// frame registers new ones.
			touches_ = drawing_;
			drawing_ = new List<TouchComponent>();
			backs_ = 0;
		}

		public static void AddTouch(Graphics g, int type, int x, int y, Seb seb, int frame, int value) {
			AddTouch(g, type, x, y, seb, frame, value, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, Seb seb, int frame, int value, TouchOption option) {
			int[] r = seb.GetRect(frame);
			AddTouch(g, type, x + r[0], y + r[1], r[2], r[3], value, option);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h) {
			AddTouch(g, type, x, y, w, h, 0, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value) {
			AddTouch(g, type, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int type, int x, int y, int w, int h, int value, TouchOption option) {
			// Margins widen the area as left, right, top and bottom. For example, x=10, w=20 and
			// margins {2,3,...} give a horizontal span from 8 to 33.
			int[] m = option != null ? option.margin_ : new int[4];
			float x1, y1, x2, y2;
			g.MapToScreen(x - m[0], y - m[2], out x1, out y1);
			g.MapToScreen(x + w + m[1], y + h + m[3], out x2, out y2);
			instance_.Add(type, (int)x1, (int)y1, (int)(x2 - x1), (int)(y2 - y1), value, option, false);
		}

		public static void AddTouch(int type) {
			AddTouch(type, 0, null);
		}

		public static void AddTouch(int type, TouchOption option) {
			AddTouch(type, 0, option);
		}

		// 画面全体の領域は、ほかの領域に当たらなかったタッチだけを受ける
		public static void AddTouch(int type, int value, TouchOption option) {
			// Full-screen areas use game size and are not mapped through the graphics transform.
			instance_.Add(type, 0, 0, instance_.width_, instance_.height_, value, option, true);
		}

		// back: 後ろに置く (画面全体の領域)
		private void Add(int type, int x, int y, int w, int h, int value, TouchOption option, bool back) {
			// Areas flagged FLAG_NOCHECK are never registered.
			if (option != null && (option.flag_ & TouchOption.FLAG_NOCHECK) != 0) {
				return;
			}
			TouchComponent c = new TouchComponent();
			c.type_ = type;
			c.x_ = x;
			c.y_ = y;
			c.w_ = w;
			c.h_ = h;
			c.value_ = value;
			c.option_ = option;
			c.form_ = drawingForm_;
			// Back areas are inserted at the front, in order, and others at the end. HitTest scans
			// from the end, so adding B1, A, B2 and C gives [B1,B2,A,C], checked in the order C,
			// A, B2, B1.
			drawing_.Insert(back ? backs_++ : drawing_.Count, c);
		}

		/*------------------------------------------------------------*/
		/*	タッチの入力 (エンジンから)
		*/
		/*------------------------------------------------------------*/
		public void OnTouchDown(int x, int y) {
			touching_ = true;
			moved_ = false;
			downX_ = lastX_ = x;
			downY_ = lastY_ = y;
			// The hit is decided only here. Later moves do not change it, so sliding off an area
			// does not retarget the touch.
			hit_ = HitTest(x, y);
			Send(TouchEvent.TYPE_START, x, y, 0);
			Scroll(x, y);
		}

		public void OnTouchMove(int x, int y) {
			if (!touching_) {
				return;
			}
			// Once set, moved_ stays true until the next touch-down.
			if (Math.Abs(x - downX_) > CLICK_RANGE || Math.Abs(y - downY_) > CLICK_RANGE) {
				moved_ = true;
			}
			// Send runs before lastX_ and lastY_ are updated, so the event's dx and dy are the
			// change since the previous move.
			Send(TouchEvent.TYPE_DRAG, x, y, 0);
			lastX_ = x;
			lastY_ = y;
			Scroll(x, y);
		}

		public void OnTouchUp(int x, int y) {
			if (!touching_) {
				return;
			}
			touching_ = false;
			if (!moved_) {
				// The default click action runs only if the top form returned true, meaning it did
				// not consume the click.
				if (Send(TouchEvent.TYPE_CLICK, x, y, 0) && hit_ != null) {
					Click(hit_);
				}
			}
			Send(TouchEvent.TYPE_END, x, y, 0);
			// Cleared after the END event, so that event still carries the hit area.
			hit_ = null;
		}

		public void OnPinch(int amount) {
			if (!touching_) {
				return;
			}
			// A pinch counts as movement, so the touch can no longer end in a click.
			moved_ = true;
			Send(TouchEvent.TYPE_PINCH, lastX_, lastY_, amount);
		}

		// 一番上のフォームに送る. false ならフォームが処理済み
		private bool Send(int type, int x, int y, int pinch) {
			FormBase top = FormManager.GetInstance().GetTopForm();
			if (top == null) {
				// With no form on the stack, false also prevents the default click action.
				return false;
			}
			TouchEvent e = new TouchEvent(type, x, y, hit_);
			e.dx = x - lastX_;
			e.dy = y - lastY_;
			e.pinch = pinch;
			return top.OnTouchEvent(e);
		}

		private TouchComponent HitTest(int x, int y) {
			FormBase top = FormManager.GetInstance().GetTopForm();
			for (int i = touches_.Count - 1; i >= 0; i--) {
				TouchComponent c = touches_[i];
				if (c.form_ == top && c.Contains(x, y)) {
					return c;
				}
			}
			return null;
		}

		// スクロールバー: 位置から値を決める
		private void Scroll(int x, int y) {
			// Only area types 12, 14 and 15 act as scroll bars. Their option values_ must hold at
			// least two numbers.
			if (hit_ == null || (hit_.type_ != 12 && hit_.type_ != 14 && hit_.type_ != 15)) {
				return;
			}
			int[] v = hit_.option_ != null ? hit_.option_.values_ : null;
			if (v == null || v.Length < 2) {
				return;
			}
			int max = Math.Max(0, v[0] - v[1]);
			// The position within the bar's height maps to a value. With values {10,4}, max is 6;
			// with h=70 and y offset 35, the value is 35*7/70 = 3, clamped to 0..max.
			int value = hit_.h_ <= 0 ? 0 : (y - hit_.y_) * (max + 1) / hit_.h_;
			// The upper 16 bits of value_ select what the form sets.
			hit_.form_.SetTouchValue(hit_.value_ & unchecked((int)0xffff0000), Math.Max(0, Math.Min(max, value)));
		}

		// 領域の既定の動作
		private void Click(TouchComponent c) {
			Canvas canvas = Canvas.GetInstance();
			// When the upper 16 bits of value_ are nonzero, the form receives the lower 16 bits as
			// the value for that key before the key handling below.
			int type = c.value_ & unchecked((int)0xffff0000);
			if (type != 0) {
				c.form_.SetTouchValue(type, c.value_ & 0xffff);
			}
			switch (c.type_) {
			case 1:
			case 18:
				canvas.KeyClick(1 << c.value_);
				break;
			case 4:
				if (type == 0) {
					// Type 4 sends a key only when no upper-bit value was set.
					canvas.KeyClick(1 << c.value_);
				}
				break;
			case 27:
			case 28:
				// Types 27 and 28 take their key bit from the low 16 bits of the option's
				// extendValue_.
				canvas.KeyClick(1 << (c.option_.extendValue_ & 0xffff));
				break;
			case 12:
			case 14:
			case 15:
			case 17:
				// Scroll types and type 17 have no key action.
				break;
			default:
				canvas.KeyClick(Canvas.KEY_FIRE);
				break;
			}
		}
	}
}
