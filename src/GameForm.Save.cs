/*
 * Writes and reads the game's part of two save records as untagged binary, so each read must
 * follow its write order field by field. Serialize_sys writes the cross-play records (best scores,
 * uniform and specialty flags, building levels, field clears), and AppData places it after its own
 * SaveData header. Serialize and Deserialize handle a slot's game: school, calendar, research, the
 * map grid, buildings, people and the pointer. Deserialize reallocates the map from the stored
 * size and resets the transient pointer and building state that is not saved.
 */
using bririlin.unity.util;
using java.io;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// プレイをまたぐ記録 (Deserialize_sys と同じ並び).
		/// </summary>
		public static void Serialize_sys(OutputStream os)
		{
			StreamUtil.WriteString(os, KirokuName[0]);
			StreamUtil.WriteString(os, KirokuName[1]);
			// KirokuTouroku.Length drives the loop and KirokuSuzi is read with the same index;
			// both are allocated with 2 entries.
			for (int ua = 0; ua < KirokuTouroku.Length; ua++)
			{
				StreamUtil.WriteLong(os, KirokuSuzi[ua]);
				StreamUtil.WriteByte(os, KirokuTouroku[ua]);
			}
			// The two uniform rows are interleaved ([0][0], [1][0], [0][1], ...), giving 16 bytes
			// for rows of 8.
			for (int ua = 0; ua < SeifukuEnabled[0].Length; ua++)
			{
				StreamUtil.WriteByte(os, SeifukuEnabled[0][ua]);
				StreamUtil.WriteByte(os, SeifukuEnabled[1][ua]);
			}
			// Each list is preceded by its count, so a reader can tell how many entries follow.
			StreamUtil.WriteInt(os, SenmonMax);
			for (int ua = 0; ua < SenmonMax; ua++)
			{
				StreamUtil.WriteByte(os, SenmonEnabled[ua]);
			}
			StreamUtil.WriteInt(os, KentikuMax);
			for (int ua = 0; ua < KentikuMax; ua++)
			{
				StreamUtil.WriteByte(os, KentikuLevel[ua]);
				StreamUtil.WriteInt(os, KentikuRaikyaku[ua]);
			}
			StreamUtil.WriteInt(os, MapFieldMax);
			for (int ua = 0; ua < MapFieldMax; ua++)
			{
				StreamUtil.WriteInt(os, MapFieldClear[ua]);
			}
		}

		/// <summary>
		/// ゲームの状態 (スロットのセーブ).
		/// </summary>
		public static void Serialize(OutputStream os)
		{
			StreamUtil.WriteString(os, SchoolName);
			StreamUtil.WriteInt(os, MapFieldIndex);
			StreamUtil.WriteInt(os, TimeDay);
			StreamUtil.WriteInt(os, GakuenDayTimeNow);
			StreamUtil.WriteInt(os, GameClear);
			for (int i = 0; i < 3; i++)
			{
				StreamUtil.WriteInt(os, KenkyuPoint[i]);
				StreamUtil.WriteInt(os, KenkyuZenkaiPoint[i]);
				StreamUtil.WriteByte(os, SchoolClassMax[i]);
			}
			// The size comes before the grid, which is written x-major with 4 bytes per cell
			// (byte, short, byte); a 14×14 map takes 784 bytes.
			StreamUtil.WriteInt(os, MapMaxX);
			StreamUtil.WriteInt(os, MapMaxY);
			for (int x = 0; x < MapMaxX; x++)
			{
				for (int y = 0; y < MapMaxY; y++)
				{
					StreamUtil.WriteByte(os, MapIndex[x][y]);
					StreamUtil.WriteShort(os, MapData[x][y]);
					StreamUtil.WriteByte(os, MapTakasa[x][y]);
				}
			}
			// Only slots below BillMax are written, 5 bytes each, including disabled ones, so slot
			// numbers stored in MapData stay valid.
			StreamUtil.WriteInt(os, BillMax);
			for (int i = 0; i < BillMax; i++)
			{
				StreamUtil.WriteByte(os, BillEnabled[i]);
				StreamUtil.WriteShort(os, BillKentiku[i]);
				StreamUtil.WriteByte(os, BillPointX[i]);
				StreamUtil.WriteByte(os, BillPointY[i]);
			}
			// HumanMax entries follow, each interleaving person, name and object fields.
			StreamUtil.WriteInt(os, HumanMax);
			for (int i = 0; i < HumanMax; i++)
			{
				StreamUtil.WriteByte(os, HumanEnabled[i]);
				StreamUtil.WriteByte(os, HumanSyurui[i]);
				StreamUtil.WriteShort(os, HumanZyumin[i]);
				StreamUtil.WriteByte(os, HumanFace[i]);
				StreamUtil.WriteShort(os, HumanObjec[i]);
				StreamUtil.WriteString(os, ZyuminName[i]);
				StreamUtil.WriteByte(os, ZyuminFace[i]);
				StreamUtil.WriteByte(os, ZyuminBody[i]);
				StreamUtil.WriteShort(os, ObjecX[i]);
				StreamUtil.WriteShort(os, ObjecY[i]);
				StreamUtil.WriteByte(os, ObjecVisible[i]);
				StreamUtil.WriteByte(os, ObjecTakasa[i]);
			}
			StreamUtil.WriteInt(os, PointerX);
			StreamUtil.WriteInt(os, PointerY);
		}

		public static void Deserialize(InputStream input)
		{
			SchoolName = StreamUtil.ReadString(input);
			MapFieldIndex = StreamUtil.ReadInt(input);
			TimeDay = StreamUtil.ReadInt(input);
			GakuenDayTimeNow = StreamUtil.ReadInt(input);
			GameClear = StreamUtil.ReadInt(input);
			for (int i = 0; i < 3; i++)
			{
				KenkyuPoint[i] = StreamUtil.ReadInt(input);
				KenkyuZenkaiPoint[i] = StreamUtil.ReadInt(input);
				SchoolClassMax[i] = StreamUtil.ReadByte(input);
			}
			MapMaxX = StreamUtil.ReadInt(input);
			MapMaxY = StreamUtil.ReadInt(input);
			// The map arrays are recreated at the stored size; TTakasa is not part of the stream
			// and starts all zero.
			MapIndex = java.util.JTool.MakeArray<sbyte[][]>(MapMaxX, MapMaxY);
			MapData = java.util.JTool.MakeArray<short[][]>(MapMaxX, MapMaxY);
			MapTakasa = java.util.JTool.MakeArray<sbyte[][]>(MapMaxX, MapMaxY);
			TTakasa = java.util.JTool.MakeArray<sbyte[][]>(MapMaxX, MapMaxY);
			for (int x = 0; x < MapMaxX; x++)
			{
				for (int y = 0; y < MapMaxY; y++)
				{
					MapIndex[x][y] = StreamUtil.ReadByte(input);
					MapData[x][y] = StreamUtil.ReadShort(input);
					MapTakasa[x][y] = StreamUtil.ReadByte(input);
				}
			}
			BillMax = StreamUtil.ReadInt(input);
			// Every slot is cleared first, so slots at or above the loaded BillMax, left over from
			// an earlier game, cannot stay enabled.
			for (int i = 0; i < BILL_LIMIT; i++)
			{
				BillEnabled[i] = 0;
			}
			for (int i = 0; i < BillMax; i++)
			{
				BillEnabled[i] = StreamUtil.ReadByte(input);
				BillKentiku[i] = StreamUtil.ReadShort(input);
				BillPointX[i] = StreamUtil.ReadByte(input);
				BillPointY[i] = StreamUtil.ReadByte(input);
			}
			HumanMax = StreamUtil.ReadInt(input);
			// The human arrays hold HUMAN_LIMIT entries, so a stored HumanMax above 64 cannot be
			// read in.
			for (int i = 0; i < HumanMax; i++)
			{
				HumanEnabled[i] = StreamUtil.ReadByte(input);
				HumanSyurui[i] = StreamUtil.ReadByte(input);
				HumanZyumin[i] = StreamUtil.ReadShort(input);
				HumanFace[i] = StreamUtil.ReadByte(input);
				HumanObjec[i] = StreamUtil.ReadShort(input);
				ZyuminName[i] = StreamUtil.ReadString(input);
				ZyuminFace[i] = StreamUtil.ReadByte(input);
				ZyuminBody[i] = StreamUtil.ReadByte(input);
				ObjecX[i] = StreamUtil.ReadShort(input);
				ObjecY[i] = StreamUtil.ReadShort(input);
				ObjecVisible[i] = StreamUtil.ReadByte(input);
				ObjecTakasa[i] = StreamUtil.ReadByte(input);
			}
			PointerX = StreamUtil.ReadInt(input);
			PointerY = StreamUtil.ReadInt(input);
			// These states are not saved: the pointer returns to mode 0 with no human followed,
			// any half-drawn road line is dropped, and no report is shown.
			PointerMode = 0;
			PointerHuman = -1;
			KentikuStep = 0;
			ReportTime = 0;
		}
	}
}
