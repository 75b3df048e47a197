/*
 * Restores saved system data by reading values from the stream in one fixed order: two strings,
 * then fixed-size tables, then three count-prefixed lists. The order must match whatever wrote the
 * stream.
 */
using System;

namespace form {
	

	public partial class GameForm : MyFormBase {

		public static void Deserialize_sys(java.io.InputStream input) {
			// errorFunc_ records how far reading got, so the log in the catch block shows the last
			// step reached.
			errorFunc_ = 20000;
			
			try {
				errorFunc_ = 20010;
				KirokuName[0] = bririlin.unity.util.StreamUtil.ReadString(input);
				errorFunc_ = 20020;
				KirokuName[1] = bririlin.unity.util.StreamUtil.ReadString(input);
				// These loop bounds come from the existing array lengths, not from the stream.
				for (int ua = 0; ua < KirokuTouroku.Length; ua++) {
					KirokuSuzi[ua] = bririlin.unity.util.StreamUtil.ReadLong(input);
					KirokuTouroku[ua] = bririlin.unity.util.StreamUtil.ReadByte(input);
				}
				for (int ua = 0; ua < SeifukuEnabled[0].Length; ua++) {
					SeifukuEnabled[0][ua] = bririlin.unity.util.StreamUtil.ReadByte(input);
					SeifukuEnabled[1][ua] = bririlin.unity.util.StreamUtil.ReadByte(input);
				}
				// The count is read from the stream and stored before its entries are read.
				SenmonMax = bririlin.unity.util.StreamUtil.ReadInt(input);
				for (int ua = 0; ua < SenmonMax; ua++) {
					SenmonEnabled[ua] = bririlin.unity.util.StreamUtil.ReadByte(input);
				}
				KentikuMax = bririlin.unity.util.StreamUtil.ReadInt(input);
				for (int ua = 0; ua < KentikuMax; ua++) {
					KentikuLevel[ua] = bririlin.unity.util.StreamUtil.ReadByte(input);
					KentikuRaikyaku[ua] = bririlin.unity.util.StreamUtil.ReadInt(input);
				}
				MapFieldMax = bririlin.unity.util.StreamUtil.ReadInt(input);
				for (int ua = 0; ua < MapFieldMax; ua++) {
					MapFieldClear[ua] = bririlin.unity.util.StreamUtil.ReadInt(input);
				}
			} catch (System.Exception e) {
				// Any failure is only logged, and values assigned before it stay changed.
				bririlin.unity.util.Log.Info("エラー:GameForm_deseroalize_sys \n" + errorFunc_ + " " + e, null);
			}
		}

	}
}
