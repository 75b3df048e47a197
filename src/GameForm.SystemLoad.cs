using System;

namespace form {
	

	public partial class GameForm : MyFormBase {

		public static void Deserialize_sys(java.io.InputStream var_is) {
			errorFunc_ = 20000;
			
			try {
				errorFunc_ = 20010;
				KirokuName[0] = (System.String)bririlin.unity.util.StreamUtil.ReadString(var_is);
				errorFunc_ = 20020;
				KirokuName[1] = (System.String)bririlin.unity.util.StreamUtil.ReadString(var_is);
				for (int ua = 0; ua < KirokuTouroku.Length; ua++) {
					KirokuSuzi[ua] = (long)bririlin.unity.util.StreamUtil.ReadLong(var_is);
					KirokuTouroku[ua] = (sbyte)bririlin.unity.util.StreamUtil.ReadByte(var_is);
				}
				for (int ua = 0; ua < SeifukuEnabled[0].Length; ua++) {
					SeifukuEnabled[0][ua] = (sbyte)bririlin.unity.util.StreamUtil.ReadByte(var_is);
					SeifukuEnabled[1][ua] = (sbyte)bririlin.unity.util.StreamUtil.ReadByte(var_is);
				}
				SenmonMax = (int)bririlin.unity.util.StreamUtil.ReadInt(var_is);
				for (int ua = 0; ua < SenmonMax; ua++) {
					SenmonEnabled[ua] = (sbyte)bririlin.unity.util.StreamUtil.ReadByte(var_is);
				}
				KentikuMax = (int)bririlin.unity.util.StreamUtil.ReadInt(var_is);
				for (int ua = 0; ua < KentikuMax; ua++) {
					KentikuLevel[ua] = (sbyte)bririlin.unity.util.StreamUtil.ReadByte(var_is);
					KentikuRaikyaku[ua] = (int)bririlin.unity.util.StreamUtil.ReadInt(var_is);
				}
				MapFieldMax = (int)bririlin.unity.util.StreamUtil.ReadInt(var_is);
				for (int ua = 0; ua < MapFieldMax; ua++) {
					MapFieldClear[ua] = (int)bririlin.unity.util.StreamUtil.ReadInt(var_is);
				}
			} catch (System.Exception e) {
				bririlin.unity.util.Log.Info("エラー:GameForm_deseroalize_sys \n" + errorFunc_ + " " + e, (System.Exception)null);
			}
		}

	}
}
