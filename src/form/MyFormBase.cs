/*
 * Base class for this app's forms. The constructor caches the shared view, app, data, canvas and
 * form-manager instances. Static helpers read the saved language flag and fill placeholders in
 * text. Soft labels, Push and Pop act only while the form is on top of the form stack.
 */
using System;
using bririlin.unity;
using bririlin.unity.form;
using bririlin.unity.ui;
using main;
using surface;

namespace form {

	/*============================================================*/
	/*	このアプリのフォームの基底.
	*/
	/*============================================================*/
	public class MyFormBase : FormBase {

		protected GameView view_;
		protected IApplication app_;
		protected AppData apdat_;
		protected Canvas canvas_;
		protected FormManager formMan_;

		private string[] softLabels_ = new string[4];

		public MyFormBase(int id) : base(id) {
			view_ = GameView.GetInstance();
			app_ = IApplication.GetCurrentApp();
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
		}

		// 言語が日本語か
		public static bool Jp() {
			AppData apdat = AppData.GetInstance();
			// Without loaded system save data, the language defaults to Japanese.
			return apdat.sysSave_ == null || apdat.sysSave_.ints[13] == 0;
		}

		// 文字列の <0> <1> ... を引数で置き換える. タブ区切りの文字列 1 つは複数の引数とみなす.
		// 末尾が \b の文字列は翻訳済み.
		public static string LT(string text, params object[] args) {
			if (text == null) {
				return null;
			}
			// A single tab-joined string is split into several arguments, so LT("<0> vs <1>",
			// "A\tB") returns "A vs B".
			if (args.Length == 1 && args[0] is string && ((string)args[0]).IndexOf('\t') >= 0) {
				args = ((string)args[0]).Split('\t');
			}
			for (int i = 0; i < args.Length; i++) {
				// Placeholders with no matching argument stay in the text unchanged.
				text = text.Replace("<" + i + ">", Convert.ToString(args[i]));
			}
			return text;
		}

		// 文字の大きさと位置の調整 "大きさ,x,y,アンカー"
		public static string LF(string layout) {
			// The layout string is returned as given, with no adjustment.
			return layout;
		}

		public static string YEN(long value) {
			return AppData.CommaSeparate(value) + "円";
		}

		public void SetSoftLabel(string label1, string label2, string label3, string label4) {
			softLabels_[0] = label1;
			softLabels_[1] = label2;
			softLabels_[2] = label3;
			softLabels_[3] = label4;
			// Labels are always stored, but only the top form asks the canvas to refresh them.
			if (Active()) {
				canvas_.UpdateSoftLabel();
			}
		}

		public string GetSoftLabel(int index) {
			return softLabels_[index];
		}

		// このフォームの上にフォームを積む
		public bool Push(FormBase form) {
			// Returns false without pushing when this form is not on top.
			return Active() && formMan_.Push(form);
		}

		// このフォームを閉じる
		public bool Pop() {
			return Active() && formMan_.Pop();
		}

		// 一番上のフォームか
		public bool Active() {
			return formMan_.GetTopForm() == this;
		}
	}
}
