/*
 * Debug form that lists money rows built by GetText and edits the selected one. Left and right
 * change the money in steps of 10000, up and down move the selection with wrap-around, and soft
 * label 3 pops the form. Draw shows the rows and a short message while its countdown lasts.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.form;
using main;

namespace form {
	
	/*============================================================*/
	/*																名称 : デバッグフォーム.
	*/
	/*	説明 :
	*/
	/*============================================================*/
	public class DebugForm : MyFormBase {

	/*============================================================*/
	/*	定数定義
	*/
	/*============================================================*/
		private const int			STATE_MAIN				= 0;

	/*============================================================*/
	/*	メンバ変数宣言
	*/
	/*============================================================*/
		AppData				apdat_;
		Canvas				canvas_;
		FormManager				formMan_;
		int						select_;
		int						state_;
		/// <summary>
		/// The message text_ is drawn while wait_ counts down from ShowText's 20.
		/// </summary>
		public String text_ = "";
		public int	wait_;

	/*============================================================*/
	/*	メンバ関数定義
	*/
	/*============================================================*/
		public DebugForm() : base(5) {}

		/// <summary>
		/// Rebuilt on every call from current save data, so Update and Draw always show the latest
		/// money.
		/// </summary>
		internal String[][] GetText() {
			return new String[][] {
				new String[] {"資金"			, AppData.CommaSeparate(apdat_.save_.lngs[0])+" 円"},
			};
		}

		public override bool Init() {
			base.Init();
			apdat_	= AppData.GetInstance();
			canvas_	= Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();

			canvas_.DecideKeyState();
			this.SetSoftLabel(
					AppData.softLabels_[0],
					AppData.softLabels_[3],
					null, null
					);

			state_		= STATE_MAIN;
			return true;
		}

		public override bool Update() {
			base.Update();
			String[][] text	= GetText();
			if( state_ == STATE_MAIN ) {
				int itemNum = 0;
				// itemNum counts the rows as they are tested, so after this block it equals the
				// row count used for wrapping.
				if( select_ == itemNum++ ) {
					if( canvas_.CheckKeyRepeat( Canvas.KEY_LEFT ) ) {
						apdat_.save_.lngs[0] -= 10000;
					}
					if( canvas_.CheckKeyRepeat( Canvas.KEY_RIGHT ) ) {
						apdat_.save_.lngs[0] += 10000;
					}
				}

				if( canvas_.CheckKeyRepeat(Canvas.KEY_UP) ) {
					// Adding itemNum keeps the value non-negative. With one row, (0+1-1)%1 keeps
					// select_ at 0.
					select_	= (select_ + itemNum -1) % (itemNum);
				}
				if( canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) ) {
					select_	= (select_ + itemNum +1) % (itemNum);
				}

				if( apdat_.IsPushSoftLabel(3) ) {
					return formMan_.Pop();
				}

			}
			return true;
		}

		public override void Draw(Graphics g) {
			base.Draw(g);
			String[][] text	= GetText();

			g.SetColor( Graphics.GetColorOfRGB(  0,  0,  0) );
			g.FillRect(0, 0, 240, 240);

			if( state_ == STATE_MAIN ) {
				g.SetColor( Graphics.GetColorOfRGB(255,255,255) );
				for( int i=0; i<text.Length; i++ ) {
					g.DrawString(text[i][0],    20, 10+i*14);
					g.DrawString(text[i][1],    120, 10+i*14);
					if( select_ == i ) {
						g.DrawString("○",  5, 10+i*14);
					}
				}

			} if( state_ == STATE_MAIN ) {
				// Post-decrement: starting at 20, the message is drawn on 20 draws, then hidden.
				if( wait_-- > 0) {
					g.SetColor( Graphics.GetColorOfRGB(  0,255,255) );
					g.DrawString(text_, 2, 226);
				}
			}
		}

		public override bool Resume() {
			return base.Resume();
		}

		public override bool Finish() {
			return base.Finish();
		}

		public override bool CheckMainWindow() {
			return false;
		}
		
		/// <summary>
		/// Shows str for the next 20 draws.
		/// </summary>
		private void ShowText(String str) {
			text_ = str;
			wait_ = 20;
		}


	}
}
