using System;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		// 形 (KentikuKatati) ごとのマス. 基準のマスから左上 ・右上 (Y-1) へ広がる.
		private static readonly int[][] KATATI_X = { new int[] { 0 }, new int[] { 0, -1 }, new int[] { 0, 0 }, new int[] { 0, -1, 0, -1 } };
		private static readonly int[][] KATATI_Y = { new int[] { 0 }, new int[] { 0, 0 }, new int[] { 0, -1 }, new int[] { 0, 0, -1, -1 } };

		// 道路 1マス・建物の破壊の費用
		internal const int ROAD_HAKAI = 50;

		internal static bool InField(int x, int y)
		{
			return x >= 2 && y >= 2 && x < MapMaxX - 2 && y < MapMaxY - 2;
		}

		/// <summary>
		/// マスの土地代: 道路の上に建てるなら道路を壊す費用.
		/// </summary>
		public int MapNedan(int x, int y)
		{
			return MapIndex[x][y] == 2 ? HakaiCost(x, y) : 0;
		}

		/// <summary>
		/// 壊す費用: 道路は一律、建物は建築費の1割.
		/// </summary>
		public int HakaiCost(int x, int y)
		{
			if (MapIndex[x][y] == 2)
			{
				return ROAD_HAKAI;
			}
			if (MapIndex[x][y] == 3)
			{
				return KentikuHiyou[BillKentiku[MapData[x][y]]] / 10;
			}
			return 0;
		}

		/// <summary>
		/// ポインタの位置に建てられるか. 0:建てられる 1:範囲外 2:ふさがっている 3:数の上限.
		/// </summary>
		public int CheckBuild()
		{
			int k = KentikuPointIndex[PointerIndex];
			for (int i = 0; i < KATATI_X[KentikuKatati[k]].Length; i++)
			{
				int x = PointX + KATATI_X[KentikuKatati[k]][i];
				int y = PointY + KATATI_Y[KentikuKatati[k]][i];
				if (!InField(x, y))
				{
					return 1;
				}
				if (MapIndex[x][y] != 1 && MapIndex[x][y] != 2)
				{
					return 2;
				}
			}
			if (KentikuBillMax[k] >= 0 && KaishaPListMax[KentikuPoint[k]] >= KentikuBillMax[k])
			{
				return 3;
			}
			return 0;
		}

		/// <summary>
		/// 道路を1マス: 敷けるマスなら 1. mode 1 で実際に敷く (2 は見積もり).
		/// </summary>
		public int SimRoad(int x, int y, int mode)
		{
			return SimMyRoad(x, y, -1, mode);
		}

		public int SimMyRoad(int x, int y, int road, int mode)
		{
			if (!InField(x, y) || MapIndex[x][y] != 1)
			{
				return 0;
			}
			if (mode == 1)
			{
				MapIndex[x][y] = 2;
				MapData[x][y] = (short)((road + 1) * 20);
			}
			return 1;
		}

		/// <summary>
		/// 建築中の決定.
		/// </summary>
		private void Build()
		{
			int k = KentikuPointIndex[PointerIndex];
			if (PointerIndex == 1 || (PointerIndex >= 51 && PointerIndex <= 60))
			{
				if (KentikuStep == 0)
				{
					StartLine();
				}
				else
				{
					int cost = RoadLine(2) * KentikuHiyou[k];
					if (cost <= Shikin)
					{
						RoadLine(1);
						Shikin -= cost;
					}
					KentikuStep = 0;
				}
			}
			else if (PointerIndex == 2)
			{
				if (KentikuStep == 0)
				{
					if (InField(PointX, PointY) && MapIndex[PointX][PointY] == 3)
					{
						Shikin -= HakaiCost(PointX, PointY);
						Hakai(PointX, PointY);
					}
					else if (InField(PointX, PointY) && MapIndex[PointX][PointY] == 2)
					{
						StartLine();
					}
				}
				else
				{
					HakaiLine();
					KentikuStep = 0;
				}
			}
			else
			{
				int cost = KentikuHiyou[k];
				for (int i = 0; i < KATATI_X[KentikuKatati[k]].Length; i++)
				{
					if (InField(PointX + KATATI_X[KentikuKatati[k]][i], PointY + KATATI_Y[KentikuKatati[k]][i]))
					{
						cost += MapNedan(PointX + KATATI_X[KentikuKatati[k]][i], PointY + KATATI_Y[KentikuKatati[k]][i]);
					}
				}
				if (CheckBuild() == 0 && cost <= Shikin)
				{
					Shikin -= cost;
					Kentiku(k, PointX, PointY);
				}
			}
			MapDrawFlag = 0;
		}

		private static void StartLine()
		{
			KentikuStep = 1;
			KentikuX = KentikuX2 = PointX;
			KentikuY = KentikuY2 = PointY;
		}

		/// <summary>
		/// 建物を建てる.
		/// </summary>
		internal static void Kentiku(int k, int x, int y)
		{
			int b = 0;
			while (BillEnabled[b] > 0)
			{
				b++;
			}
			BillEnabled[b] = 1;
			BillKentiku[b] = (short)k;
			BillPointX[b] = (sbyte)x;
			BillPointY[b] = (sbyte)y;
			BillMax = Math.Max(BillMax, b + 1);
			for (int i = 0; i < KATATI_X[KentikuKatati[k]].Length; i++)
			{
				MapIndex[x + KATATI_X[KentikuKatati[k]][i]][y + KATATI_Y[KentikuKatati[k]][i]] = 3;
				MapData[x + KATATI_X[KentikuKatati[k]][i]][y + KATATI_Y[KentikuKatati[k]][i]] = (short)b;
			}
			CheckSchool();
		}

		/// <summary>
		/// マスにあるもの (道路・建物) を壊して地面に戻す.
		/// </summary>
		internal static void Hakai(int x, int y)
		{
			if (MapIndex[x][y] == 3)
			{
				int b = MapData[x][y];
				BillEnabled[b] = 0;
				for (int i = 0; i < MapMaxX; i++)
				{
					for (int j = 0; j < MapMaxY; j++)
					{
						if (MapIndex[i][j] == 3 && MapData[i][j] == b)
						{
							MapIndex[i][j] = 1;
							MapData[i][j] = 40;
						}
					}
				}
				CheckSchool();
			}
			else if (MapIndex[x][y] == 2)
			{
				MapIndex[x][y] = 1;
				MapData[x][y] = 40;
			}
		}

		/// <summary>
		/// 始点 (KentikuX, KentikuY) から、ポインタのある向きへ終点まで道路を敷く. 敷いたマスの数.
		/// </summary>
		private int RoadLine(int mode)
		{
			int n = 0;
			int[] d = LineDirection();
			int road = PointerIndex == 1 ? -1 : PointerIndex - 51;
			for (int i = 0; i <= d[2]; i++)
			{
				n += SimMyRoad(KentikuX + d[0] * i, KentikuY + d[1] * i, road, mode);
			}
			return n;
		}

		// 始点と同じ種類の道路を終点まで壊す
		private void HakaiLine()
		{
			int[] d = LineDirection();
			int kind = MapData[KentikuX][KentikuY] / 20;
			for (int i = 0; i <= d[2]; i++)
			{
				int x = KentikuX + d[0] * i;
				int y = KentikuY + d[1] * i;
				if (InField(x, y) && MapIndex[x][y] == 2 && MapData[x][y] / 20 == kind)
				{
					Shikin -= HakaiCost(x, y);
					Hakai(x, y);
				}
			}
		}

		// 向き {dx, dy, 長さ}: 始点のマスの中心から見たポインタの象限で決まる
		private static int[] LineDirection()
		{
			int cx = KentikuX * 30 - KentikuY * 30 + 30;
			int cy = KentikuX * 15 + KentikuY * 15 + 15;
			if (cx <= PointerX && cy >= PointerY)
			{
				return new int[] { 0, -1, KentikuY - KentikuY2 };
			}
			if (cx <= PointerX)
			{
				return new int[] { 1, 0, KentikuX2 - KentikuX };
			}
			if (cy <= PointerY)
			{
				return new int[] { 0, 1, KentikuY2 - KentikuY };
			}
			return new int[] { -1, 0, KentikuX - KentikuX2 };
		}
	}
}
