/*
 * Tests drive the game through the Play harness, pressing keys frame by frame and reading the
 * static GameForm fields, the AppData singleton's save arrays, screen pixels and the record store.
 * The helpers build on each other: Menu opens the field menu, Sys and Save go through it, and Pick
 * walks the building catalog. Place, At and Lay skip the catalog and set placement state directly.
 * All this state is static, so each test starts its own game. Tests that check persistence pass
 * the first Play's Dir to a new Play, which restarts the program on the same save folder.
 */
using System;
using System.Reflection;
using bririlin.unity.io;
using form;
using main;
using SkiaSharp;
using Xunit;

public class MenuSaveTests {

	static AppData Ad => AppData.GetInstance();

	/// <summary>
	/// A null dir makes Play use a fresh temporary folder, so that game starts with no saves.
	/// </summary>
	static Play Game(int slot = 0, string dir = null) {
		return new Play(dir).NewGame(0, slot);
	}

	// the game menu from the field, SELECT on item n (0 建築 … 5 ｼｽﾃﾑ)
	static void Menu(Play p, int n) {
		// A first SOFT2 leaves placement mode (see DestroyRemovesTheFacilityForTheCostShown), so
		// the second one opens the menu.
		if (GameForm.PointerMode != 0) p.Key(Play.SOFT2);
		p.Key(Play.SOFT2);
		// The menu cursor wraps modulo 6, so at most six DOWN presses reach any item; the cap
		// stops the loop if the cursor never matches n.
		for (int i = 0; i < 6 && GameForm.MenuSubY != n; i++) p.Key(Play.DOWN);
		p.Key(Play.FIRE);
	}

	// the system menu, SELECT on item n (0 セーブ … 4 ｹﾞｰﾑ終了)
	static void Sys(Play p, int n) {
		Menu(p, 5);
		// This assumes the system menu opens with its cursor on item 0.
		for (int i = 0; i < n; i++) p.Key(Play.DOWN);
		p.Key(Play.FIRE);
	}

	// restarts on dir and opens slot 1's save menu (続きから 最初から 削除する) at item n
	static Play SaveMenu(string dir, int n) {
		// The first FIRE chooses スタート on the title, and the second opens the current slot's save
		// menu.
		Play p = new Play(dir).ToTitle();
		p.Key(Play.FIRE);
		p.Key(Play.FIRE);
		for (int i = 0; i < n; i++) {
			p.Key(Play.DOWN);
		}
		return p;
	}

	static void Save(Play p) {
		Sys(p, 0);
		p.Until(() => Text(p) == "ゲームセーブ完了");
		p.Key(Play.FIRE);
		// SOFT2 backs out one level per press, so up to four presses return to the field from
		// nested forms.
		for (int i = 0; i < 4 && !(p.Top is GameForm); i++) p.Key(Play.SOFT2);
	}

	// 建築 → tab → the item at position i of the first page → placement
	static void Pick(Play p, int tab, int i) {
		Menu(p, 0);
		// Tabs 0 to 2 wrap under RIGHT, so three presses reach any tab.
		for (int k = 0; k < 3 && GameForm.FormX != tab; k++) p.Key(Play.RIGHT);
		p.Key(Play.DOWN);
		// Items sit in two columns. The first DOWN enters the list, i / 2 picks the row and an odd
		// i moves right. For example, i = 3 gives one more DOWN and a RIGHT.
		for (int k = 0; k < i / 2; k++) p.Key(Play.DOWN);
		if (i % 2 == 1) p.Key(Play.RIGHT);
		p.Key(Play.FIRE);
	}

	static void Place(int point) {
		GameForm.PointerMode = 1;
		GameForm.PointerIndex = point;
		// With KentikuStep at 0, the next FIRE counts as the first endpoint of the placement.
		GameForm.KentikuStep = 0;
	}

	static void At(Play p, int x, int y) {
		// This maps tile (x, y) onto the isometric field with 30 px per step in x minus y and 15
		// px per step in x plus y, plus a half-tile offset. For example, (7, 7) gives PointerX 30
		// and PointerY 225. One frame lets the game read the pointer and redraw the cost bar.
		GameForm.PointerX = 30 * (x - y) + 30;
		GameForm.PointerY = 15 * (x + y) + 15;
		p.Frames(1);
	}

