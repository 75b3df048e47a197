/*
 * Exposes settings; the readonly trial flag is copied from Config once, while the URL is rebuilt
 * on every read.
 */
using System;
using bririlin.common.cfg;

namespace cfg {

	public class MyConfig {

		public static readonly bool ADMOB_ENABLE = false;
		public static readonly bool TRIAL_VERSION = Config.TRIAL_VERSION;
		public static string URL_GETSELFSITE {
			get { return Config.SERVER_URL + "getselfsite.php?"; }
		}
	}
}
