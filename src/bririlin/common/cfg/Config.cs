/*
 * Build-wide static settings: fixed flags and ids, a debug switch and a server address read from
 * environment variables, and counters of draw work. Static fields are initialized in the order
 * they appear in the code. DEBUG_CMD and URL_VERSIONUP therefore depend on DEBUG and SERVER_URL
 * being listed above them.
 */
using System;

namespace bririlin.common.cfg {

	public class Config {

		public static readonly int APPLI_TYPE = 1;
		public static readonly bool TRIAL_VERSION = true;
		public static readonly bool REGIST_ENABLE = false;
		// 環境変数 POCKET_DEBUG=1 でデバッグ表示 (PrintForm と DebugForm)
		public static bool DEBUG = Environment.GetEnvironmentVariable("POCKET_DEBUG") == "1";
		public static bool DEBUG_CMD = DEBUG;
		public static readonly bool PRINT = true;
		public static readonly int PID = 1140;
		// サーバー: 環境変数 POCKET_SERVER (既定はこのマシン)
		public static string SERVER_URL = ServerUrl();
		public static readonly string URL_VERSIONUP = SERVER_URL + "versionup";

		public static int drawImageCount_;
		public static int drawStringCount_;
		public static int drawShapeCount_;
		public static int drawImageArea_;
		public static int drawSourceImageArea_;
		public static int createImageArea_;

		private static string ServerUrl() {
			string url = Environment.GetEnvironmentVariable("POCKET_SERVER");
			if (string.IsNullOrEmpty(url)) {
				url = "http://127.0.0.1:8080/";
			}
			// Adds a trailing slash when it is missing, so paths such as "versionup" can be
			// appended directly.
			return url.EndsWith("/") ? url : url + "/";
		}
	}
}
