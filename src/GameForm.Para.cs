/*
 * Sets up the game's static state once. NewGamePara allocates the fixed-size arrays for the title
 * screen, messages, records, school, map fields, people, objects and buildings, and fills in
 * default names and values. NewKentikuPara then builds the building catalogue as parallel arrays
 * indexed by kind k, plus KentikuPointIndex, which maps a point number back to its kind.
 * StartNewSchool and Deserialize later write into these arrays, so they rely on this setup having
 * run.
 */
using bririlin.unity.ui;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		// 人 (住民・オブジェクト) と建物の最大数
		internal const int HUMAN_LIMIT = 64;
		/// <summary>
		/// Size of the building slot arrays, which Deserialize and StartNewSchool clear in full.
		/// </summary>
		internal const int BILL_LIMIT = 128;
		/// <summary>
		/// Point numbers index KentikuPointIndex and KaishaPListMax directly; the largest in the
		/// catalogue is 72, and Build's road tools use 51 to 60, all below 100.
		/// </summary>
		internal const int POINT_LIMIT = 100;

		/// <summary>
		/// ゲームのデータの初期化 (起動時に一度).
		/// </summary>
		public static void NewGamePara()
		{
			int i;
			// 240×240 の表示範囲
			DisplayX = 240;
			DisplayY = 240;
			// 画像
			imgAnimal = new Image[DDAnimalMax];
			imgBill = new Image[DDBillMax];
			imgBody = new Image[DDBodyMax];
			imgBodyOp = new Image[DDBodyOpMax];
			imgFace = new Image[DDFaceMax];
			imgRoad = new Image[DDRoadMax];
			imgEvent = new Image[DDEventMax];

			// タイトル
			TitleTime = 0;
			TitleMenuTime = 0;
			TitleStringY = 0;
			ModeForm = 0;
			ModeMenu = 0;
			StatusY = 0;
			TitleSakuraX = new int[20];
			TitleSakuraY = new int[20];
			TitleSakuraPowerX = new int[20];
			TitleSakuraPowerY = new int[20];
			TitleSakuraTime = new int[20];
			TitleSakuraOmote = new int[20];
			TitleHumanTime = new int[4];
			TitleHumanX = new int[4];
			TitleHumanY = new int[4];
			TitleHumanMode = new int[4];
			TitleHumanAnime = new int[4];
			TitleHumanFace = new int[4];
			TitleHumanBody = new int[4];
			TitleAnimalX = new int[1];
			TitleAnimalTime = new int[1];
			// A four-entry cycle that returns to 0 between 1 and 2.
			WalkAnime = new int[] { 0, 1, 0, 2 };

			DM_On = new int[3];
			RefreshEvent = new long[2];
			MenuTime = new int[2];
			MenuNew = new sbyte[6];
			FukiCX = new short[160];
			FukiCY = new short[160];
			FukiWX = new short[160];
			FukiWY = new short[160];
			FukiZX = new short[160];
			FukiZY = new short[160];
			FukiZWX = new short[160];
			MessageText = new string[3];
			MessageColor = new int[3];
			MessageIcon = new int[3];
			MessageAnime = new int[3];
			MessageTime = new int[3];
			MessageNoSound = new int[3];
			ReportPoint = new short[3];
			CalenList = new int[8];
			CalenGyouziPoint = new int[8];
			CalenDay = new sbyte[8];
			GyouziPoint = new int[] { 1, 2, 3 };
			TList = new int[8];
			List = new int[POINT_LIMIT];

			// 記録 (システムセーブ)
			KirokuName = new string[] { "", "" };
			KirokuSuzi = new long[2];
			KirokuTouroku = new sbyte[2];
			// Two rows of 8 flags, which Serialize_sys writes interleaved by index.
			SeifukuEnabled = new sbyte[2][] { new sbyte[8], new sbyte[8] };
			SeifukuKigae = new sbyte[2][] { new sbyte[] { 0, 0 }, new sbyte[] { 1, 0 } };
			SetSeifukuIndex = new int[2];
			SenmonMax = 8;
			// Sized by SenmonMax; SerchSenmon2 counts the entries at or above a given mode.
			SenmonEnabled = new sbyte[SenmonMax];

			// 学校
			SchoolName = "ポケット学院";
			ZyuminNewName = new string[] { "山田先生", "森先生" };
			SchoolClassMax = new sbyte[3];
			SchoolNinki = new short[][] { new short[2], new short[2], new short[2], new short[2] };
			KenkyuPoint = new int[3];
			KenkyuZenkaiPoint = new int[3];
			KenkyuRefPoint = new int[3];
			// One label for each of the three KenkyuPoint entries.
			KenkyuString = new string[] { "文系", "理系", "体育" };
			// 準備中の行事はない
			ZyugyoZikkoIndex = -1;

			// マップ (校地)
			MapFieldMax = 2;
			MapFieldName = new string[] { "丘の上の校地", "海辺の校地" };
			MapFieldMemo = new string[] { "小さな丘の上の狭い校地", "海に面した広い校地" };
			// Width and height of each field's map; StartNewSchool makes the cells inside the
			// two-cell border into ground, so 14×14 gives 10×10 buildable cells and 18×18 gives
			// 14×14.
			MapFieldType = new sbyte[][] { new sbyte[] { 14, 14 }, new sbyte[] { 18, 18 } };
			MapFieldEnabled = new int[] { 2, 2 };
			MapFieldClear = new int[MapFieldMax];

			// 人
			ZyuminName = new string[HUMAN_LIMIT];
			ZyuminFace = new sbyte[HUMAN_LIMIT];
			ZyuminBody = new sbyte[HUMAN_LIMIT];
			HumanEnabled = new sbyte[HUMAN_LIMIT];
			HumanSyurui = new sbyte[HUMAN_LIMIT];
			HumanZyumin = new short[HUMAN_LIMIT];
			HumanFace = new sbyte[HUMAN_LIMIT];
			HumanObjec = new short[HUMAN_LIMIT];
			HumanBukatu = new sbyte[HUMAN_LIMIT];
			// Each human gets its own 8-entry row.
			HumanData = new short[HUMAN_LIMIT][];
			for (i = 0; i < HUMAN_LIMIT; i++)
			{
				HumanData[i] = new short[8];
			}
			ObjecEnabled = new sbyte[HUMAN_LIMIT];
			ObjecUpDown = new short[HUMAN_LIMIT];
			ObjecX = new short[HUMAN_LIMIT];
			ObjecY = new short[HUMAN_LIMIT];
			ObjecVisible = new sbyte[HUMAN_LIMIT];
			ObjecTakasa = new sbyte[HUMAN_LIMIT];

			// 建物
			BillEnabled = new sbyte[BILL_LIMIT];
			BillKentiku = new short[BILL_LIMIT];
			BillPointX = new sbyte[BILL_LIMIT];
			BillPointY = new sbyte[BILL_LIMIT];
			// Indexed by point number, not kind; CheckSchool fills it with the number of enabled
			// buildings per point.
			KaishaPListMax = new short[POINT_LIMIT];
			NewKentikuPara();
		}

		/// <summary>
		/// 建築できるもの. ポイント 1:道路 2:破壊 70-72:教室.
		/// 形 (Katati) 0:1マス 1:左上にも 2:右上にも 3:2×2.
		/// </summary>
		private static void NewKentikuPara()
		{
			// Every Kentiku array below has 9 entries in this order, and a kind k indexes all of
			// them.
			KentikuName = new string[] { "道路", "破壊", "花壇", "1年の教室", "2年の教室", "3年の教室", "購買部", "体育館", "銅像" };
			KentikuMax = KentikuName.Length;
			// Point 1 is road and 2 is demolish, matching the PointerIndex branches in Build.
			KentikuPoint = new int[] { 1, 2, 10, 70, 71, 72, 20, 21, 40 };
			KentikuFormX = new sbyte[] { 0, 0, 0, 1, 1, 1, 1, 1, 2 };
			KentikuHiyou = new int[] { 100, 0, 500, 3000, 3000, 3000, 2000, 8000, 5000 };
			KentikuGraph = new int[] { -1, -2, -9, 0, 0, 0, 1, 2, 3 };
			// For example, the classrooms use shape 1, covering (0,0) and (-1,0), and the gym uses
			// shape 2, covering (0,0) and (0,-1).
			KentikuKatati = new sbyte[] { 0, 0, 0, 1, 1, 1, 0, 2, 0 };
			KentikuMode = new sbyte[] { 0, 0, 0, 1, 1, 1, 0, 0, 0 };
			// -1 means unlimited; each classroom year is limited to one building.
			KentikuBillMax = new sbyte[] { -1, -1, -1, 1, 1, 1, -1, -1, -1 };
			// NewMonth adds KentikuRieki minus KentikuIzihi for each standing building, so a
			// classroom nets 1000 - 200 = 800 a month and a flower bed costs 10.
			KentikuIzihi = new int[] { 0, 0, 10, 200, 200, 200, 100, 300, 50 };
			KentikuRieki = new int[] { 0, 0, 0, 1000, 1000, 1000, 400, 600, 0 };
			KentikuHX = new int[] { 60, 60, 60, 90, 90, 90, 60, 90, 60 };
			KentikuHY = new int[] { 29, 29, 29, 60, 60, 60, 50, 70, 60 };
			KentikuZX = new int[] { 0, 0, 0, 13, 13, 13, 0, 13, 0 };
			KentikuZY = new int[] { 0, 0, 0, 40, 40, 40, 30, 50, 40 };
			KentikuShort = new short[KentikuMax][];
			KentikuPointIndex = new sbyte[POINT_LIMIT];
			KentikuEnabled = new sbyte[KentikuMax];
			KentikuLevel = new sbyte[KentikuMax];
			KentikuRaikyaku = new int[KentikuMax];
			for (int i = 0; i < KentikuMax; i++)
			{
				KentikuShort[i] = new short[] { 0, 0 };
				// Reverse map from point number to kind; point numbers not in the catalogue keep
				// 0, the road kind.
				KentikuPointIndex[KentikuPoint[i]] = (sbyte)i;
				KentikuEnabled[i] = 3;
			}
		}

		/// <summary>
		/// 0 から n-1 の乱数.
		/// </summary>
		public static int Rndm(int n)
		{
			return Rnd.NextInt(n);
		}
	}
}
