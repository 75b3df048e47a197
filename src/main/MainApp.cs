/*
 * Runs the game inside a host engine that calls Start once and then Update every frame. Start
 * builds a game-sized bitmap for the forms and a taller screen bitmap with a soft-key strip below
 * it, along with the canvas, view, form manager and the boot, title and game forms, and then shows
 * the boot form. Each Update reads keys, lets the form manager update and draw, lays any open
 * dialog over the forms, copies the game bitmap to the top of the screen and draws the soft-key
 * labels under it. Start must run before Update, OnBackKey or GetScreen, since they use the fields
 * it sets.
 */
using SkiaSharp;
using bririlin.common.cfg;
using bririlin.unity;
using bririlin.unity.ui;
using form;
using surface;

namespace main {

	/*============================================================*/
	/*	アプリの開始. エンジンが作り、毎フレーム Update を呼ぶ.
	*/
	/*============================================================*/
	public class MainApp : IApplication {

		/// <summary>
		/// Size of the game area only; screen_ is taller by Canvas.SOFTKEY_HEIGHT.
		/// </summary>
		private int width_;
		private int height_;
		// ゲーム画面と、その下にソフトキーの帯をつけた画面
		private SKBitmap game_;
		/// <summary>
		/// g_ draws into game_ and screenG_ draws into screen_; forms never draw on screen_
		/// directly.
		/// </summary>
		private Graphics g_;
		private SKBitmap screen_;
		private Graphics screenG_;
		private Canvas canvas_;
		private GameView view_;
		private FormManager formMan_;
		private AppData apdat_;

		public MainApp(int width, int height) {
			width_ = width;
			height_ = height;
		}

		public void Start() {
			game_ = new SKBitmap(width_, height_);
			g_ = new Graphics(game_);
			// A 240 by 400 game area gives a 240 by (400 + SOFTKEY_HEIGHT) screen, so the strip
			// sits below the game image.
			screen_ = new SKBitmap(width_, height_ + Canvas.SOFTKEY_HEIGHT);
			screenG_ = new Graphics(screen_);
			canvas_ = new Canvas();
			view_ = new GameView(width_, height_);
			formMan_ = new FormManager();
			apdat_ = new AppData();
			apdat_.frmBoot_ = new BootForm();
			apdat_.frmTitle_ = new TitleForm();
			apdat_.frmGame_ = new GameForm();
			// The print form is registered only when the debug setting is on.
			if (Config.DEBUG) {
				formMan_.SetPrintForm(new PrintForm());
			}
			formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
		}

		// 1フレーム進める. フォームがなくなったら false (アプリ終了)
		public bool Update() {
			// Keys are read before the forms update, so pulse and repeat checks see this frame's
			// input.
			canvas_.UpdateKeys();
			formMan_.Update();
			formMan_.Draw(g_);
			// The dialog is drawn after the forms so that it covers them.
			if (Dialog.Current != null) {
				Dialog.Current.Draw(g_, width_, height_);
			}
			// The game bitmap's pixels are wrapped as an image for this one draw and disposed each
			// frame; nearest sampling keeps pixel edges sharp.
			using (SKPixmap pixels = game_.PeekPixels())
			using (SKImage image = SKImage.FromPixels(pixels)) {
				screenG_.GetSkCanvas().DrawImage(image, 0, 0, new SKSamplingOptions(SKFilterMode.Nearest));
			}
			// The labels go below height_, into the strip that the game image does not cover.
			canvas_.DrawSoftLabels(screenG_, width_, height_);
			// Returns false once no form is on top or the engine has asked to quit.
			return formMan_.GetTopForm() != null && !UnityEngine.Application.quitRequested;
		}

		// 端末の戻るキー
		public void OnBackKey() {
			// The back key acts only while the title form is on top; on any other form it is
			// ignored.
			if (formMan_.GetTopForm() == apdat_.frmTitle_) {
				apdat_.frmTitle_.ExitGame();
			}
		}

		public SKBitmap GetScreen() {
			return screen_;
		}

		public override int GetWidth() {
			return width_;
		}

		public override int GetHeight() {
			return height_;
		}

		public override int GetOrientation() {
			// Returns 1 when wider than tall; a square area gives 0.
			return width_ > height_ ? 1 : 0;
		}

		public override string GetPackageName() {
			return "jp.minatogames.meimonpocket2l";
		}
	}
}
