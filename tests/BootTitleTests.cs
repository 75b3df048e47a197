/*
 * Tests start-up and the title screen. They cover creating and then rereading the system save, a
 * broken resource leading to an error form, moving the title menu by key and tap, switching the
 * language, confirming the back key and fetching the self-site URL from a server. Each Play works
 * in its own save directory, and passing an earlier Dir to a new Play imitates starting the app
 * again.
 */
using System;
using System.IO;
using System.Net;
using bririlin.common.cfg;
using bririlin.unity.io;
using form;
using main;
using Xunit;

public class BootTitleTests {

	[Fact]
	public void FirstStartCreatesTheSystemSaveThenShowsTheTitle() {
		using (Play p = new Play()) {
			Assert.IsType<BootForm>(p.Top);
			p.ToTitle();
			// Record store 0 is kept as directory rs0 with one file per record.
			Assert.True(File.Exists(Path.Combine(p.Dir, "rs0", "1.rec")));
			RecordStore rs = RecordStore.OpenRecordStore(0);
			// A first start leaves five records and ints[6] set to -1.
			Assert.Equal(5, rs.GetNumRecords());
			Assert.Equal(-1, AppData.GetInstance().sysSave_.ints[6]);
		}
	}

	[Fact]
	public void SecondStartReadsTheSystemSaveAndRecordsBack() {
		string dir;
		using (Play p = new Play().ToTitle()) {
			dir = p.Dir;
			// Values are changed and saved so that the next Play on the same directory must read
			// them back from disk.
			AppData.GetInstance().sysSave_.ints[2] = 5;
			GameForm.KirokuSuzi[0] = 123456;
			AppData.GetInstance().SaveSystem();
		}
		using (Play p = new Play(dir).ToTitle()) {
			Assert.Equal(5, AppData.GetInstance().sysSave_.ints[2]);
			Assert.Equal(123456, GameForm.KirokuSuzi[0]);
			// ints[4] holds 28 after the second start.
			Assert.Equal(28, AppData.GetInstance().sysSave_.ints[4]);
		}
	}

	[Fact]
	public void BrokenResourceShowsTheErrorDialogAndSharpShowsTheException() {
		// The resources are copied to a unique temporary directory and face.dat is emptied there,
		// so loading fails without touching the shared copy.
		string res = Path.Combine(Path.GetTempPath(), "pocket-res-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(res);
		foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "res"))) {
			File.Copy(f, Path.Combine(res, Path.GetFileName(f)));
		}
		File.WriteAllBytes(Path.Combine(res, "face.dat"), new byte[0]);
		using (Play p = new Play(null, res)) {
			p.Until(() => p.Top is SubForm);
			Assert.Contains("読み込みに失敗しました。b6300", (string)typeof(SubForm).GetField("text_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(p.Top));
			// Holding SHARP while FIRE closes the error leads to SpForm instead of the usual path.
			bririlin.unity.ui.Canvas.GetInstance().SetKeyState(Play.SHARP, true);
			p.Key(Play.FIRE);
			p.Frames(2);
			Assert.IsType<SpForm>(p.Top);
		}
	}

	[Fact]
	public void TitleMenuMovesByKeyAndTapAndOpensTheStoreAndTheSite() {
		using (Play p = new Play().ToTitle()) {
			p.Key(Play.DOWN);
			Assert.Equal(1, GameForm.StatusY);
			p.Key(Play.UP);
			Assert.Equal(0, GameForm.StatusY);
			// Tapping the store item opens its page and also moves the cursor to item 1.
			p.Tap(60, 80 + 206);
			Assert.Contains("OpenURL market://details?id=jp.minatogames.meimonpocket2", p.Out.ToString());
			Assert.Equal(1, GameForm.StatusY);
			p.Key(Play.SOFT1);
			Assert.Contains("OpenURL " + GameDefines.URL_SITE, p.Out.ToString());
			p.Key(Play.UP);
			p.Key(Play.FIRE);
			// TitleForm's ToString shows its stage; UP and then FIRE on the first item reach stage
			// 2.
			Assert.Equal("TitleForm:2", p.Top.ToString());
		}
	}

	[Fact]
	public void LanguageButtonSwitchesTheLanguageAndRestartsAtBoot() {
		using (Play p = new Play().ToTitle()) {
			// The language button flips ints[13] to 1, turns Jp() false and restarts at the boot
			// form; the second ToTitle checks that this restart reaches the title again.
			p.Tap(20, 10);
			Assert.Equal(1, AppData.GetInstance().sysSave_.ints[13]);
			Assert.False(MyFormBase.Jp());
			Assert.IsType<BootForm>(p.Top);
			p.ToTitle();
		}
	}

	[Fact]
	public void BackKeyOnTheTitleAsksAndEndsOnlyWhenConfirmed() {
		using (Play p = new Play().ToTitle()) {
			// The first back key opens a confirmation, which SOFT2 cancels. The second is
			// confirmed with FIRE and stops the app.
			p.App.OnBackKey();
			p.Frames(2);
			Assert.IsType<SubForm>(p.Top);
			p.Key(Play.SOFT2);
			p.Frames(2);
			Assert.IsType<TitleForm>(p.Top);
			p.App.OnBackKey();
			p.Frames(2);
			p.Key(Play.FIRE);
			p.Frames(2);
			Assert.False(p.Running);
		}
	}

	[Fact]
	public void GetSelfSiteAsksTheServerSettingAndGoesOnWithoutIt() {
		string old = Config.SERVER_URL;
		// The reply holds two entries separated by '@' with fields separated by '~'; the assertion
		// shows that the URL is the third field of the first entry.
		HttpListener server = Play.ServeOnce("1~1~http://127.0.0.1/self@2~0~x");
		GameDefines.ButtonsURL_SeltSite = null;
		try {
			using (Play p = new Play().ToTitle()) {
				p.UntilTimed(() => GameDefines.ButtonsURL_SeltSite != null);
				Assert.Equal("http://127.0.0.1/self", GameDefines.ButtonsURL_SeltSite);
			}
			// Once the server has stopped, the fetch cannot succeed. After 30 frames the URL is
			// still null and the title is still shown.
			server.Stop();
			GameDefines.ButtonsURL_SeltSite = null;
			using (Play p = new Play().ToTitle()) {
				p.Frames(30);
				Assert.Null(GameDefines.ButtonsURL_SeltSite);
				Assert.IsType<TitleForm>(p.Top);
			}
		} finally {
			Config.SERVER_URL = old;
		}
	}
}
