/*
 * Holds save values in fixed-size int, long and string arrays sized at construction. Callers read
 * and write slots directly by index, as with the language flag in ints[13].
 */
namespace main {

	/*============================================================*/
	/*	セーブデータ.
	*/
	/*============================================================*/
	public class SaveData {

		public int[] ints;
		public long[] lngs;
		public string[] strs;

		public SaveData(int intMax, int lngMax, int strMax) {
			ints = new int[intMax];
			lngs = new long[lngMax];
			strs = new string[strMax];
		}
	}
}