	/// <summary>
	/// Two FIREs give the start and end tiles. For a one-tile building, both are the same point.
	/// </summary>
	static void Lay(Play p, int point, int x1, int y1, int x2, int y2) {
		Place(point);
		At(p, x1, y1);
		p.Key(Play.FIRE);
		At(p, x2, y2);
		p.Key(Play.FIRE);
	}

	static string Text(Play p) {
		// This reads the private text_ field by reflection and returns null when the top form is
		// not a SubForm, so Until can poll it safely.
		return p.Top is SubForm ? (string)typeof(SubForm).GetField("text_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p.Top) : null;
	}

	// the placement bar's cost is drawn in this colour
	static bool Bar(Play p, byte r, byte g, byte b) {
		SKBitmap s = p.App.GetScreen();
		// An exact colour match anywhere in this strip (x 100 to 239, y 375 to 399) counts as a
		// hit. The tests read blue 0,36,170 as buildable and red 205,26,39 as refused.
		for (int y = 375; y < 400; y++)
			for (int x = 100; x < 240; x++)
				if (s.GetPixel(x, y) == new SKColor(r, g, b)) return true;
		return false;
	}

	/// <summary>
	/// In these tests, 1 is bare ground, 2 is road and 3 is a building tile.
	/// </summary>
	static sbyte Map(int x, int y) => GameForm.MapIndex[x][y];

	static GameForm Gf => Ad.frmGame_;

	/* ---- game menu and building ---- */

	[Fact]
	public void Soft2OpensTheMenuUpDownMoveSoft2Closes() {
		using (Play p = Game()) {
			p.Key(Play.SOFT2);
			Assert.Equal(1, GameForm.ModeMenu);
			Assert.Equal(9, Assert.IsType<SubForm>(p.Top).type_);
			int y = GameForm.MenuSubY;
			p.Key(Play.DOWN);
			Assert.Equal((y + 1) % 6, GameForm.MenuSubY);
			p.Key(Play.UP);
			p.Key(Play.UP);
			// Starting from y + 1, two UP presses land on y - 1, written as (y + 5) % 6 to stay
			// non-negative.
			Assert.Equal((y + 5) % 6, GameForm.MenuSubY);
			p.Key(Play.SOFT2);
			Assert.IsType<GameForm>(p.Top);
			Assert.Equal(0, GameForm.ModeMenu);
		}
	}

	[Fact]
	public void CatalogSwitchesTabsAndListsEachTabsItemsWithCosts() {
		using (Play p = Game()) {
			Menu(p, 0);
			Assert.Equal(1, GameForm.ModeForm);
			// The tabs visited are 0, 1, 2, then 0 again after RIGHT wraps from 2, then 2 after
			// LEFT wraps from 0.
			int[] tabs = { 0, 1, 2, 0, 2 }, keys = { Play.RIGHT, Play.RIGHT, Play.RIGHT, Play.LEFT };
			int total = 0;
			for (int t = 0; t < tabs.Length; t++) {
				Assert.Equal(tabs[t], GameForm.FormX);
				Assert.True(GameForm.ListMax > 0);
				for (int i = 0; i < GameForm.ListMax; i++) {
					int k = GameForm.List[i];
					Assert.Equal(tabs[t], GameForm.KentikuFormX[k]);
					Assert.True(GameForm.KentikuHiyou[k] > 0 || GameForm.KentikuPoint[k] == 2);
				}
				// Only the first three visits are summed, so each tab is counted once and the sum
				// must equal KentikuMax.
				total += t < 3 ? GameForm.ListMax : 0;
				if (t < keys.Length) p.Key(keys[t]);
			}
			Assert.Equal(GameForm.KentikuMax, total);
		}
	}

	[Fact]
	public void PlacingAFacilityShowsBlueAndBuildsForTheCost() {
		using (Play p = Game()) {
			Pick(p, 1, 3);
			Assert.Equal(1, GameForm.PointerMode);
			Assert.IsType<GameForm>(p.Top);
			int k = GameForm.KentikuPointIndex[GameForm.PointerIndex];
			At(p, 7, 7);
			Assert.True(Bar(p, 0, 36, 170));
			Assert.False(Bar(p, 205, 26, 39));
			p.Key(Play.FIRE);
			// A new game starts with 30000 in funds.
			Assert.Equal(30000 - GameForm.KentikuHiyou[k], GameForm.Shikin);
			Assert.Equal(3, Map(7, 7));
			Assert.Equal(k, GameForm.BillKentiku[GameForm.MapData[7][7]]);
		}
	}

	[Fact]
	public void OccupiedOrTooExpensiveShowsRedAndBuildsNothing() {
		using (Play p = Game()) {
			Pick(p, 1, 3);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			long money = GameForm.Shikin;
			p.Frames(1);
			// The tile just built on is now occupied, so the bar turns red.
			Assert.True(Bar(p, 205, 26, 39));
			p.Key(Play.FIRE);
			Assert.Equal(money, GameForm.Shikin);
			GameForm.Shikin = 100;
			At(p, 9, 9);
			Assert.True(Bar(p, 205, 26, 39));
			Assert.False(Bar(p, 0, 36, 170));
			p.Key(Play.FIRE);
			Assert.Equal(1, Map(9, 9));
			Assert.Equal(100, GameForm.Shikin);
		}
	}

	[Fact]
	public void RoadFromOneTileToAnotherFourAwayCostsWhatTheBarShows() {
		using (Play p = Game()) {
			Pick(p, 0, 0);
			Assert.Equal(1, GameForm.PointerIndex);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			Assert.Equal(1, GameForm.KentikuStep);
			At(p, 11, 7);
			Assert.True(Bar(p, 0, 36, 170));
			p.Key(Play.FIRE);
			// Tiles 7 to 11 inclusive are five road tiles.
			Assert.Equal(30000 - 5 * GameForm.KentikuHiyou[0], GameForm.Shikin);
			for (int x = 7; x <= 11; x++) Assert.Equal(2, Map(x, 7));
			Assert.Equal(0, GameForm.KentikuStep);
		}
	}

	[Fact]
	public void DestroyRemovesTheFacilityForTheCostShown() {
		using (Play p = Game()) {
			Pick(p, 1, 3);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			Pick(p, 0, 1);
			Assert.Equal(2, GameForm.PointerIndex);
			At(p, 7, 7);
			long money = GameForm.Shikin;
			int cost = Gf.HakaiCost(7, 7);
			Assert.True(cost > 0);
			p.Key(Play.FIRE);
			Assert.Equal(money - cost, GameForm.Shikin);
			Assert.Equal(1, Map(7, 7));
			p.Key(Play.SOFT2);
			Assert.Equal(0, GameForm.PointerMode);
		}
	}

	/* ---- system menu and the save slots ---- */

	[Fact]
	public void SaveShowsDoneAndTheSlotScreenShowsItAfterRestart() {
		string dir;
		int day;
		long money;
		string name;
		using (Play p = Game()) {
			dir = p.Dir;
			Sys(p, 0);
			p.Until(() => Text(p) == "ゲームセーブ完了");
			day = GameForm.TimeDay;
			money = GameForm.Shikin;
			name = GameForm.SchoolName;
		}
		using (Play p = new Play(dir).ToTitle()) {
			p.Key(Play.FIRE);
			Assert.Equal("TitleForm:2", p.Top.ToString());
			// The date packs year, month and week. For day 65: 65 / 48 + 1 = 2, 65 / 4 % 12 + 1 =
			// 5 and 65 % 4 + 1 = 2, giving 20502.
			Assert.Equal((day / 48 + 1) * 10000 + (day / 4 % 12 + 1) * 100 + day % 4 + 1, Ad.sysSave_.ints[6]);
			Assert.Equal(name, Ad.sysSave_.strs[2]);
			Assert.Equal("" + money, Ad.sysSave_.strs[4]);
		}
	}

	[Fact]
	public void ContinueLoadsDateMoneyAndBuildings() {
		string dir;
		using (Play p = Game()) {
			dir = p.Dir;
			Pick(p, 1, 3);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			GameForm.TimeDay = 30;
			Save(p);
		}
		using (Play p = SaveMenu(dir, 0)) {
			Assert.Equal(SubForm.TYPE_SAVE_MENU, Assert.IsType<SubForm>(p.Top).type_);
			p.Key(Play.FIRE);
			p.Until(() => p.Top is GameForm);
			Assert.Equal(30, GameForm.TimeDay);
			// 28000 is the starting 30000 less the facility bought with Pick(1, 3).
			Assert.Equal(28000, GameForm.Shikin);
			Assert.Equal(3, Map(7, 7));
		}
	}

	[Fact]
	public void InterruptedSaveResumesAndASlotWithoutOneCannotBeChosen() {
		string dir;
		using (Play p = Game()) {
			dir = p.Dir;
			GameForm.TimeDay = 15;
			// Two frames before the week ends, the rollover to day 16 and its save into ints[8]
			// fall within the ten-frame wait.
			GameForm.GakuenDayTimeNow = GameForm.WEEK_FRAMES - 2;
			p.Until(() => Ad.sysSave_.ints[8] != -1, 10);
			Assert.Equal(16, GameForm.TimeDay);
		}
		using (Play p = new Play(dir).ToTitle()) {
			p.Key(Play.FIRE);
			p.Key(Play.RIGHT);
			p.Key(Play.UP);
			Assert.Equal(1, p.Top.GetTouchValue(131072, 0));
			p.Key(Play.LEFT);
			p.Key(Play.UP);
			Assert.Equal(0, p.Top.GetTouchValue(131072, 0));
			p.Key(Play.FIRE);
			p.Until(() => p.Top is GameForm);
			Assert.Equal(16, GameForm.TimeDay);
		}
	}

	[Fact]
	public void StartOverOnASavedSlotAsksAndYesStartsANewGame() {
		string dir;
		using (Play p = Game()) {
			dir = p.Dir;
			Pick(p, 1, 3);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			Save(p);
		}
		using (Play p = SaveMenu(dir, 1)) {
			p.Key(Play.FIRE);
			Assert.Equal("今のセーブデータに\n上書きされます", Text(p));
			// RIGHT then FIRE picks the second answer, which goes back to the save menu without
			// starting over.
			p.Key(Play.RIGHT);
			p.Key(Play.FIRE);
			p.Frames(2);
			Assert.Equal(SubForm.TYPE_SAVE_MENU, Assert.IsType<SubForm>(p.Top).type_);
			// The cursor is still on 最初から, so FIRE asks again and a second FIRE accepts.
			p.Key(Play.FIRE);
			p.Key(Play.FIRE);
			p.Until(() => GameForm.ModeForm == 33);
			p.Key(Play.FIRE);
			p.Until(() => p.Top is GameForm);
			Assert.Equal(30000, GameForm.Shikin);
			Assert.Equal(1, Map(7, 7));
			Assert.Equal(0, TitleForm.selectSave_);
		}
	}

	[Fact]
	public void DeleteEmptiesTheSlotAlsoAfterRestart() {
		string dir;
		using (Play p = Game()) {
			dir = p.Dir;
			Save(p);
		}
		using (Play p = SaveMenu(dir, 2)) {
			p.Key(Play.FIRE);
			Assert.Contains("消えてしまいます", Text(p));
			p.Key(Play.FIRE);
			// Deleting sets ints[6] to -1. The restart below shows it persists, and the empty slot
			// then goes straight to map selection.
			p.Until(() => Ad.sysSave_.ints[6] == -1);
			Assert.Equal("TitleForm:2", p.Top.ToString());
		}
		using (Play p = new Play(dir).ToTitle()) {
			Assert.Equal(-1, Ad.sysSave_.ints[6]);
			p.Key(Play.FIRE);
			p.Key(Play.FIRE);
			p.Until(() => GameForm.ModeForm == 33);
		}
	}

	[Fact]
	public void SavesInSlotOneAndTwoStayApart() {
		string dir;
		using (Play p = Game()) {
			dir = p.Dir;
			Pick(p, 1, 3);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			Save(p);
		}
		using (Play p = Game(1, dir)) {
			Assert.Equal(1, TitleForm.selectSave_);
			Save(p);
		}
		using (Play p = new Play(dir).ToTitle()) {
			// strs[4] holds slot 0's funds and strs[5] holds slot 1's.
			Assert.Equal("28000", Ad.sysSave_.strs[4]);
			Assert.Equal("30000", Ad.sysSave_.strs[5]);
			p.Key(Play.FIRE);
			// The title may remember the last slot used, so LEFT returns to slot 0.
			if (TitleForm.selectSave_ != 0) p.Key(Play.LEFT);
			p.Key(Play.FIRE);
			p.Key(Play.FIRE);
			p.Until(() => p.Top is GameForm);
			Assert.Equal(28000, GameForm.Shikin);
			Assert.Equal(3, Map(7, 7));
		}
	}

	[Fact]
	public void UnreadableSaveShowsLoadFailedAndTheTitleStaysUsable() {
		using (Play p = new Play().ToTitle()) {
			// This fakes slot 0's summary and writes a short record 2, so choosing 続きから fails to
			// load.
			Ad.sysSave_.ints[6] = 10401;
			Ad.sysSave_.strs[2] = "X";
			Ad.sysSave_.strs[4] = "0";
			RecordStore.OpenRecordStore(0).SetRecord(2, new byte[] { 0, 0, 0, 9, 1 });
			p.Key(Play.FIRE);
			p.Key(Play.FIRE);
			p.Key(Play.FIRE);
			p.Until(() => Text(p) == "ロードに失敗しました");
			p.Key(Play.FIRE);
			Assert.Equal("TitleForm:2", p.Top.ToString());
			p.Key(Play.RIGHT);
			p.Key(Play.FIRE);
			p.Until(() => GameForm.ModeForm == 33);
			p.Key(Play.FIRE);
			p.Until(() => p.Top is GameForm);
		}
	}

	[Fact]
	public void BgmVolumeIsKeptAndDoubleSpeedRunsTheCalendarTwiceAsFast() {
		string dir;
		using (Play p = Game()) {
			dir = p.Dir;
			int t0 = GameForm.GakuenDayTimeNow;
			p.Frames(20);
			Assert.Equal(t0 + 20, GameForm.GakuenDayTimeNow);
			Sys(p, 1);
			Assert.Equal(SubForm.MODE_SETTING, GameForm.ModeForm);
			p.Key(Play.RIGHT);
			// One RIGHT raises the BGM setting to 4.
			Assert.Equal(4, Ad.sysSave_.ints[2]);
			p.Key(Play.DOWN);
			p.Key(Play.DOWN);
			p.Key(Play.RIGHT);
			// The second setting down turns double speed on, after which 20 frames advance the
			// calendar by 40.
			Assert.Equal(1, Ad.save_.ints[1]);
			for (int i = 0; i < 4 && !(p.Top is GameForm); i++) p.Key(Play.SOFT2);
			t0 = GameForm.GakuenDayTimeNow;
			p.Frames(20);
			Assert.Equal(t0 + 40, GameForm.GakuenDayTimeNow);
			// Zeroing the live volume means the restart must take 4 * 51 = 204 from the saved
			// setting.
			bririlin.unity.ui.SoundPlayer.GetInstance().SetVolume(0, 0);
		}
		using (Play p = new Play(dir).ToTitle()) {
			Assert.Equal(4, Ad.sysSave_.ints[2]);
			Assert.Equal(4 * 51, bririlin.unity.ui.SoundPlayer.GetInstance().GetVolume(0));
		}
	}

	[Fact]
	public void HelpShowsPageOneAndThirtyTwoAndRecordsShow() {
		using (Play p = Game()) {
			Sys(p, 2);
			Assert.Equal(7, GameForm.ModeForm);
			Assert.Equal(0, GameForm.HelpX);
			p.Key(Play.LEFT);
			// LEFT on page 0 wraps to the last page, index 31.
			Assert.Equal(31, GameForm.HelpX);
			Assert.True(bririlin.common.cfg.Config.TRIAL_VERSION);
			p.Key(Play.RIGHT);
			Assert.Equal(0, GameForm.HelpX);
			p.Key(Play.SOFT2);
			Assert.Equal(6, GameForm.ModeForm);
			GameForm.KirokuSuzi[0] = 98765;
			GameForm.KirokuName[0] = "記録校";
			p.Key(Play.DOWN);
			p.Key(Play.FIRE);
			Assert.Equal(SubForm.MODE_RANKING, GameForm.ModeForm);
			p.Key(Play.SOFT2);
			Assert.Equal(6, GameForm.ModeForm);
		}
	}

	[Fact]
	public void EndGameYesEndsTheProgramNoReturns() {
		using (Play p = Game()) {
			Sys(p, 4);
			Assert.Equal("ゲームを終了します", Text(p));
			p.Key(Play.RIGHT);
			p.Key(Play.FIRE);
			// The second answer keeps the program running and returns to the system menu, where
			// FIRE reopens the same item.
			p.Frames(2);
			Assert.True(p.Running);
			Assert.Equal(6, GameForm.ModeForm);
			p.Key(Play.FIRE);
			Assert.Equal("ゲームを終了します", Text(p));
			p.Key(Play.FIRE);
			p.Until(() => !p.Running, 10);
		}
	}

	/* ---- the rules ---- */

	[Fact]
	public void CostIsTheBuildingPlusTheLandOverItsWholeShape() {
		using (Play p = Game()) {
			Lay(p, 1, 7, 6, 7, 6);
			Lay(p, 1, 4, 5, 4, 5);
			// The road left at (7, 6) is priced like a road tile, while (7, 7) is bare and free.
			Assert.Equal(GameForm.ROAD_HAKAI, Gf.MapNedan(7, 6));
			Assert.Equal(0, Gf.MapNedan(7, 7));
			long money = GameForm.Shikin;
			Place(21);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			// Building 21 placed at (7, 7) covers (7, 6). It costs 8000 plus 50 for the road under
			// its footprint.
			Assert.Equal(money - 8000 - 50, GameForm.Shikin);
			Assert.Equal(3, Map(7, 6));
			Place(70);
			At(p, 5, 5);
			p.Key(Play.FIRE);
			// Point 70 at (5, 5) covers (4, 5) and costs 3000 plus 50 for its road tile.
			Assert.Equal(money - 8050 - 3050, GameForm.Shikin);
			Assert.Equal(3, Map(4, 5));
		}
	}

	[Fact]
	public void CheckBuildRefusesOutsideOccupiedAndOverTheClassroomLimit() {
		using (Play p = Game()) {
			Place(70);
			At(p, 2, 5);
			// From this test, 0 allows building, 1 means outside the field, 2 means an occupied
			// tile and 3 means the classroom limit.
			Assert.Equal(1, Gf.CheckBuild());
			At(p, 5, 5);
			Assert.Equal(0, Gf.CheckBuild());
			p.Key(Play.FIRE);
			At(p, 9, 9);
			// A second building of point 70 is over the limit, and switching to point 71 below is
			// accepted.
			Assert.Equal(3, Gf.CheckBuild());
			Place(71);
			p.Frames(1);
			Assert.Equal(0, Gf.CheckBuild());
			Place(21);
			At(p, 5, 6);
			Assert.Equal(2, Gf.CheckBuild());
			long money = GameForm.Shikin;
			p.Key(Play.FIRE);
			Assert.Equal(money, GameForm.Shikin);
			Assert.Equal(1, Map(5, 6));
		}
	}

	[Fact]
	public void RoadLinesFollowThePointersQuadrantAndCountOnlyGround() {
		using (Play p = Game()) {
			// Each row gives the end tile and then the unit step from (7, 7).
			int[][] ends = { new[] { 7, 3, 0, -1 }, new[] { 11, 7, 1, 0 }, new[] { 7, 11, 0, 1 }, new[] { 3, 7, -1, 0 } };
			int laid = 5;
			foreach (int[] e in ends) {
				long money = GameForm.Shikin;
				Lay(p, 1, 7, 7, e[0], e[1]);
				// The first line pays for five tiles at 100. The later lines share the start tile,
				// which is already road, so they pay for four.
				Assert.Equal(money - laid * 100, GameForm.Shikin);
				for (int i = 0; i <= 4; i++) Assert.Equal(2, Map(7 + e[2] * i, 7 + e[3] * i));
				laid = 4;
			}
			// The pointer's quadrant makes the line run along y, so it ends at (5, 9) and leaves
			// (6, 9) as ground.
			Lay(p, 1, 5, 5, 6, 9);
			Assert.Equal(2, Map(5, 9));
			Assert.Equal(1, Map(6, 9));
		}
	}

	[Fact]
	public void DestroyCostsWhatHakaiCostReads() {
		using (Play p = Game()) {
			Lay(p, 1, 3, 7, 7, 7);
			Place(21);
			At(p, 9, 9);
			p.Key(Play.FIRE);
			// (9, 8) lies inside building 21 placed at (9, 9), and (9, 10) lies outside it.
			Assert.Equal(800, Gf.HakaiCost(9, 8));
			Assert.Equal(GameForm.ROAD_HAKAI, Gf.HakaiCost(5, 7));
			Assert.Equal(0, Gf.HakaiCost(9, 10));
			long money = GameForm.Shikin;
			Place(2);
			At(p, 9, 8);
			p.Key(Play.FIRE);
			Assert.Equal(money - 800, GameForm.Shikin);
			Assert.Equal(1, Map(9, 9));
			Lay(p, 2, 3, 7, 6, 7);
			// Destroying road from x 3 to 6 clears four tiles at 50 each and leaves (7, 7).
			Assert.Equal(money - 800 - 4 * 50, GameForm.Shikin);
			Assert.Equal(1, Map(6, 7));
			Assert.Equal(2, Map(7, 7));
		}
	}

	[Fact]
	public void SaveThenLoadRestoresMapBuildingsMoneyAndDate() {
		using (Play p = Game()) {
			Place(21);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			Lay(p, 1, 4, 4, 4, 6);
			GameForm.TimeDay = 65;
			long money = GameForm.Shikin;
			Ad.SaveGame();
			// Day 65 packs to 20502, as worked in
			// SaveShowsDoneAndTheSlotScreenShowsItAfterRestart.
			Assert.Equal(20502, Ad.sysSave_.ints[6]);
			// Resetting the school first proves the values below come back from the save.
			GameForm.StartNewSchool();
			Ad.LoadGame(0);
			Assert.Equal(money, GameForm.Shikin);
			Assert.Equal(65, GameForm.TimeDay);
			Assert.Equal(3, Map(7, 6));
			Assert.Equal(2, Map(4, 5));
			Assert.Equal(21, GameForm.KentikuPoint[GameForm.BillKentiku[GameForm.MapData[7][7]]]);
		}
	}

	[Fact]
	public void LoadOfATruncatedRecordFails() {
		using (Play p = Game()) {
			Ad.SaveGame();
			RecordStore rs = RecordStore.OpenRecordStore(0);
			byte[] data = rs.GetRecord(2);
			// This keeps only the first half of the record, so reading it runs past the end.
			rs.SetRecord(2, data[..(data.Length / 2)]);
			Assert.ThrowsAny<Exception>(() => Ad.LoadGame(0));
		}
	}

	/* ---- a flowerbed on the field, the game under its menu ---- */

	// the screen pixel at field point (x, y)
	static SKColor Field(Play p, int x, int y) => p.App.GetScreen().GetPixel(x - GameForm.CameraX, y - GameForm.CameraY);

	[Fact]
	public void AFlowerbedAndAShopBesideItBothStandOnTheField() {
		using (Play p = Game()) {
			Pick(p, 0, 2);
			// The flowerbed's graphic index is negative.
			Assert.True(GameForm.KentikuGraph[GameForm.KentikuPointIndex[GameForm.PointerIndex]] < 0);
			At(p, 7, 7);
			p.Key(Play.FIRE);
			Pick(p, 1, 3);
			At(p, 11, 11);
			// The colour is sampled with the pointer away at (11, 11), so the cursor does not
			// cover the spot.
			SKColor ground = Field(p, 85, 250);
			At(p, 8, 7);
			p.Key(Play.FIRE);
			At(p, 11, 11);
			Assert.Equal(3, Map(7, 7));
			Assert.Equal(3, Map(8, 7));
			Assert.NotEqual(ground, Field(p, 85, 250));
			// p.Out holds everything the game wrote to the console.
			Assert.DoesNotContain("GameForm_update", p.Out.ToString());
		}
	}

	[Fact]
	public void TheMenuShowsOverTheFieldWithTheResearchBarAndOnlyItsOwnTaps() {
		using (Play p = Game()) {
			// The field is copied before the menu opens, for the pixel comparisons below.
			SKBitmap field = p.App.GetScreen().Copy();
			p.Key(Play.SOFT2);
			p.Frames(4);
			Assert.NotEqual(field.GetPixel(2, 390), p.App.GetScreen().GetPixel(2, 390));
			int x = GameForm.PointerX;
			p.Tap(200, 300);
			Assert.IsType<GameForm>(p.Top);
			// After the tap, the field is on top again with the pointer where it was. Both sampled
			// pixels then match the copy taken before the menu.
			Assert.Equal(x, GameForm.PointerX);
			Assert.Equal(field.GetPixel(40, 60), p.App.GetScreen().GetPixel(40, 60));
			Assert.Equal(field.GetPixel(2, 390), p.App.GetScreen().GetPixel(2, 390));
		}
	}
}
