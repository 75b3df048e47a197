/*
 * Fills the screen with black and shows an exception's text in white. It closes when the fire key
 * is pressed on soft label 3.
 */
using System;
using bririlin.unity.ui;
using main;

namespace form {

	/*============================================================*/
	/*	例外の内容を表示するフォーム.
	*/
	/*============================================================*/
	public class SpForm : MyFormBase {

		private Exception e_;

		public SpForm(Exception e) : base(3) {
			e_ = e;
		}

		public override bool Init() {
			canvas_.DecideKeyState();
			// Only slot 3 gets a label, and it is the slot that Update checks.
			SetSoftLabel(null, AppData.softLabels_[3], null, null);
			return true;
		}

		public override bool Update() {
			if (apdat_.IsPushSoftLabel(3, Canvas.KEY_FIRE)) {
				return Pop();
			}
			return true;
		}

		public override void Draw(Graphics g) {
			g.SetColor(0, 0, 0);
			g.FillRect(0, 0, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetColor(255, 255, 255);
			// A null exception prints "null". The text box is inset by 4 pixels and leaves 24
			// pixels free at the bottom.
			TextLayout.Draw(g, e_ == null ? "null" : e_.ToString(), 4, 4, view_.GetGameWidth() - 8, view_.GetGameHeight() - 24, Graphics.GetColorOfRGB(255, 255, 255), 2, 0);
		}
	}
}
