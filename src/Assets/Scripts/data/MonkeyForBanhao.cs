namespace Assets.Scripts.data {

	/*============================================================*/
	/*	版号用の状態.
	*/
	/*============================================================*/
	public class MonkeyForBanhao {

		// レコードストアを作成済みか
		public static bool IsCreateRecordStoreOK;
	}
}
