/*
 * Keeps a stack of forms, and only the top one updates. Push runs Init; Pop runs Finish on the
 * removed form and Resume on the new top; every change to the stack refreshes the soft-key labels.
 * Draw repaints starting from the lowest form that the overlays above it need. A full repaint with
 * a background fill happens only after DrawAllForms, Pop or RemoveAllForms, because Push leaves
 * the previous frame in place underneath. An optional print form is updated and drawn after the
 * stack on every frame.
 */
using System;
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.ui;
using surface;

namespace form {

	/*============================================================*/
	/*	フォームの積み上げ. 一番上のフォームを動かし、描画する.
	/*	画面は前のフレームのまま残り、DrawAllForms のときだけ下から全部描き直す.
	*/
	/*============================================================*/
	public class FormManager {

		private static FormManager instance_;

		private List<FormBase> forms_ = new List<FormBase>();
		private FormBase printForm_;
		private bool drawAll_ = true;
		private int fps_;
		private int frames_;
		private long second_;

		public FormManager() {
			instance_ = this;
		}

		public static FormManager GetInstance() {
			return instance_;
		}

		public FormBase GetTopForm() {
			return forms_.Count > 0 ? forms_[forms_.Count - 1] : null;
		}

		public bool ChangeCurrentForm(FormBase form, bool b) {
			// Forms are finished from the top down before the new form is pushed.
			RemoveAllForms();
			return Push(form);
		}

		public bool Push(FormBase form) {
			forms_.Add(form);
			form.Init();
			Canvas.GetInstance().UpdateSoftLabel();
			return true;
		}

		public bool Pop() {
			FormBase top = GetTopForm();
			if (top == null) {
				return false;
			}
			forms_.RemoveAt(forms_.Count - 1);
			top.Finish();
			if (GetTopForm() != null) {
				GetTopForm().Resume();
			}
			drawAll_ = true;
			Canvas.GetInstance().UpdateSoftLabel();
			return true;
		}

		public bool RemoveAllForms() {
			while (forms_.Count > 0) {
				FormBase top = forms_[forms_.Count - 1];
				forms_.RemoveAt(forms_.Count - 1);
				top.Finish();
			}
			drawAll_ = true;
			Canvas.GetInstance().UpdateSoftLabel();
			return true;
		}

		public void DrawAllForms() {
			drawAll_ = true;
		}

		// デバッグ表示のフォーム. 毎フレーム一番上に描く.
		public void SetPrintForm(FormBase form) {
			printForm_ = form;
			form.Init();
		}

		public int GetFps() {
			return fps_;
		}

		public bool Update() {
			FormBase top = GetTopForm();
			if (top == null) {
				return false;
			}
			long start = Environment.TickCount64;
			top.Update();
			// Only the top form's update time is measured.
			PrintForm.updateMSec_ = Environment.TickCount64 - start;
			if (printForm_ != null) {
				printForm_.Update();
			}
			return true;
		}

		public void Draw(Graphics g) {
			long start = Environment.TickCount64;
			long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
			frames_++;
			// When the wall-clock second changes, fps_ takes the number of frames counted since
			// the last change.
			if (now != second_) {
				fps_ = frames_;
				frames_ = 0;
				second_ = now;
			}
			int first = forms_.Count - 1;
			if (drawAll_) {
				first = 0;
			}
			// Walks down past forms that are not main windows: with A as a main window under B and
			// C that are not, drawing starts at A; if B is a main window, it starts at B.
			while (first > 0 && !forms_[first].CheckMainWindow()) {
				first--;
			}
			if (drawAll_) {
				g.ClearRenderRect();
				g.SetOrigin(0, 0);
				g.ClearClip();
				g.SetColor(Canvas.GetInstance().GetBackground());
				g.FillRect(0, 0, GameView.GetInstance().GetGameWidth(), GameView.GetInstance().GetGameHeight());
			}
			drawAll_ = false;
			GameView view = GameView.GetInstance();
			// With an empty stack, first is -1 and nothing is drawn.
			for (int i = Math.Max(first, 0); i < forms_.Count; i++) {
				DrawForm(g, forms_[i]);
			}
			view.EndFrame();
			// The timing stops before the print form, which is drawn on top after the frame ends.
			PrintForm.drawMSec_ = Environment.TickCount64 - start;
			if (printForm_ != null) {
				DrawForm(g, printForm_);
			}
		}

		private void DrawForm(Graphics g, FormBase form) {
			g.ClearRenderRect();
			g.Scale(1f);
			g.SetOrigin(0, 0);
			g.ClearClip();
			g.SetRenderMode();
			// Size 0 resets the font to its default, so each form starts with the same transform,
			// clip, render mode and font size.
			g.GetFont(null).SetSize(0, true);
			GameView.GetInstance().BeginDraw(form);
			form.Draw(g);
		}
	}
}
