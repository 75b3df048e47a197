/*
 * Tracks key input as bitmasks and draws the soft-key label strip. The engine reports keys through
 * SetKeyState and KeyClick, and UpdateKeys turns them into pulse and repeat masks at the start of
 * each frame. The Check methods hide any key in the ignore mask until that key is released.
 * GetInstance returns the most recently constructed Canvas.
 */
using form;
using bririlin.common.cfg;

namespace bririlin.unity.ui {

	/*============================================================*/
	/*	キャンバス. キー入力の状態とソフトキーの表示を受け持つ.
	/*	キーは DoJa のコード (0-9, 11 #, 16 左, 17 上, 18 右, 19 下,
	/*	20 決定, 21 ソフト1, 22 ソフト2) を 1 << code のビットで持つ.
	*/
	/*============================================================*/
	public class Canvas {

		public const int KEY_LEFT = 1 << 16;
		public const int KEY_UP = 1 << 17;
		public const int KEY_RIGHT = 1 << 18;
		public const int KEY_DOWN = 1 << 19;
		public const int KEY_FIRE = 1 << 20;
		public const int KEY_SOFT1 = 1 << 21;
		public const int KEY_SOFT2 = 1 << 22;

		// ソフトキーのラベルはゲーム画面の下の帯に出す
		public const int SOFTKEY_HEIGHT = 16;

		private static Canvas instance_;

		private int held_;
		private int prevHeld_;
		private int clicked_;
		private int pulse_;
		private int repeat_;
		/// <summary>
		/// Keys hidden from the Check methods until they are released.
		/// </summary>
		private int ignore_;
		/// <summary>
		/// Consecutive frames each bit has been held; reset to zero while the key is up.
		/// </summary>
		private int[] holdFrames_ = new int[32];
		private int repeatInterval_ = 10;
		private int doubleInterval_;
		private int background_;
		private bool linearFilter_;
		private string[] softLabels_ = new string[2];

		public Canvas() {
			instance_ = this;
		}

		public static Canvas GetInstance() {
			return instance_;
		}

		/*------------------------------------------------------------*/
		/*	キー入力
		*/
		/*------------------------------------------------------------*/
		// エンジンからのキーの押下・解放
		public void SetKeyState(int code, bool down) {
			if (down) {
				held_ |= 1 << code;
			} else {
				held_ &= ~(1 << code);
			}
		}

		// 1フレームだけ押したことにする
		public void KeyClick(int mask) {
			clicked_ |= mask;
		}

		// フレームの頭で、押された瞬間とリピートを決める
		public void UpdateKeys() {
			int now = held_ | clicked_;
			// A pulse is a key that is down now but was not held last frame, or any click, so a
			// click counts for exactly one frame.
			pulse_ = (now & ~prevHeld_) | clicked_;
			repeat_ = pulse_;
			for (int i = 0; i < 32; i++) {
				if ((held_ & (1 << i)) == 0) {
					holdFrames_[i] = 0;
				} else if (++holdFrames_[i] > repeatInterval_ && repeatInterval_ > 0 && (holdFrames_[i] - repeatInterval_) % 2 == 0) {
					repeat_ |= 1 << i;
				}
			}
			ignore_ &= held_;
			// Only held keys are remembered, so a click never blocks the next pulse of the same
			// key.
			prevHeld_ = held_;
			clicked_ = 0;
			// The draw statistics restart here, so they always cover a single frame.
			Config.drawImageCount_ = 0;
			Config.drawStringCount_ = 0;
			Config.drawShapeCount_ = 0;
			Config.drawImageArea_ = 0;
			Config.drawSourceImageArea_ = 0;
		}

		// 今押されているキーは、離すまで新しいフォームに効かない
		public void DecideKeyState() {
			// Pulse is included so that a key clicked this frame is ignored too; it leaves the
			// mask at the next UpdateKeys because it is not held.
			ignore_ = held_ | pulse_;
			pulse_ = 0;
			repeat_ = 0;
		}

		public void ClearKeyBuffer() {
			pulse_ = 0;
			repeat_ = 0;
			clicked_ = 0;
		}

		public bool CheckKeyPulse(int mask) {
			return (pulse_ & ~ignore_ & mask) != 0;
		}

		public bool CheckKeyRepeat(int mask) {
			return (repeat_ & ~ignore_ & mask) != 0;
		}

		public bool CheckKeyState(int mask) {
			// A clicked key counts as down during the frame it pulses.
			return ((held_ | pulse_) & ~ignore_ & mask) != 0;
		}

		public int GetKeypadState() {
			// Unlike the Check methods, this does not apply the ignore mask.
			return held_ | pulse_;
		}

		public void SetKeyRepeatInterval(int frames) {
			repeatInterval_ = frames;
		}

		public void SetKeyDoubleInterval(int frames) {
			doubleInterval_ = frames;
		}

		/*------------------------------------------------------------*/
		/*	ソフトキー
		*/
		/*------------------------------------------------------------*/
		// 一番上のフォームのラベルを表示する
		public void UpdateSoftLabel() {
			MyFormBase top = FormManager.GetInstance().GetTopForm() as MyFormBase;
			// When the top form is not a MyFormBase, or the stack is empty, both labels are
			// cleared.
			softLabels_[0] = top != null ? top.GetSoftLabel(0) : null;
			softLabels_[1] = top != null ? top.GetSoftLabel(1) : null;
		}

		public string GetSoftLabel(int index) {
			return softLabels_[index];
		}

		public void DrawSoftLabels(Graphics g, int width, int height) {
			// Origin, clip and render mode are reset because forms leave them changed; the strip
			// sits just below the game area, at y = height.
			g.SetOrigin(0, 0);
			g.ClearClip();
			g.SetRenderMode();
			g.SetColor(0, 0, 0);
			g.FillRect(0, height, width, SOFTKEY_HEIGHT);
			g.SetColor(255, 255, 255);
			if (softLabels_[0] != null) {
				g.DrawString(softLabels_[0], 4, height + 2);
			}
			if (softLabels_[1] != null) {
				g.DrawString(softLabels_[1], width - 4, height + 2, Graphics.RIGHT);
			}
		}

		/*------------------------------------------------------------*/
		/*	表示
		*/
		/*------------------------------------------------------------*/
		public void SetBackground(int color) {
			background_ = color;
		}

		public int GetBackground() {
			return background_;
		}

		public void SetLinearFilterEnable(bool enable) {
			linearFilter_ = enable;
			Graphics.SetLinearFilter(enable);
		}

		public bool IsLinearFilterEnable() {
			return linearFilter_;
		}

		public static void OpenBrowser(string url) {
			UnityEngine.Application.OpenURL(url);
		}

		public static void VersionUp(string url) {
			UnityEngine.Application.OpenURL(url);
		}
	}
}
