/*
 * A single shared instance holds app-wide state: form references, resource managers, both SaveData
 * sets and the current BGM. Saves go to record store 0. Record 1 holds the system SaveData
 * followed by GameForm.Serialize_sys. Records 2+slot (normal) and 4+slot (interrupted) hold the
 * game SaveData followed by GameForm.Serialize. Each SaveGame also writes a date, name and funds
 * summary for its slot into sysSave_ and then rewrites record 1. There are also small math
 * helpers, soft-key label checks, sprite number drawing, sound control and HTTP requests against
 * Config.SERVER_URL.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using java.io;
using java.lang;
using java.util;

namespace main {

	/*============================================================*/
	/*	アプリ全体のデータ. リソース、サウンド、セーブ、ソフトキーのラベル.
	*/
	/*============================================================*/
	public class AppData {

		public static int APPLI_VERSION = 100;

		// レコードストア 0 のレコード
		private const int RECORD_SYSTEM = 1;
		private const int RECORD_GAME = 2;
		/// <summary>
		/// The slot number is added to these bases, so slots 0 and 1 use records 2 and 3, or 4 and
		/// 5 when interrupted.
		/// </summary>
		private const int RECORD_INTERRUPT = 4;

		// BGM と効果音のサウンド番号
		public static int[] BGM = { 1, 2, 3, 4, 5, 9 };
		public static int[] SE = { 0, 6, 7, 8, 10, 16 };

		public static string[][] RSFILENAMESS = {
			new string[] { "load.dat", "com.dat", "comtouch.dat", "title.dat", "lineup.dat" },
			new string[] { "animal.dat", "bill.dat", "body.dat", "other.dat", "sound.dat" },
		};

		public static string[] softLabels_ = {
			"", "決定", "はい", "戻る", "いいえ", "ﾒﾆｭｰ", "閉じる", "ｾｰﾌﾞ", "次へ", "前へ", "終了", "ｻｲﾄ",
		};

		// ダウンロードするファイル
		public static string[] strDatFileName_ = new string[0];

		/// <summary>
		/// Set by each constructor call, so a later new AppData() replaces it; GetInstance creates
		/// one on first use.
		/// </summary>
		private static AppData instance_;
		private static JRandom random_ = new JRandom();

		public BootForm frmBoot_;
		public TitleForm frmTitle_;
		public GameForm frmGame_;

		public SaveData sysSave_;
		public SaveData save_;

		public string[] manualTexts_ = new string[0];

		public ResourceManager resCom_;
		public ResourceManager resComTouch_;
		public ResourceManager resAnimal_;
		public ResourceManager resBill_;
		public ResourceManager resBody_;
		public ResourceManager resBodyOp_;
		public ResourceManager resEvent_;
		public ResourceManager resOther_;
		public ResourceManager resFace_;
		public ResourceManager resHome_;
		public ResourceManager resMap_;
		public ResourceManager resSeason_;
		public ResourceManager resSound_;

		/// <summary>
		/// -1 means no BGM has been started yet.
		/// </summary>
		private int bgm_ = -1;
		private string httpError_ = "";

		public AppData() {
			instance_ = this;
		}

		public static AppData GetInstance() {
			if (instance_ == null) {
				new AppData();
			}
			return instance_;
		}

		/*------------------------------------------------------------*/
		/*	計算
		*/
		/*------------------------------------------------------------*/
		public static int Random(int n) {
			return random_.NextInt(n);
		}

		/// <summary>
		/// min is tested first, so if min exceeds max the result is min: Clamp(5, 10, 3) gives 10.
		/// </summary>
		public static int Clamp(int value, int min, int max) {
			return value < min ? min : value > max ? max : value;
		}

		public static int ClampMin(int value, int min) {
			return value < min ? min : value;
		}

		public static string CommaSeparate(long value) {
			// 1234567 becomes "1,234,567", with the same separator in every culture.
			return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}

		/*------------------------------------------------------------*/
		/*	フォーム
		*/
		/*------------------------------------------------------------*/
		public bool IsTopForm(FormBase form) {
			return FormManager.GetInstance().GetTopForm() == form;
		}

		// 上に積まれたメニュー (SubForm) をすべて閉じる
		public bool RemoveAllMenuForms() {
			FormManager formMan = FormManager.GetInstance();
			// Pops forms while the top one has id 4, stopping at the first other form or an empty
			// stack; the result is always true.
			while (formMan.GetTopForm() != null && formMan.GetTopForm().GetId() == 4) {
				formMan.Pop();
			}
			return true;
		}

		// softLabels_[index] を表示しているソフトキーが押されたか
		public bool IsPushSoftLabel(int index) {
			Canvas canvas = Canvas.GetInstance();
			string label = softLabels_[index];
			// A soft key press counts only if that key is currently showing exactly the label
			// softLabels_[index].
			return (label == canvas.GetSoftLabel(0) && canvas.CheckKeyPulse(Canvas.KEY_SOFT1))
				|| (label == canvas.GetSoftLabel(1) && canvas.CheckKeyPulse(Canvas.KEY_SOFT2));
		}

		public bool IsPushSoftLabel(int index, int key) {
			return IsPushSoftLabel(index) || Canvas.GetInstance().CheckKeyPulse(key);
		}

		/*------------------------------------------------------------*/
		/*	描画
		*/
		/*------------------------------------------------------------*/
		public void DrawWindow(Graphics g, int w, int h, int top, string title) {
			GameForm.DrawWindow(g, w, h, top, title);
		}

		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2) {
			GameForm.DrawBox(g, x1, y1, x2, y2);
		}

		public void DrawNumImage(Graphics g, int sebIndex, long value, int x, int y, int frame, int anchor) {
			DrawNumImage(g, sebIndex, JString.ValueOf(value), x, y, frame, anchor);
		}

		// 数字のスプライト (パート n が数字 n) で数字を描く
		public void DrawNumImage(Graphics g, int sebIndex, string num, int x, int y, int frame, int anchor) {
			// Part n of the sprite is the digit n, and the width of part 0 is used as the step for
			// every character. Right anchoring moves the start left by the whole string width and
			// HCENTER by half of it: "120" with width 8, right-anchored at 100, starts at 76.
			// Non-digit characters are not drawn but still take a step.
			Seb seb = resCom_.seb[sebIndex];
			int w = seb.GetSprite(frame, 0)[4];
			int dx = x;
			if ((anchor & Graphics.RIGHT) != 0) {
				dx -= num.Length * w;
			} else if ((anchor & Graphics.HCENTER) != 0) {
				dx -= num.Length * w / 2;
			}
			for (int i = 0; i < num.Length; i++) {
				if (num[i] >= '0' && num[i] <= '9') {
					int[] p = seb.GetSprite(frame, num[i] - '0');
					g.DrawImage(resCom_.img[p[0]], dx + p[3], y + p[6], p[1], p[2], p[4], p[5]);
				}
				dx += w;
			}
		}

		/*------------------------------------------------------------*/
		/*	サウンド
		*/
		/*------------------------------------------------------------*/
		// 鳴っていなければ BGM を切り替えて鳴らす
		public void PlayBgm(int no) {
			// Invalid or missing sound numbers are ignored.
			if (resSound_ == null || no < 0 || no >= resSound_.sound.Length || resSound_.sound[no] == null) {
				return;
			}
			// If the same number is current and its state is 2, it is not restarted.
			if (bgm_ == no && resSound_.sound[no].GetState() == 2) {
				return;
			}
			// Stops the previous track before switching, so only one BGM plays at a time.
			if (bgm_ >= 0 && bgm_ < resSound_.sound.Length && resSound_.sound[bgm_] != null) {
				resSound_.sound[bgm_].Stop();
			}
			bgm_ = no;
			resSound_.sound[no].Play();
		}

		public void PlaySe(int no) {
			if (resSound_ == null || no < 0 || no >= resSound_.sound.Length || resSound_.sound[no] == null) {
				return;
			}
			resSound_.sound[no].Play();
		}

		/*------------------------------------------------------------*/
		/*	システムのセーブ (レコード 1)
		*/
		/*------------------------------------------------------------*/
		public void InitSystemSaveData() {
			// The counts are passed in the order ints, longs, strings (the order ReadSaveData
			// uses), giving 16 ints, 2 longs and 10 strings. ints 6 to 9 hold the packed dates
			// that SaveGame writes for each slot, with -1 marking an empty slot; strings 2 to 9
			// hold names and funds.
			sysSave_ = new SaveData(16, 2, 10);
			sysSave_.ints[0] = APPLI_VERSION;
			sysSave_.ints[2] = 3;
			sysSave_.ints[3] = 3;
			sysSave_.ints[4] = 30;
			for (int i = 6; i < 10; i++) {
				sysSave_.ints[i] = -1;
			}
			for (int i = 0; i < sysSave_.strs.Length; i++) {
				sysSave_.strs[i] = "";
			}
		}

		public bool LoadSystem() {
			try {
				// Any failure, such as a missing or short record, is logged and gives false;
				// sysSave_ may already have been replaced if the failure came in Deserialize_sys.
				InputStream input = new ByteArrayInputStream(ReadRecord(RECORD_SYSTEM));
				sysSave_ = ReadSaveData(input);
				GameForm.Deserialize_sys(input);
				return true;
			} catch (System.Exception e) {
				Log.Info("AppData.LoadSystem", e);
				return false;
			}
		}

		public void SaveSystem() {
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			WriteSaveData(os, sysSave_);
			GameForm.Serialize_sys(os);
			WriteRecord(RECORD_SYSTEM, os.ToByteArray());
		}

		/*------------------------------------------------------------*/
		/*	ゲームのセーブ (スロットごとにレコード 2,3 と中断 4,5)
		*/
		/*------------------------------------------------------------*/
		public void NewGame(string name) {
			// The player's name goes in strs[0].
			save_ = new SaveData(8, 2, 2);
			save_.strs[0] = name;
			save_.strs[1] = "";
		}

		public void SaveGame() {
			SaveGame(false);
		}

		public void SaveGame(bool interrupted) {
			int slot = TitleForm.selectSave_;
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			WriteSaveData(os, save_);
			GameForm.Serialize(os);
			WriteRecord((interrupted ? RECORD_INTERRUPT : RECORD_GAME) + slot, os.ToByteArray());
			int day = GameForm.TimeDay;
			// The date is packed in decimal: TimeDay 12 becomes 1*10000 + 4*100 + 1 = 10401 (year
			// 1, April, week 1).
			sysSave_.ints[(interrupted ? 8 : 6) + slot] = (day / 48 + 1) * 10000 + (day / 4 % 12 + 1) * 100 + day % 4 + 1;
			sysSave_.strs[(interrupted ? 6 : 2) + slot] = GameForm.SchoolName;
			sysSave_.strs[(interrupted ? 8 : 4) + slot] = JString.ValueOf(GameForm.Shikin);
			sysSave_.ints[10] = slot;
			// Rewrites the system record so the slot summary and the last slot are saved with the
			// game.
			SaveSystem();
		}

		public void LoadGame(int slot) {
			LoadGame(slot, false);
		}

		public void LoadGame(int slot, bool interrupted) {
			// Read errors are not caught here; sysSave_.ints[10] is updated only after the record
			// has loaded.
			InputStream input = new ByteArrayInputStream(ReadRecord((interrupted ? RECORD_INTERRUPT : RECORD_GAME) + slot));
			save_ = ReadSaveData(input);
			GameForm.Deserialize(input);
			sysSave_.ints[10] = slot;
		}

		private static byte[] ReadRecord(int id) {
			// The store is closed in finally, so it is released on success and on error alike.
			RecordStore rs = RecordStore.OpenRecordStore(0);
			try {
				return rs.GetRecord(id);
			} finally {
				rs.CloseRecordStore();
			}
		}

		private static void WriteRecord(int id, byte[] data) {
			RecordStore rs = RecordStore.OpenRecordStore(0);
			try {
				rs.SetRecord(id, data);
			} finally {
				rs.CloseRecordStore();
			}
		}

		private static SaveData ReadSaveData(InputStream input) {
			// C# evaluates arguments left to right, so the three counts are read in the order
			// WriteSaveData wrote them.
			SaveData data = new SaveData(StreamUtil.ReadInt(input), StreamUtil.ReadInt(input), StreamUtil.ReadInt(input));
			for (int i = 0; i < data.ints.Length; i++) {
				data.ints[i] = StreamUtil.ReadInt(input);
			}
			for (int i = 0; i < data.lngs.Length; i++) {
				data.lngs[i] = StreamUtil.ReadLong(input);
			}
			for (int i = 0; i < data.strs.Length; i++) {
				data.strs[i] = StreamUtil.ReadString(input);
			}
			return data;
		}

		private static void WriteSaveData(OutputStream os, SaveData data) {
			StreamUtil.WriteInt(os, data.ints.Length);
			StreamUtil.WriteInt(os, data.lngs.Length);
			StreamUtil.WriteInt(os, data.strs.Length);
			foreach (int v in data.ints) {
				StreamUtil.WriteInt(os, v);
			}
			foreach (long v in data.lngs) {
				StreamUtil.WriteLong(os, v);
			}
			foreach (string v in data.strs) {
				StreamUtil.WriteString(os, v);
			}
		}

		/*------------------------------------------------------------*/
		/*	通信 (サーバーは Config.SERVER_URL)
		*/
		/*------------------------------------------------------------*/
		public byte[] CgiRegist(string id, string mode) {
			return Cgi("regist.php?id=" + id + "&mode=" + mode);
		}

		public byte[] CgiGetScore(string id) {
			return Cgi("getscore.php?id=" + id);
		}

		public byte[] PhpDlFile2(string dir, string file) {
			// With dir null the path is just the file name under the server address.
			return Cgi((dir == null ? "" : dir + "/") + file);
		}

		private byte[] Cgi(string path) {
			try {
				// The last error is cleared on each call; on failure its message is kept for
				// GetHttpErrorText and the exception is rethrown to the caller.
				httpError_ = "";
				return Http.Connect(Config.SERVER_URL + path, null, false);
			} catch (System.Exception e) {
				httpError_ = e.Message;
				throw;
			}
		}

		public string GetHttpErrorText() {
			return "通信に失敗しました。" + httpError_;
		}
	}
}
