/*
 * Tests gameplay on the second field: starting a game, the passing of time, the field view,
 * monthly reports, the ending and its record, and the pure rules for tiles, bounds, zoom and
 * earnings. The helpers drive the game through its own frame loop. EndWeek puts time on the last
 * frame of a week, Hold keeps keys down for some frames, Pinch imitates a two-finger zoom and
 * Screen reads a pixel from the composed screen. Most state is static on GameForm, which lets
 * tests set it directly before running frames.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity.ui;
using form;
using main;
using surface;
using Xunit;

public class GameTests {

	/// <summary>
	/// Number of frames in one game week at normal speed.
	/// </summary>
	const int W = GameForm.WEEK_FRAMES;

	// a new game on field 2
	static Play NewGame() {
		// Field index 1 is the second field in the map list.
		return new Play().NewGame(1);
	}

	// Ends the current week (and so the month when TimeDay is its last week) through the game's own update.
	static void EndWeek(Play p, int timeDay) {
		// Setting the day counter to its last frame means the next frame ends the week; timeDay
		// chooses which week that is.
		GameForm.TimeDay = timeDay;
		GameForm.GakuenDayTimeNow = W - 1;
		p.Frames(1);
	}

	static void Hold(Play p, int frames, params int[] keys) {
		// The keys are released in finally so that a failure cannot leave them held for later
		// tests; the extra frame then handles the release.
		try {
			foreach (int k in keys) Canvas.GetInstance().SetKeyState(k, true);
			p.Frames(frames);
		} finally {
			foreach (int k in keys) Canvas.GetInstance().SetKeyState(k, false);
		}
		p.Frames(1);
	}

	static void Pinch(Play p, int x, int y, int amount) {
		// A touch count of 2 makes the touch a pinch and not a drag; it is set back to 0 before
		// the last frame.
		UnityEngine.Input.touchCount = 2;
		GameView.GetInstance().OnTouchDown(x, y);
		GameView.GetInstance().OnPinch(amount);
		p.Frames(1);
		GameView.GetInstance().OnTouchUp(x, y);
		UnityEngine.Input.touchCount = 0;
		p.Frames(1);
	}

	/// <summary>
	/// Going through uint gives colours as non-negative numbers, so comparisons do not depend on
	/// the sign bit.
	/// </summary>
	static long Screen(Play p, int x, int y) => (long)(uint)p.App.GetScreen().GetPixel(x, y);

	// ---- new game and the game screen ----

	[Fact]
	public void MapSelectListsBothFieldsMovesAndGoesBack() {
		using (Play p = new Play().ToTitle()) {
			p.Key(Play.FIRE);
			p.Until(() => p.Top.ToString() == "TitleForm:2");
			p.Key(Play.FIRE);
			p.Until(() => p.Top is SubForm && GameForm.ModeForm == SubForm.MODE_MAP_SELECT);
			Assert.Equal(2, GameForm.ListMax);
			// The map list has two fields, indices 0 and 1.
			Assert.Equal(new[] { 0, 1 }, GameForm.List[..2]);
			p.Key(Play.DOWN);
			Assert.Equal(1, GameForm.StatusY);
			p.Key(Play.UP);
			Assert.Equal(0, GameForm.StatusY);
			p.Key(Play.SOFT2);
			p.Until(() => p.Top is TitleForm);
			Assert.Equal("TitleForm:2", p.Top.ToString());
		}
	}

	[Fact]
	public void ChoosingTheSecondFieldStartsTheGameInApril() {
		using (Play p = NewGame()) {
			// The second field is 18 tiles wide and starts in year 1, April week 1, with 30000
			// money and 5 in each research point.
			Assert.Equal(1, GameForm.MapFieldIndex);
			Assert.Equal(18, GameForm.MapMaxX);
			Assert.Equal("1年4月1週", GameForm.TimeBarString);
			Assert.True(GameForm.TimeBarTime > 0);
			Assert.Equal(30000, GameForm.Shikin);
			Assert.Equal(new[] { 5, 5, 5 }, GameForm.KenkyuPoint);
			Assert.Equal(1, GameForm.MapDrawFlag);
		}
	}

	[Fact]
	public void TimePassesWeekThenMonthAndTwiceAsFastAtDoubleSpeed() {
		using (Play p = NewGame()) {
			p.Frames(W);
			Assert.Equal("1年4月2週", GameForm.TimeBarString);
			// Day 15 is the last week of April, so the next full week turns to May.
			GameForm.TimeDay = 15;
			GameForm.GakuenDayTimeNow = 0;
			p.Frames(W);
			Assert.Equal("1年5月1週", GameForm.TimeBarString);
			// menu (cursor at its first item, as in a fresh process) → システム → 設定変更 → 倍速 ON → back to the field
			GameForm.MenuSubY = 0;
			foreach (int k in new[] { Play.SOFT2, Play.UP, Play.FIRE, Play.DOWN, Play.FIRE, Play.DOWN, Play.DOWN, Play.FIRE, Play.SOFT2, Play.SOFT2, Play.SOFT2 }) {
				p.Key(k);
			}
			p.Until(() => p.Top is GameForm);
			Assert.Equal(1, AppData.GetInstance().save_.ints[1]);
			GameForm.GakuenDayTimeNow = 0;
			// At double speed half of W frames is enough to pass a week.
			p.Frames(W / 2);
			Assert.Equal("1年5月2週", GameForm.TimeBarString);
		}
	}

	[Fact]
	public void AfterTheFirstMonthTheSlotScreenShowsTheInterruptedRecord() {
		string dir;
		using (Play p = NewGame()) {
			dir = p.Dir;
			// Ending April writes the slot summary: ints[8] 10501, the money as text in strs[8]
			// and the school name in strs[6].
			EndWeek(p, 15);
		}
		using (Play p = new Play(dir).ToTitle()) {
			p.Key(Play.FIRE);
			p.Until(() => p.Top.ToString() == "TitleForm:2");
			AppData a = AppData.GetInstance();
			Assert.Equal(0, TitleForm.selectSave_);
			Assert.Equal(10501, a.sysSave_.ints[8]);
			Assert.Equal("30000", a.sysSave_.strs[8]);
			Assert.Equal(GameForm.SchoolName, a.sysSave_.strs[6]);
		}
	}

	// ---- the school field ----

	[Fact]
	public void NewGameDrawsTheFieldWithTheStartingPeople() {
		using (Play p = NewGame()) {
			int o = GameForm.HumanObjec[0];
			// The screen point is the person's position plus 8, less the camera. Hiding the person
			// must change that pixel.
			int sx = GameForm.ObjecX[o] + 8 - GameForm.CameraX, sy = GameForm.ObjecY[o] + 8 - GameForm.CameraY;
			long withPerson = Screen(p, sx, sy);
			GameForm.ObjecVisible[o] = 0;
			p.Frames(1);
			Assert.NotEqual(withPerson, Screen(p, sx, sy));
			Assert.Equal(1, GameForm.MapDrawFlag);
		}
	}

	[Fact]
	public void KeysMoveThePointerDragMovesTheCameraPinchZooms() {
		using (Play p = NewGame()) {
			int x = GameForm.PointerX;
			Hold(p, 5, Play.RIGHT);
			// Each held frame moves the pointer by POINTER_SPEED, and the camera follows so that
			// CameraX = PointerX - GameWidth / 2.
			Assert.Equal(x + 5 * GameForm.POINTER_SPEED, GameForm.PointerX);
			Assert.Equal(GameForm.PointerX - GameForm.GameWidth / 2, GameForm.CameraX);
			int cx = GameForm.CameraX, cy = GameForm.CameraY;
			GameView v = GameView.GetInstance();
			// Five moves of (20, -10) drag the camera back by 100, 50. Releasing adds the last
			// move once more, giving -120, +60; the glide then slows and stops between 130 and 200
			// left of the start.
			v.OnTouchDown(60, 300);
			p.Frames(1);
			for (int i = 1; i <= 5; i++) {
				v.OnTouchMove(60 + 20 * i, 300 - 10 * i);
				p.Frames(1);
			}
			v.OnTouchUp(160, 250);
			p.Frames(1);
			// the drag moved it 100, 50; then it slides on with the last move (20, 10) and slows to a stop
			Assert.Equal(cx - 120, GameForm.CameraX);
			Assert.Equal(cy + 60, GameForm.CameraY);
			p.Frames(30);
			int sx = GameForm.CameraX;
			p.Frames(5);
			Assert.Equal(sx, GameForm.CameraX);
			Assert.InRange(sx, cx - 200, cx - 130);
			Pinch(p, 60, 300, 1000);
			// Zoom is clamped to the range 50 to 200.
			Assert.Equal(200, GameForm.scale_);
			Pinch(p, 60, 300, -1000);
			Assert.Equal(50, GameForm.scale_);
		}
	}

	[Fact]
	public void TappingAPersonFollowsItAndTappingGroundEndsThat() {
		using (Play p = NewGame()) {
			int o = GameForm.HumanObjec[0];
			p.Tap(GameForm.ObjecX[o] + 8 - GameForm.CameraX, GameForm.ObjecY[o] + 8 - GameForm.CameraY);
			p.Frames(1);
			Assert.Equal(2, GameForm.PointerMode);
			Assert.Equal(0, GameForm.PointerHuman);
			Assert.Equal(GameForm.ZyuminNewName[0], GameForm.TargetBoxText);
			// A tap on bare ground returns the pointer to mode 0 and clears the followed person.
			p.Tap(60, 330);
			p.Frames(1);
			Assert.Equal(0, GameForm.PointerMode);
			Assert.Equal(-1, GameForm.PointerHuman);
		}
	}

	[Fact]
	public void EndOfAprilShowsTheReportAndChangesTheMoney() {
		using (Play p = NewGame()) {
			GameForm.Kentiku(3, 5, 5);
			EndWeek(p, 15);
			Assert.Equal(0, GameForm.ReportMode);
			Assert.True(GameForm.ReportTime > 0);
			// The facility from Kentiku(3, 5, 5) earns 1000 and costs 200 upkeep, so the April
			// report shows 800 and the money becomes 30800.
			Assert.Equal(800, GameForm.ReportShikin);
			Assert.Equal(30800, GameForm.Shikin);
		}
	}

	[Fact]
	public void DebugFastForwardFromMarchOfYear11ReachesTheEnding() {
		bool old = Config.DEBUG;
		try {
			Config.DEBUG = true;
			using (Play p = NewGame()) {
				GameForm.TimeDay = GameForm.ENDING_DAY - 4;
				GameForm.GakuenDayTimeNow = 0;
				// In debug mode, holding keys 4 and 5 runs time fast enough to cross the last
				// days.
				Canvas.GetInstance().SetKeyState(4, true);
				Canvas.GetInstance().SetKeyState(5, true);
				p.Until(() => GameForm.TimeDay >= GameForm.ENDING_DAY, 10);
				Canvas.GetInstance().SetKeyState(4, false);
				Canvas.GetInstance().SetKeyState(5, false);
				Assert.Equal(1, GameForm.GameClear);
				// A game ending with no earlier record stores its 30000 money as the record.
				Assert.Equal(30000, GameForm.KirokuSuzi[0]);
				Assert.Equal("ハイスコアに登録しました", GameForm.MessageText[0]);
				Assert.True(GameForm.MessageTime[0] > 0, "records message already gone");
				Assert.IsType<GameForm>(p.Top);
			}
		} finally {
			Config.DEBUG = old;
			Canvas.GetInstance().SetKeyState(4, false);
			Canvas.GetInstance().SetKeyState(5, false);
		}
	}

	// ---- rules ----

	[Fact]
	public void CalendarRollsWeeksIntoMonthsAndMonthsIntoYears() {
		using (Play p = NewGame()) {
			// A new game starts on day 12. The cases fit year = day / 48 + 1, month = day / 4 % 12
			// + 1 and week = day % 4 + 1: day 12 gives year 1, month 4, week 1, and day 48 gives
			// year 2, month 1, week 1.
			Assert.Equal(12, GameForm.TimeDay);
			int[] from = { 14, 15, 47 };
			string[] text = { "1年4月4週", "1年5月1週", "2年1月1週" };
			// ints[8] changes only when a month ends, and it fits year * 10000 + month * 100 +
			// week; mid-April it is still -1.
			int[] code = { -1, 10501, 20101 };
			for (int i = 0; i < from.Length; i++) {
				EndWeek(p, from[i]);
				Assert.Equal(text[i], GameForm.TimeBarString);
				Assert.Equal(code[i], AppData.GetInstance().sysSave_.ints[8]);
			}
		}
	}

	[Fact]
	public void TileUnderThePointerIsTheDiamondAroundItsCentre() {
		for (int X = 0; X < 18; X++) {
			for (int Y = 0; Y < 18; Y++) {
				// Tile (X, Y) is a diamond centred at (30(X−Y)+30, 15(X+Y)+15) with half-width 30
				// and half-height 15; tile (2, 1) is centred at (60, 60).
				int cx = 30 * (X - Y) + 30, cy = 15 * (X + Y) + 15;
				Assert.Equal((X, Y), (GameForm.PointTileX(cx, cy), GameForm.PointTileY(cx, cy)));
				// 13/30 + 6/15 is under 1, so this point lies inside; 17/30 + 9/15 is over 1, so
				// the next point crosses the upper-right edge into (X, Y−1).
				Assert.Equal((X, Y), (GameForm.PointTileX(cx + 13, cy - 6), GameForm.PointTileY(cx + 13, cy - 6)));
				Assert.Equal((X, Y - 1), (GameForm.PointTileX(cx + 17, cy - 9), GameForm.PointTileY(cx + 17, cy - 9)));
				Assert.Equal((X, Y), (GameForm.PointTileX(cx, cy + 14), GameForm.PointTileY(cx, cy + 14)));
				// 16 pixels below the centre passes the bottom corner into the tile at (X+1, Y+1).
				Assert.Equal((X + 1, Y + 1), (GameForm.PointTileX(cx, cy + 16), GameForm.PointTileY(cx, cy + 16)));
				Assert.Equal((X, Y), (GameForm.PointTileX(cx - 28, cy), GameForm.PointTileY(cx - 28, cy)));
			}
		}
	}

	[Fact]
	public void ArrowKeysStopAtTheBoundsATapIsClampedTo() {
		using (Play p = NewGame()) {
			// The pointer's limits follow from the map size; with MapMaxX 18, maxX is 16 * 30 + 28
			// = 508.
			int minX = -((GameForm.MapMaxY - 2) * 30 - 30), maxX = (GameForm.MapMaxX - 2) * 30 + 30 - 2;
			int maxY = 30 * (GameForm.MapMaxX - 1 + GameForm.MapMaxY - 1) / 2 - 3;
			GameForm.PointerX = minX + 2;
			GameForm.PointerY = 2;
			Hold(p, 3, Play.LEFT, Play.UP);
			Assert.Equal((minX, 0), (GameForm.PointerX, GameForm.PointerY));
			// A tap outside the limits is clamped to the same corner that the keys stop at.
			p.Tap(5, 40);
			Assert.Equal((minX, 0), (GameForm.PointerX, GameForm.PointerY));
			GameForm.PointerX = maxX - 2;
			GameForm.PointerY = maxY - 2;
			Hold(p, 3, Play.RIGHT, Play.DOWN);
			Assert.Equal((maxX, maxY), (GameForm.PointerX, GameForm.PointerY));
			p.Tap(235, 390);
			Assert.Equal((maxX, maxY), (GameForm.PointerX, GameForm.PointerY));
		}
	}

	[Fact]
	public void PinchIsClampedAndSticksAtHundredPercent() {
		using (Play p = NewGame()) {
			int pad = GameForm.PINCH_SACLE_PADDING;
			// A pinch of exactly the padding lands on 100 and stays there; only movement beyond it
			// changes the zoom, as the 110 and 99 cases show.
			Pinch(p, 60, 300, pad);
			Assert.Equal(100, GameForm.scale_);
			Pinch(p, 60, 300, 10);
			Assert.Equal(110, GameForm.scale_);
			Pinch(p, 60, 300, 1000);
			Assert.Equal(200, GameForm.scale_);
			Pinch(p, 60, 300, -(100 + pad));
			Assert.Equal(100, GameForm.scale_);
			Pinch(p, 60, 300, -1);
			Assert.Equal(99, GameForm.scale_);
			Pinch(p, 60, 300, -1000);
			Assert.Equal(50, GameForm.scale_);
			// Visible width grows as the zoom shrinks: 240 * 100 / 50 = 480.
			Assert.Equal(240 * 100 / 50, GameForm.GameWidth);
		}
	}

	[Fact]
	public void ReportAddsEarningsLessUpkeepOfStandingFacilities() {
		using (Play p = NewGame()) {
			// Per the notes below, the total is 1000 − 200 + 400 − 100 − 10 − 50 = 1040; the
			// demolished facility adds nothing.
			GameForm.Kentiku(3, 5, 5);   // +1000 -200
			GameForm.Kentiku(6, 8, 5);   // +400 -100
			GameForm.Kentiku(2, 12, 12); // -10
			GameForm.Kentiku(8, 5, 12);  // -50
			GameForm.Kentiku(7, 13, 5);  // demolished below
			GameForm.Hakai(13, 5);
			long before = GameForm.Shikin;
			EndWeek(p, 15);
			Assert.Equal(1040, GameForm.ReportShikin);
			Assert.Equal(before + 1040, GameForm.Shikin);
		}
	}

	[Fact]
	public void EndingKeepsTheHigherMoneyRecordAndSavesIt() {
		string dir;
		using (Play p = NewGame()) {
			dir = p.Dir;
			// The record keeps the higher amount: 40000 loses to 50000 and the old name stays,
			// while 90000 wins and takes the school name.
			GameForm.KirokuSuzi[0] = 50000;
			GameForm.KirokuName[0] = "前の学校";
			GameForm.Shikin = 40000;
			EndWeek(p, GameForm.ENDING_DAY - 1);
			Assert.Equal(1, GameForm.GameClear);
			Assert.Equal(50000, GameForm.KirokuSuzi[0]);
			Assert.Equal("前の学校", GameForm.KirokuName[0]);
			GameForm.GameClear = 0;
			GameForm.Shikin = 90000;
			EndWeek(p, GameForm.ENDING_DAY - 1);
			Assert.Equal(90000, GameForm.KirokuSuzi[0]);
			Assert.Equal(GameForm.SchoolName, GameForm.KirokuName[0]);
		}
		// The statics are cleared so that the values checked after the restart must come from the
		// save on disk.
		GameForm.KirokuSuzi[0] = 0;
		GameForm.KirokuName[0] = "";
		using (Play p = new Play(dir).ToTitle()) {
			Assert.Equal(90000, GameForm.KirokuSuzi[0]);
			Assert.Equal(GameForm.SchoolName, GameForm.KirokuName[0]);
		}
	}
}
