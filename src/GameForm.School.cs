/*
 * Runs the school's life cycle. StartNewSchool builds the map, funds, calendar and two teachers,
 * then centres the pointer. MainProcess runs every call: it moves timers, the calendar and the
 * pointer's tile. When a week ends it advances TimeDay, and every fourth week it calls NewMonth,
 * which settles income and upkeep, changes the season and BGM, checks for the ending and flags an
 * autosave. TimeDay counts weeks: 4 make a month and 48 a year. It starts at 12, which shows as
 * year 1, April, week 1. CheckSchool recounts buildings after any change.
 */
using main;
using bririlin.unity.ui;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		// 1週のフレーム数
		internal const int WEEK_FRAMES = 150;
		// エンディングの日 (11年4月1週)
		internal const int ENDING_DAY = 10 * 48 + 12;

		/// <summary>
		/// 選んだ校地で新しい学校を始める. 1年4月1週、最初の資金と先生2人.
		/// </summary>
		public static void StartNewSchool()
		{
			int x, y, i;
			// Cells outside the 2 to Max-3 range keep MapIndex 0.
			MapMaxX = MapFieldType[MapFieldIndex][0];
			MapMaxY = MapFieldType[MapFieldIndex][1];
			MapIndex = java.util.JTool.MakeArray<sbyte[][]>(MapMaxX, MapMaxY);
			MapData = java.util.JTool.MakeArray<short[][]>(MapMaxX, MapMaxY);
			MapTakasa = java.util.JTool.MakeArray<sbyte[][]>(MapMaxX, MapMaxY);
			TTakasa = java.util.JTool.MakeArray<sbyte[][]>(MapMaxX, MapMaxY);
			for (x = 2; x < MapMaxX - 2; x++)
			{
				for (y = 2; y < MapMaxY - 2; y++)
				{
					// 校地 (柵つきの地面)
					MapIndex[x][y] = 1;
					MapData[x][y] = 40;
				}
			}
			BillMax = 0;
			for (i = 0; i < BILL_LIMIT; i++)
			{
				BillEnabled[i] = 0;
			}
			for (i = 0; i < 3; i++)
			{
				SchoolClassMax[i] = 1;
				KenkyuPoint[i] = 5;
				KenkyuZenkaiPoint[i] = 5;
			}
			Shikin = 30000;
			// Week 12 is shown by ShowDate as 1年4月1週.
			TimeDay = 12;
			GakuenDayTimeNow = 0;
			GameClear = 0;

			// 先生2人
			for (i = 0; i < HUMAN_LIMIT; i++)
			{
				HumanEnabled[i] = 0;
			}
			HumanMax = 2;
			for (i = 0; i < HumanMax; i++)
			{
				ZyuminName[i] = ZyuminNewName[i];
				ZyuminFace[i] = (sbyte)(i == 0 ? 4 : 24);
				ZyuminBody[i] = (sbyte)(i == 0 ? 6 : 7);
				HumanEnabled[i] = 1;
				HumanSyurui[i] = 1;
				HumanZyumin[i] = (short)i;
				HumanFace[i] = ZyuminFace[i];
				HumanObjec[i] = (short)i;
				ObjecEnabled[i] = 1;
				ObjecVisible[i] = 1;
				ObjecTakasa[i] = 0;
				// Uses the same screen projection as LineDirection (30 per step of x - y, 15 per
				// step of x + y) minus 8 and 28; MainProcess adds these offsets back when
				// following a human. On a 14×14 map, teacher 0 stands at (22,197).
				ObjecX[i] = (short)(30 * (MapMaxX / 2 + i - MapMaxY / 2) + 30 - 8);
				ObjecY[i] = (short)(15 * (MapMaxX / 2 + i + MapMaxY / 2) + 15 - 28);
			}
			ObjecMax = HumanMax;
			ObjecRefresh = 1;

			// The centre tile's screen point; on a 14×14 map this is (30,225).
			PointerX = 30 * (MapMaxX / 2 - MapMaxY / 2) + 30;
			PointerY = 15 * (MapMaxX / 2 + MapMaxY / 2) + 15;
			PointerMode = 0;
			PointerHuman = -1;
			KentikuStep = 0;
			ModeForm = 0;
			ModeMenu = 0;
			MainMode = 0;
			ReportTime = 0;
			TimeBarTime = 0;
			TargetBoxTime = 0;
			for (i = 0; i < MessageTime.Length; i++)
			{
				MessageTime[i] = 0;
			}
			// The season is set before SoundMainBGM, which picks its track from GameSeason.
			SeadonChange();
			SoundBGM = SoundMainBGM();
			CheckSchool();
			ShowDate();
		}

		// 時間のバーに日付を出す
		internal static void ShowDate()
		{
			// The three values are tab-separated and fill <0>, <1> and <2>; TimeDay 13 gives year
			// 1, month 4, week 2.
			TimeBarString = LT("<0>年<1>月<2>週", (TimeDay / 48 + 1) + "\t" + (TimeDay / 4 % 12 + 1) + "\t" + (TimeDay % 4 + 1));
			TimeBarTime = 60;
		}

		/// <summary>
		/// 学校の状態を数え直す (建物の数).
		/// </summary>
		public static void CheckSchool()
		{
			// Counts are kept per point number, taken only from enabled slots below BillMax;
			// CheckBuild compares them with KentikuBillMax.
			for (int i = 0; i < KaishaPListMax.Length; i++)
			{
				KaishaPListMax[i] = 0;
			}
			for (int i = 0; i < BillMax; i++)
			{
				if (BillEnabled[i] > 0)
				{
					KaishaPListMax[KentikuPoint[BillKentiku[i]]]++;
				}
			}
			ObjecMax = HumanMax;
			MapDrawFlag = 0;
		}

		/// <summary>
		/// 季節 (0:春 1:夏 2:秋 3:冬) を月から決める.
		/// </summary>
		public static void SeadonChange()
		{
			int month = TimeDay / 4 % 12 + 1;
			// Months 12, 1 and 2 fall through to winter (3); SoundMainBGM then uses BGM entries 1
			// to 4.
			GameSeason = month >= 3 && month <= 5 ? 0 : month >= 6 && month <= 8 ? 1 : month >= 9 && month <= 11 ? 2 : 3;
			MapDrawFlag = 0;
		}

		/// <summary>
		/// 季節の BGM.
		/// </summary>
		public static int SoundMainBGM()
		{
			return AppData.BGM[1 + GameSeason];
		}

		/// <summary>
		/// 見つかっている専門の数を数える.
		/// </summary>
		public static void SerchSenmon2(int mode)
		{
			SchoolSenmonMax = 0;
			for (int i = 0; i < SenmonMax; i++)
			{
				if (SenmonEnabled[i] >= mode)
				{
					SchoolSenmonMax++;
				}
			}
		}

		/// <summary>
		/// 画面に合わせたソフトキーのラベル.
		/// </summary>
		public static void SoftKeyChange()
		{
			SoftLabelTemp1 = " ";
			// The second soft key shows softLabels_[5] (ﾒﾆｭｰ) on the plain field view and
			// softLabels_[3] (戻る) otherwise.
			if (ModeForm == 0 && ModeMenu == 0 && PointerMode == 0)
			{
				SoftLabelTemp2 = AppData.softLabels_[5];
			}
			else
			{
				SoftLabelTemp2 = AppData.softLabels_[3];
			}
		}

		/// <summary>
		/// ゲームのメイン処理 (1回分). 入力はフレームの最初の回だけ.
		/// </summary>
		public void MainProcess(int frameIndex)
		{
			int i;
			KeyAnimeT++;
			// Input, the display timers and drawing run only when frameIndex is 0, while the
			// calendar, pointer interpolation and tile lookup run on every call, so more calls per
			// frame make time pass faster.
			if (frameIndex == 0 && ModeForm == 0 && ModeMenu == 0)
			{
				FieldKey();
				SlideCamera();
			}
			// 表示の時間は描画1回に1つ減らす
			for (i = 0; i < MessageTime.Length && frameIndex == 0; i++)
			{
				if (MessageTime[i] > 0)
				{
					MessageTime[i]--;
				}
				else
				{
					MessageAnime[i] = 0;
				}
			}
			if (TimeBarTime > 0 && frameIndex == 0)
			{
				TimeBarTime--;
			}
			if (ReportTime > 0 && frameIndex == 0)
			{
				ReportTime--;
			}
			if (HosokuTime > 0)
			{
				HosokuTime++;
				// The pointer moves in fifths from (HosokuSX,HosokuSY) to (HosokuGX,HosokuGY); at
				// HosokuTime 5 it lands exactly on the goal and the interpolation stops.
				PointerX = HosokuSX + (HosokuGX - HosokuSX) * HosokuTime / 5;
				PointerY = HosokuSY + (HosokuGY - HosokuSY) * HosokuTime / 5;
				if (HosokuTime >= 5)
				{
					HosokuTime = 0;
				}
			}

			// 暦: 4週で1月、12月で1年
			if (ModeForm == 0 && ModeMenu == 0)
			{
				GakuenDayTimeNow++;
				if (GakuenDayTimeNow >= WEEK_FRAMES)
				{
					GakuenDayTimeNow = 0;
					TimeDay++;
					ShowDate();
					// TimeDay is raised before this test, so NewMonth already sees the new month.
					if (TimeDay % 4 == 0)
					{
						NewMonth();
					}
				}
			}

			if (PointerMode == 2 && PointerHuman >= 0)
			{
				// Adds back the offsets used when objects are placed, so the pointer sits on the
				// followed human's tile.
				PointerX = ObjecX[HumanObjec[PointerHuman]] + 8;
				PointerY = ObjecY[HumanObjec[PointerHuman]] + 28;
				TargetBoxText = ZyuminName[HumanZyumin[PointerHuman]];
				TargetBoxColor = 0;
				TargetBoxTime = -1;
				CameraControl();
			}
			PointX = PointTileX(PointerX, PointerY);
			PointY = PointTileY(PointerX, PointerY);
			// While a line is pending, its end follows the pointer's tile; Build reads it on the
			// second decision.
			if (KentikuStep == 1)
			{
				KentikuX2 = PointX;
				KentikuY2 = PointY;
			}
			if (frameIndex == 0)
			{
				DrawField();
			}
		}

		/// <summary>
		/// 月が変わった: 先月のまとめ、オートセーブ、エンディング.
		/// </summary>
		private void NewMonth()
		{
			ReportShikin = 0;
			for (int i = 0; i < BillMax; i++)
			{
				if (BillEnabled[i] > 0)
				{
					// With one gym and one classroom this comes to (600 - 300) + (1000 - 200) =
					// 1100, which may also be negative.
					ReportShikin += KentikuRieki[BillKentiku[i]] - KentikuIzihi[BillKentiku[i]];
				}
			}
			Shikin += ReportShikin;
			for (int i = 0; i < 3; i++)
			{
				// The month's gain is measured against the last baseline, which is then moved up.
				ReportPoint[i] = (short)(KenkyuPoint[i] - KenkyuZenkaiPoint[i]);
				KenkyuZenkaiPoint[i] = KenkyuPoint[i];
			}
			ReportMode = 0;
			// The first week of the month that just ended.
			ReportDay = TimeDay - 4;
			ReportTime = 150;
			SeadonChange();
			SoundBGM = SoundMainBGM();
			// GameClear is set by GameEnding, so the ending fires at most once per game.
			if (TimeDay == ENDING_DAY && GameClear == 0)
			{
				GameEnding();
			}
			autoSave_ = true;
		}

		/// <summary>
		/// エンディング: 最高資金とクリアポイントをハイスコアに登録する. ゲームは続く.
		/// </summary>
		internal static void GameEnding()
		{
			GameClear = 1;
			ClearPointTotal = 0;
			for (int i = 0; i < BillMax; i++)
			{
				if (BillEnabled[i] > 0)
				{
					// 10 points for each standing building.
					ClearPointTotal += 10;
				}
			}
			// A record is replaced only when strictly beaten, and SaveSystem then writes the
			// system record at once.
			if (Shikin > KirokuSuzi[0])
			{
				KirokuSuzi[0] = Shikin;
				KirokuName[0] = SchoolName;
				KirokuTouroku[0] = 1;
			}
			if (ClearPointTotal > KirokuSuzi[1])
			{
				KirokuSuzi[1] = ClearPointTotal;
				KirokuName[1] = SchoolName;
				KirokuTouroku[1] = 1;
			}
			AppData.GetInstance().SaveSystem();
			MessageText[0] = "ハイスコアに登録しました";
			MessageColor[0] = 1;
			MessageIcon[0] = 1;
			MessageTime[0] = 180;
		}

		/// <summary>
		/// 研究の名前.
		/// </summary>
		public static string KenkyuName(int mode, int index)
		{
			// index selects a building name from KentikuName.
			return LT("<0>の研究", KentikuName[index]);
		}

		/// <summary>
		/// 住民の科目の上限.
		/// </summary>
		public static int CallKamokuMax(int zyumin, int kamoku)
		{
			return ZyuminKamokuMax[zyumin][kamoku];
		}

		/// <summary>
		/// 人の立っている高さ.
		/// </summary>
		public static int TakasaY(int human)
		{
			return ObjecTakasa[HumanObjec[human]];
		}

		/// <summary>
		/// まわり 3×3 マスのうち、このマス以上の高さのマスの数.
		/// </summary>
		public int TakasaSyuui(int x, int y)
		{
			int n = 0;
			for (int dx = -1; dx <= 1; dx++)
			{
				for (int dy = -1; dy <= 1; dy++)
				{
					// Reads all eight neighbours without bounds checks, so x and y must lie
					// between 1 and Max-2. Heights are compared in bands of 20 (25 and 39 are
					// equal), and the cell counts itself, so the result runs from 1 to 9.
					if (TTakasa[x + dx][y + dy] / 20 >= TTakasa[x][y] / 20)
					{
						n++;
					}
				}
			}
			return n;
		}
	}
}
