/*
 * Static per-game settings read elsewhere: a game id, flags for the foreign build, SDK shutdown,
 * the language button and the menu buttons, and site addresses built from the configured server
 * URL.
 */
using bririlin.common.cfg;

/*============================================================*/
/*	ゲームごとの定義.
*/
/*============================================================*/
public class GameDefines {

	public static int GAME_ID = 1140;

	// 海外版なら 1
	public static int IsForeign = 0;

	// 終了時に SDK の終了を呼ぶ
	public static bool B_NeedCallSDKQuit = false;

	// 言語切り替えのボタンを出さない
	public static bool NoLanguageFrom = false;

	// メニューに他のアプリと自社サイトのボタンを出す
	public static bool isshowbutton = true;

	/// <summary>
	/// Built once from Config.SERVER_URL, which always ends in a slash, so this is that base
	/// followed by "site".
	/// </summary>
	public static string URL_SITE = Config.SERVER_URL + "site";

	// getSelfSite で取得した自社サイト
	public static string ButtonsURL_SeltSite;
	public static string[] siteArr;
}
